using System;

namespace PromoNet
{
	public static class StringHelper
	{
		/// <summary>
		/// Extends System.String to enable a direct comparison between two strings.<br />
		/// Useful for options parsing, file extensions, etc. where <br />
		/// <code>
		/// if (path.Substring(path.LastIndexOf(".")).IsEqualTo(".htm")
		/// {
		///     // some file operation goes here.
		/// }
		/// </code>
		/// is the same as saying
		/// <code>
		/// if (path.Substring(path.LastIndexOf(".")).ToLower().CompareTo(".htm") == 0)
		/// {
		///     // some file operation goes here.
		/// }
		/// </code>
		/// 
		/// </summary>
		public static bool IsEqualTo(this string src, string otherString)
		{
			// A null or empty otherString matches only a null or empty src, so null and "" compare
			// equal.
			if (string.IsNullOrEmpty(otherString))
				return string.IsNullOrEmpty(src);

			// Ordinal, culture-independent comparison. A null src against a non-empty string gives
			// false.
			return String.Compare(src, otherString, StringComparison.OrdinalIgnoreCase) == 0;
		}
	}
}
