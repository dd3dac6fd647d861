using System;
using Xunit;

namespace HxData.Tests.Foundation
{
    public class AssemblyResolverTests
    {
        // Static constructors all over the program register the resolvers; with the protector's
        // resources absent, lookups must still come back empty instead of recursing.
        [Fact]
        public void MissingResourcesAndAssembliesStayMissing()
        {
            CachedAssemblyResolver.RegisterResolver();
            Assert.Null(typeof(CachedAssemblyResolver).Assembly.GetManifestResourceStream("no such resource"));
            Assert.Throws<System.IO.FileNotFoundException>(() => AppDomain.CurrentDomain.Load("NoSuchAssembly"));
        }
    }
}
