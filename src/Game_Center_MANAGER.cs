/*
 * Stores each mode's best score in PlayerPrefs under high_score_ plus the mode name, 0 when unset,
 * and replaces it only with a strictly higher score.
 */
using UnityEngine;

public static class Game_Center_MANAGER
{
	public static int Get_High_Score (Mode_Type mode)
	{
		return PlayerPrefs.GetInt ("high_score_" + mode);
	}

	public static void Report_Score (Mode_Type mode, int score)
	{
		if (score > Get_High_Score (mode)) {
			PlayerPrefs.SetInt ("high_score_" + mode, score);
		}
	}
}
