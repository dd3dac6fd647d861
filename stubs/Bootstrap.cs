// Stand-ins for the protector's start-up hooks that static constructors call (Bootstrap.ter,
// Bootstrapper.tew, Bootstrapper.Initialize). The protector is not part of the program; these do
// nothing.
internal static class Bootstrap
{
    public static void ter() { }
}

internal static class Bootstrapper
{
    public static void tew() { }

    public static void Initialize() { }
}
