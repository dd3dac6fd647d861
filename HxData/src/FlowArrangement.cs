/// <summary>
/// How the streams of an exchanger, or of its units, are arranged. The screens and solvers name
/// the same choice in several ways, given here as equal members: the standard counterflow
/// arrangement, the alternate one (units in series, the ascending multipass algorithm), the
/// special crossflow, up and direct arrangements, and the single-shell and multipass shell
/// layouts that take a correction factor.
/// </summary>
public enum FlowArrangement
{
    CounterFlow = 0,
    CounterflowOriginal = CounterFlow,
    Standard = CounterFlow,
    Optimum = CounterFlow,
    Parallel = CounterFlow,
    Asme = CounterFlow,

    Alternate = 1,
    Counter = Alternate,
    Serial = Alternate,
    Ascending = Alternate,
    Tema = Alternate,

    Crossflow = 2,
    Up = 3,
    Direct = 4,

    SingleShell = 5,
    ShellAndTube = SingleShell,

    MultiPass = 6,
    Multipass = MultiPass
}
