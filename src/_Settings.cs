/*
 * Reads settings kept in PlayerPrefs: the selected mode (classic when unset), the music slots left
 * (5 when unset) and the music unlock flag. Language and the scenario flag are plain statics.
 */
using UnityEngine;

public static class _Settings
{
	public static string selected_language = "English";
	public static bool scenario_enabled = false;

	public static Mode_Type Get_Selected_Mode ()
	{
		return (Mode_Type)PlayerPrefs.GetInt ("selected_mode");
	}

	public static int Get_Music_Count ()
	{
		return PlayerPrefs.GetInt ("music_count", 5);
	}

	public static bool Have_Music_Count ()
	{
		return Get_Music_Count () > 0;
	}

	public static void Use_Music_Count ()
	{
		// At 0 the count stays 0.
		PlayerPrefs.SetInt ("music_count", System.Math.Max (Get_Music_Count () - 1, 0));
	}

	// Set to 1 by the store once music is bought.
	public static bool Is_Music_Unlocked ()
	{
		return PlayerPrefs.GetInt ("music_unlocked") == 1;
	}
}
