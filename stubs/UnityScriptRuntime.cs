// A stand-in for the UnityScript runtime helper that the converted scripts call, not that
// library: parseFloat.
using System.Globalization;

namespace UnityScript.Lang
{
	public static class UnityBuiltins
	{
		public static float parseFloat (string value) => float.Parse (value, CultureInfo.InvariantCulture);
	}
}
