/*
 * Blocks calls into an assembly from a different assembly signed with a different key.
 * CheckCallerAssembly reads two stack frames to find the assembly of the method that called it and
 * the assembly of that method's own caller. CheckAssemblies lets the call through when both are
 * the same assembly or when either name is on an exempt list. Otherwise it compares their public
 * keys as lowercase hex strings and throws SecurityException if they differ or if either assembly
 * is unsigned.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Security;
using System.Text;

public static class AssemblyIntegrity
{
    static AssemblyIntegrity()
    {
        CachedAssemblyResolver.RegisterResolver();
    }

    public static void CheckCallerAssembly()
    {
        // Frame 1 is the method that called this one and is treated as the callee; frame 2 is
        // whoever called that method.
        StackFrame stackFrame = new StackFrame(1);
        Assembly assembly1 = stackFrame.GetMethod().Module.Assembly;
        stackFrame = new StackFrame(2);
        Assembly assembly2 = stackFrame.GetMethod().Module.Assembly;
        AssemblyIntegrity.CheckAssemblies(assembly1, assembly2);
    }

    private static void CheckAssemblies(Assembly callee, Assembly caller)
    {
        List<string> exemptNames = new List<string>();
        exemptNames.Add(StringTable.tne(96013));
        exemptNames.Add(StringTable.tne(96022));
        AssemblyName calleeName = callee.GetName();
        AssemblyName callerName = caller.GetName();
        if (callerName.FullName == calleeName.FullName)
            return;
        if (exemptNames.Contains(calleeName.Name))
            return;
        if (exemptNames.Contains(callerName.Name))
            return;
        string callerKey = AssemblyIntegrity.GetPublicKeyHex(callerName);
        string calleeKey = AssemblyIntegrity.GetPublicKeyHex(calleeName);
        if (callerKey != calleeKey)
            throw new SecurityException(StringTable.tne(96042) + callerName.Name + StringTable.tne(96136) + calleeName.Name);
    }

    private static string GetPublicKeyHex(AssemblyName assemblyName)
    {
        byte[] publicKey = assemblyName.GetPublicKey();
        if (publicKey.Length == 0)
            throw new SecurityException(assemblyName.Name + StringTable.tne(96145));
        StringBuilder stringBuilder = new StringBuilder(publicKey.Length * 2);
        foreach (byte value in publicKey)
            stringBuilder.Append(value.ToString(StringTable.tne(96166)));
        return stringBuilder.ToString().ToLowerInvariant();
    }
}
