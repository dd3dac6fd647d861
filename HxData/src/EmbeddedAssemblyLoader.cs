using System;
using System.IO;
using System.Reflection;

internal sealed class EmbeddedAssemblyLoader
{
    private static Assembly loadedAssembly;
    private static object syncRoot;
    private static int registered;
    private static string[] assemblyNames;

    static EmbeddedAssemblyLoader()
    {
        EmbeddedAssemblyLoader.syncRoot = new object();
    }

    public EmbeddedAssemblyLoader()
    {
    }

    public static void RegisterResolver()
    {
        // The unlocked check skips the lock once registered; the second check inside the lock
        // keeps two racing threads from adding the handler twice.
        if (EmbeddedAssemblyLoader.registered != 0)
            return;
        lock (EmbeddedAssemblyLoader.syncRoot)
        {
            if (EmbeddedAssemblyLoader.registered == 0)
            {
                AppDomain.CurrentDomain.ResourceResolve += new ResolveEventHandler(EmbeddedAssemblyLoader.OnResourceResolve);
                EmbeddedAssemblyLoader.registered = 1;
            }
        }
    }

    public static string ResourceName
    {
        get
        {
            return "9c9505c9352717a8";
        }
    }

    public static Assembly OnResourceResolve(object a, ResolveEventArgs b)
    {
        // Looking up its own resource when it is absent raises this event again; that lookup has
        // no answer here, and answering it would recurse without end.
        if (b.Name == EmbeddedAssemblyLoader.ResourceName)
            return null;
        // If the resource is absent, assemblyNames stays null, so every later call repeats the
        // lookup and returns null.
        if (EmbeddedAssemblyLoader.assemblyNames == null)
        {
            lock (EmbeddedAssemblyLoader.syncRoot)
            {
                if (EmbeddedAssemblyLoader.assemblyNames == null)
                {
                    Stream managedResourceStream = typeof (EmbeddedAssemblyLoader).Assembly.GetManifestResourceStream(EmbeddedAssemblyLoader.ResourceName);
                    if (managedResourceStream != null)
                        EmbeddedAssemblyLoader.loadedAssembly = EmbeddedAssemblyLoader.LoadAssembly(managedResourceStream);
                }
            }
        }
        if (EmbeddedAssemblyLoader.IsKnownName(b.Name))
            return EmbeddedAssemblyLoader.loadedAssembly;
        return (Assembly)null;
    }

    private static Assembly LoadAssembly(Stream stream)
    {
        MemoryStream memoryStream = LicenseVerifier2.DecryptToMemory(stream);
        BinaryReader reader = new BinaryReader((Stream) memoryStream);
        // Decrypted layout: an Int32 count, then that many length-prefixed strings, then one
        // assembly image filling the rest.
        int count = reader.ReadInt32();
        string[] names = new string[count];
        for (int index = 0; index < count; index++)
        {
            names[index] = reader.ReadString();
        }
        EmbeddedAssemblyLoader.assemblyNames = names;
        // All bytes after the name list form the image; a 5000-byte stream positioned at 40 yields
        // 4960 bytes.
        int length = (int) (memoryStream.Length - memoryStream.Position);
        byte[] numArray = new byte[length];
        reader.Read(numArray, 0, length);
        return Assembly.Load(numArray);
    }

    private static bool IsKnownName(string name)
    {
        if (EmbeddedAssemblyLoader.assemblyNames == null)
            return false;
        string[] names = EmbeddedAssemblyLoader.assemblyNames;
        for (int index = 0; index < names.Length; index++)
        {
            // Only an exact, case-sensitive match on the requested name returns the loaded
            // assembly.
            if (name.Equals(names[index]))
                return true;
        }
        return false;
    }
}
