/*
 * Checks that the assembly calling a guarded method has the same signer as the assembly holding
 * that method, and throws SecurityException if not. The public entry point reads the stack: frame
 * 1 is the method that called VerifyCallerTrust and frame 2 is its caller. The private overload
 * lets the call through when the two full names are identical, when either simple name is in a
 * two-entry list, or when both public keys match as lowercase text.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Security;
using System.Text;

public static class AssemblyTrustGuard
{
	static AssemblyTrustGuard()
	{
		Bootstrapper.tew();
	}

	public static void VerifyCallerTrust()
	{
		StackFrame frame = new StackFrame(1);
		Assembly callee = frame.GetMethod().Module.Assembly;
		frame = new StackFrame(2);
		Assembly caller = frame.GetMethod().Module.Assembly;
		VerifyCallerTrust(callee, caller);
	}

	/// <summary>
	/// The checks run in order and the first match returns, so public keys are only compared when
	/// neither name is on the list.
	/// </summary>
	private static void VerifyCallerTrust(Assembly callee, Assembly caller)
	{
		List<string> list = new List<string>();
		list.Add(StringTable.GetText2(94556));
		list.Add(StringTable.GetText2(94565));
		AssemblyName name = callee.GetName();
		AssemblyName name2 = caller.GetName();
		if (name2.FullName == name.FullName)
		{
			return;
		}
		if (list.Contains(name.Name))
		{
			return;
		}
		if (list.Contains(name2.Name))
		{
			return;
		}
		string text = GetPublicKeyText(name2);
		string text2 = GetPublicKeyText(name);
		if (!(text != text2))
		{
			return;
		}
		throw new SecurityException(StringTable.GetText2(94585) + name2.Name + StringTable.GetText2(94679) + name.Name);
	}

	private static string GetPublicKeyText(AssemblyName assemblyName)
	{
		byte[] array = assemblyName.GetPublicKey();
		// An empty key throws instead of being compared, so two different unsigned assemblies
		// never pass this step.
		if (array.Length <= 0)
		{
			throw new SecurityException(assemblyName.Name + StringTable.GetText2(94688));
		}
		StringBuilder stringBuilder = new StringBuilder(array.Length * 2);
		for (int index = 0; index < array.Length; index++)
		{
			stringBuilder.Append(array[index].ToString(StringTable.GetText2(94709)));
		}
		return stringBuilder.ToString().ToLowerInvariant();
	}
}
