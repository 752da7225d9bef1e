// Stand-in for the Unity engine (not the real engine): the UnityScript runtime helpers that converted scripts call,
// and the social platform namespaces that scripts name.
using System.Globalization;

namespace UnityEngine.SocialPlatforms
{
	public enum UserScope { Global }
}

namespace UnityEngine.SocialPlatforms.GameCenter
{
	public enum GameCenterPlatformScope { Default }
}

namespace UnityScript.Lang
{
	public static class UnityBuiltins
	{
		// The leading integer of a text, 0 when there is none.
		public static int parseInt(string s)
		{
			s = s.Trim();
			int end = 0;
			if (end < s.Length && (s[end] == '-' || s[end] == '+'))
				end++;
			while (end < s.Length && char.IsDigit(s[end]))
				end++;
			int value;
			return int.TryParse(s.Substring(0, end), NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : 0;
		}
	}
}
