using System.Runtime.InteropServices;

/// <summary>
/// Provides a collection of metadata describing a wrapped function prototype.
/// </summary>
internal sealed class NativeSignature {

    private Element[] parameterTypes;

    private Element returnType;

    private System.Runtime.InteropServices.CallingConvention callingConvention;

    /// <summary>
    /// Gets or sets the parameter types of the wrapped method prototype.
    /// </summary>
    public Element[] ParameterTypes {
        get {
            return parameterTypes;
        }
        set {
            // Stores the caller's array itself, so later changes to its elements show through this
            // property.
            parameterTypes = value;
        }
    }

    /// <summary>
    /// Gets or sets the return type of the wrapped method prototype.
    /// </summary>
    public Element ReturnType {
        get {
            return returnType;
        }
        set {
            returnType = value;
        }
    }

    /// <summary>
    /// The calling convention of the wrapped prototype, using the interop enum rather than the
    /// reflection one.
    /// </summary>
    public System.Runtime.InteropServices.CallingConvention CallingConvention {
        get {
            return callingConvention;
        }
        set {
            callingConvention = value;
        }
    }
}
