// A stand-in for the two runtime helpers of Boo and UnityScript that the converted scripts call,
// not those libraries: string concatenation and parseFloat.
using System.Globalization;

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		public static string op_Addition (string lhs, object rhs) => lhs + rhs;
	}
}

namespace UnityScript.Lang
{
	public static class UnityBuiltins
	{
		public static float parseFloat (string value) => float.Parse (value, CultureInfo.InvariantCulture);
	}
}
