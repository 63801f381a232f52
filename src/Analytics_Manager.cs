/*
 * Adds up play time and continues per mode, indexed by the mode's value, until
 * Continue_Send_and_Reset sends them as one game_session event and zeroes them. Time counts only
 * between a Start_Timer and the next Stop_Timer, and a second stop adds nothing.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;

public static class Analytics_Manager
{
	// -1: the timer is stopped.
	private static float[] start_time = { -1, -1, -1 };
	private static float[] play_time = new float[3];
	private static int[] continues = new int[3];

	public static void Start_Timer (Mode_Type mode)
	{
		// Starting a timer that is already running restarts it and drops the time since the
		// earlier start.
		start_time [(int)mode] = Time.time;
	}

	public static void Stop_Timer (Mode_Type mode)
	{
		int m = (int)mode;
		if (start_time [m] >= 0) {
			play_time [m] += Time.time - start_time [m];
			start_time [m] = -1;
		}
	}

	public static void Add_Continue (Mode_Type mode)
	{
		continues [(int)mode]++;
	}

	public static void Continue_Send_and_Reset (Mode_Type mode)
	{
		int m = (int)mode;
		Analytics.CustomEvent ("game_session", new Dictionary<string, object> {
			{ "mode", mode.ToString () },
			{ "play_time", play_time [m] },
			{ "continues", continues [m] }
		});
		play_time [m] = 0;
		continues [m] = 0;
	}
}
