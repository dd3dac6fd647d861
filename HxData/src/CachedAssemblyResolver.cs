using System;
using System.Collections;
using System.IO;
using System.Reflection;

internal sealed class CachedAssemblyResolver
{
    private static object syncRoot;
    private static int registered;
    private static Hashtable assemblies;

    static CachedAssemblyResolver()
    {
        // Touching this class also hooks the resource handler, so both resolvers end up
        // registered.
        EmbeddedAssemblyLoader.RegisterResolver();
        CachedAssemblyResolver.syncRoot = new object();
    }

    public CachedAssemblyResolver()
    {
    }

    public static void RegisterResolver()
    {
        if (CachedAssemblyResolver.registered != 0)
            return;
        lock (CachedAssemblyResolver.syncRoot)
        {
            if (CachedAssemblyResolver.registered == 0)
            {
                AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(CachedAssemblyResolver.OnAssemblyResolve);
                CachedAssemblyResolver.registered = 1;
            }
        }
    }

    public static string ResourceName
    {
        get
        {
            return "947ef5b2381da693";
        }
    }

    private static Assembly OnAssemblyResolve(object a, ResolveEventArgs b)
    {
        if (CachedAssemblyResolver.assemblies == null)
        {
            lock (CachedAssemblyResolver.syncRoot)
            {
                if (CachedAssemblyResolver.assemblies == null)
                {
                    Stream managedResourceStream = typeof (CachedAssemblyResolver).Assembly.GetManifestResourceStream(CachedAssemblyResolver.ResourceName);
                    if (managedResourceStream != null)
                        CachedAssemblyResolver.LoadAssemblies(managedResourceStream);
                }
            }
        }
        // Without the resource there is no table, and no match either. Hashtable yields null for
        // an unknown key, which tells the runtime this handler has no match.
        if (CachedAssemblyResolver.assemblies == null)
            return null;
        return (Assembly) CachedAssemblyResolver.assemblies[(object) b.Name];
    }

    private static void LoadAssemblies(Stream streamIn)
    {
        MemoryStream memoryStream = LicenseVerifier2.DecryptToMemory(streamIn);
        BinaryReader reader = new BinaryReader((Stream) memoryStream);
        CachedAssemblyResolver.assemblies = new Hashtable();
        // Decrypted layout: an Int32 count, then per entry a length-prefixed name, an Int32 byte
        // length and that many image bytes.
        int count = reader.ReadInt32();
        for (int index = 0; index < count; index++)
        {
            string name = reader.ReadString();
            int length = reader.ReadInt32();
            byte[] numArray = new byte[length];
            reader.Read(numArray, 0, numArray.Length);
            // A later entry with the same name replaces the earlier one.
            CachedAssemblyResolver.assemblies[(object) name] = (object) Assembly.Load(numArray);
        }
    }

    private struct EntryInfo
    {
        public long Key;
        public int Size;

        public EntryInfo(long key, int size)
        {
            this.Key = key;
            this.Size = size;
        }
    }
}
