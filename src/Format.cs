/*
 * Builds rich-text strings. The message is optionally wrapped in bold and/or color tags and then
 * used as a composite format string filled from args, so placeholders written inside message
 * survive the wrapping.
 */
using UnityEngine;

public static class Format
{
	public static string Print(string message, bool bold, params object[] args)
	{
		string format = bold ? string.Format("<b>{0}</b>", message) : message;
		return string.Format(format, args);
	}

	public static string Print(string message, Color color, params object[] args)
	{
		string format = string.Format("<color={0}>{1}</color>", ColorToHex(color), message);
		return string.Format(format, args);
	}

	public static string Print(string message, bool bold, Color color, params object[] args)
	{
		string format = bold ? string.Format("<b>{0}</b>", message) : message;
		format = string.Format("<color={0}>{1}</color>", ColorToHex(color), format);
		return string.Format(format, args);
	}

	/// <summary>
	/// Alpha is dropped, so pure red gives "#FF0000". Color arguments reach this method through
	/// Unity's implicit Color-to-Color32 conversion.
	/// </summary>
	static string ColorToHex(Color32 color)
	{
		string hex = color.r.ToString("X2") + color.g.ToString("X2") + color.b.ToString("X2");
		return string.Format("#{0}", hex);
	}
}
