/*
 * Looks up a UI text by language and key joined with a slash, so English/mode_shoot gives Shoot,
 * or SHOOT when upper; an unknown pair throws.
 */
using System.Collections.Generic;

public static class Lang_Manager
{
	private static Dictionary<string, string> ui_texts = new () {
		{ "English/mode_classic", "Classic" },
		{ "English/mode_shoot", "Shoot" },
		{ "English/mode_catcher", "Catcher" }
	};

	public static string Get_UI_Text (string language, string key, bool upper)
	{
		string s = ui_texts [language + "/" + key];
		return upper ? s.ToUpper () : s;
	}
}
