// Shared by the SDK stand-ins in stubs/: writes the one Debug.Log line that each stand-in call makes,
// naming the call and its arguments.
using System.Collections;
using System.Linq;
using UnityEngine;

static class SdkCall
{
	public static void Log(string call, params object[] args)
	{
		Debug.Log(call + "(" + string.Join(", ", args.Select(Format)) + ")");
	}

	static string Format(object arg)
	{
		if (arg == null) return "null";
		if (arg is string || !(arg is IEnumerable)) return arg.ToString();
		return "[" + string.Join(", ", ((IEnumerable)arg).Cast<object>().Select(Format)) + "]";
	}
}
