using System;
using System.Collections;
using System.Reflection;
using System.Reflection.Emit;
using System.Text;

/// <summary>
/// Provides a way to find or create delegate types for given return type and parameter type pairings.
/// </summary>
internal sealed class DelegateTypeFactory {

    private ModuleBuilder moduleBuilder;

    private Hashtable cache;

    /// <summary>
    /// Creates a new, globally unique run-time assembly in which delegates will be created.
    /// </summary>
    public DelegateTypeFactory() {
        // Cache keys are built from return and parameter type names only, so the first name given
        // for a signature is the one kept.
        cache = new Hashtable();
        // A fresh GUID per factory gives each instance its own dynamic assembly, so type names
        // only need to be unique within one factory.
        Guid guid = Guid.NewGuid();
        AssemblyName assemblyName = new AssemblyName(guid.ToString(StringTable.tne(52579)));
        assemblyName.Version = new Version(1, 0, 0, 0);
        // Run access keeps the assembly in memory only; it cannot be saved to disk.
        AssemblyBuilder assemblyBuilder = AppDomain.CurrentDomain.DefineDynamicAssembly(assemblyName, AssemblyBuilderAccess.Run);
        moduleBuilder = assemblyBuilder.DefineDynamicModule(StringTable.tne(91541), true);
    }

    /// <summary>
    /// Returns a delegate type matching a given return type and parameter list, creating it under the given name if needed.
    /// </summary>
    /// <param name="name">
    /// Name of the class to create, uniquely identifying it in the current AppDomain.
    /// </param>
    /// <param name="returnType">
    /// Return type of the delegate's Invoke method.
    /// </param>
    /// <param name="parameterTypes">
    /// Array of types representing the parameters of the delegate's Invoke method.
    /// </param>
    public Type GetDelegateType(string name, Type returnType, Type[] parameterTypes) {
        // A null parameterTypes array throws here.
        string key = BuildKey(returnType, parameterTypes);
        // A cache hit returns the type created earlier, even if it was defined under a different
        // name.
        Type delegateType = (Type) cache[key];
        if (delegateType != null) {
            return delegateType;
        }
        delegateType = DefineDelegateType(name, returnType, parameterTypes);
        cache[key] = delegateType;
        return delegateType;
    }

    /// <summary>
    /// Returns a string consisting of the full names of a given return type and parameter list.
    /// </summary>
    private static string BuildKey(Type returnType, Type[] parameterTypes) {
        // With no parameters the key is just the return type's full name, e.g. "System.Void".
        if (parameterTypes.Length == 0) {
            return returnType.FullName;
        }
        // Full names are joined with no separator, e.g. Int32 returning and taking IntPtr gives
        // "System.Int32System.IntPtr".
        StringBuilder builder = new StringBuilder();
        builder.Append(returnType.FullName);
        for (int index = 0; index < parameterTypes.Length; index++) {
            builder.Append(parameterTypes[index].FullName);
        }
        return builder.ToString();
    }

    /// <summary>
    /// Each call defines a new type, and defining a second type with the same name in this module
    /// throws.
    /// </summary>
    public Type DefineDelegateType(string name, Type returnType, Type[] parameterTypes) {
        TypeBuilder wrapper = moduleBuilder.DefineType(name, TypeAttributes.Public | TypeAttributes.Sealed | TypeAttributes.AutoClass, typeof(MulticastDelegate));
        // Delegate constructors take the target object and a method pointer.
        ConstructorBuilder constructor = wrapper.DefineConstructor(MethodAttributes.Public | MethodAttributes.HideBySig | MethodAttributes.RTSpecialName, CallingConventions.Standard, new Type[] {
                    typeof(object),
                    typeof(IntPtr)});
        constructor.SetImplementationFlags(MethodImplAttributes.CodeTypeMask);
        MethodBuilder invoke = wrapper.DefineMethod(StringTable.tne(112484), MethodAttributes.VtableLayoutMask | MethodAttributes.HideBySig | MethodAttributes.Virtual | MethodAttributes.Family | MethodAttributes.FamANDAssem, returnType, parameterTypes);
        // The runtime supplies Invoke's body, so no IL is emitted.
        invoke.SetImplementationFlags(MethodImplAttributes.Runtime);
        return wrapper.CreateType();
    }
}
