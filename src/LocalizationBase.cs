using System.Collections.Generic;

/// <summary>
/// Texts shown to the player, by key.
/// </summary>
public static class LocalizationBase
{
	private static readonly Dictionary<string, string> texts = new Dictionary<string, string>
	{
		{ "DieCount", "Kills: " }
	};

	public static string GetTranslate(string key)
	{
		return texts[key];
	}
}
