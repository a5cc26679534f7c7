// Stand-in for the Unity engine: the UnityScript runtime's parseInt, which the scripts call.
using System.Text.RegularExpressions;

namespace UnityScript.Lang
{
    public static class UnityBuiltins
    {
        /// <summary>The integer that the text starts with, 0 when there is none.</summary>
        public static int parseInt(string value)
        {
            int result;
            return int.TryParse(Regex.Match(value, @"^\s*[-+]?\d+").Value, out result) ? result : 0;
        }
    }
}
