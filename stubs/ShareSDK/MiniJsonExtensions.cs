// Stand-in for ShareSDK's MiniJsonExtensions (JSON text of a Hashtable): handed on to System.Text.Json.
using cn.sharesdk.unity3d;

public static class MiniJsonExtensions
{
	/// <summary>
	/// Nested Hashtables, lists and strings as JSON; non-ASCII text is kept as it is. Null gives "null".
	/// </summary>
	public static string toJson(this System.Collections.Hashtable obj)
	{
		System.Text.Json.JsonSerializerOptions options = new System.Text.Json.JsonSerializerOptions();
		options.Encoder = System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping;
		return System.Text.Json.JsonSerializer.Serialize<object>(obj, options);
	}
}
