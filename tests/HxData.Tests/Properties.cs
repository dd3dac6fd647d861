using System.Runtime.CompilerServices;
using Xunit;

// Forms, settings and the stand-in servers are process-wide: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
