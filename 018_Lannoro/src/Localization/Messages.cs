namespace Localization
{
	/// <summary>
	/// Hidden string table of the product. Its encoded text is product data
	/// that is not part of these sources: the members callers use are here,
	/// each without text (null): no device type name matches it, and
	/// a package entry name compared against it cannot be told.
	/// </summary>
	internal static class Messages
	{
		internal static string e() { return null; }
		internal static string g() { return null; }
		internal static string H() { return null; }
		internal static string F() { return null; }
		internal static string f() { return null; }
		internal static string J() { return null; }
		internal static string x() { return null; }
		internal static string Y() { return null; }
		internal static string y() { return null; }
	}
}
