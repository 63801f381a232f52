/*
 * xUnit tests that drive the scene through Program.Do commands and judge it by objects'
 * visibility, label texts, PlayerPrefs and console lines counted with Count. The constructor
 * resets shared statics (PlayerPrefs, the ad flag and the classic analytics totals), then sends
 * Console to a per-test log before building, so the build's own output is counted as well.
 * Parallel runs are turned off for the assembly because every test shares these statics and
 * Console.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

// Each test drives a freshly built and started scene of the start, from cleared PlayerPrefs.
public class Screens_Tests
{
	private const string Game_Over = "call Game_Manager.Game_Over", Score_25 = "call Game_Manager.Add_Score 25";
	private StringWriter log = new ();

	public Screens_Tests ()
	{
		PlayerPrefs.DeleteAll ();
		Program.Do ("set Advertisement.isInitialized False");
		// Clears the classic totals that Analytics_Manager keeps between tests. It runs before
		// Console.SetOut, so its event line stays out of this log.
		Analytics_Manager.Continue_Send_and_Reset (Mode_Type.classic);
		Console.SetOut (log);
		Program.Build ();
	}

	private static void Do (params string[] commands) => Array.ForEach (commands, Program.Do);

	private static bool Shown (string name) => Program.Object_Named (name).activeInHierarchy;
	private static string Text (string name) => Program.Object_Named (name).GetComponent<Text> ().text;
	private int Count (string printed) => Regex.Matches (log.ToString (), Regex.Escape (printed)).Count;

	[Fact]
	public void Score ()
	{
		Do (Score_25);
		Assert.Equal ("25", Text ("score_txt"));
	}

	[Fact]
	public void Pause_and_resume ()
	{
		int paused = 0, resumed = 0;
		In_Game_Menu.OnPause = () => paused++;
		In_Game_Menu.OnResume = () => resumed++;
		Do ("click pause");
		Assert.True (Shown ("Pause_Menu") && !Shown ("pause"));
		// Expected from defaults: 5 of 5 music slots, no high score, and mode 0 shown upper-cased
		// as CLASSIC.
		Assert.Equal (("5/5", "0", "CLASSIC"), (Text ("music_slot_p"), Text ("best_p"), Text ("mode")));
		Assert.Equal ((0.5f, 0f, 1), (AudioListener.volume, Time.timeScale, paused));
		Do ("click play");
		Assert.True (!Shown ("Pause_Menu") && Shown ("pause"));
		Assert.Equal ((1f, 1f, 1), (AudioListener.volume, Time.timeScale, resumed));
	}

	[Fact]
	public void Game_over_shows_the_scores_and_counts_skins_only_in_classic_out_of_scenarios ()
	{
		Do (Score_25, Game_Over);
		Assert.True (Shown ("Game_Over") && Shown ("Rate") && !Shown ("glow"));
		Assert.Equal (("25", "25", "CLASSIC", "5/5", "3", ""), (Text ("current"), Text ("best_g"), Text ("mode2"), Text ("music_slot_g"), Text ("slots_txt"), Text ("music_track_name_g")));
		foreach (int mode in new[] { 0, 1, 2 }) {
			// Mode 0 runs with the scenario on, and modes 1 and 2 with it off. Each game scores
			// 50, yet skin_score should stay at the 25 from the first game over.
			_Settings.scenario_enabled = mode == 0;
			PlayerPrefs.SetInt ("selected_mode", mode);
			Program.Build ();
			Do (Score_25, Score_25, Game_Over);
		}
		Assert.Equal (25, PlayerPrefs.GetInt ("skin_score"));
	}

	[Fact]
	public void Interstitial_every_third_game_over_and_never_past_it ()
	{
		Do (Game_Over, "click Go", Game_Over, "click Go", Game_Over);
		// max_inter_count is 3 from Build, so three game overs should give one interstitial and
		// put the counter back at 0.
		Assert.Equal ((1, 0), (Count ("Interstitial shown"), PlayerPrefs.GetInt ("inter_count")));
		// Above the maximum, one more game over should count on to 6 without showing an
		// interstitial.
		PlayerPrefs.SetInt ("inter_count", 5);
		Do ("click Go", Game_Over);
		Assert.Equal ((1, 6), (Count ("Interstitial shown"), PlayerPrefs.GetInt ("inter_count")));
	}

	[Fact]
	public void New_game ()
	{
		Do (Score_25, Game_Over, "click Go");
		Assert.True (!Shown ("Game_Over") && Shown ("glow"));
		Assert.Equal ("0", Text ("score_txt"));
	}

	[Fact]
	public void Continue_keeps_the_score_the_real_score_leaves_out_what_follows_and_none_left_does_nothing ()
	{
		Do (Score_25, Game_Over, "click Continue", "call Game_Manager.Add_Score 5");
		// 25 plus the 5 scored after the continue gives 30, and the 3 default slots drop to 2.
		Assert.Equal (("30", 2, false), (Text ("score_txt"), PlayerPrefs.GetInt ("continue_slots"), Shown ("Game_Over")));
		PlayerPrefs.SetInt ("continue_slots", 0);
		Do (Game_Over, "click Continue");
		// skin_score keeps 25, the real score, which leaves out the 5 made after the continue.
		// With no slots left, Continue stays on the game-over menu.
		Assert.Equal ((25, true), (PlayerPrefs.GetInt ("skin_score"), Shown ("Game_Over")));
	}

	[Fact]
	public void Menu_sends_play_time_and_continues_then_loads_the_main_menu ()
	{
		Do (Game_Over, "click Continue", "wait 2", "click pause", "click menu_pause");
		// wait 2 advances the clock by 200 steps of 0.01 s. The range allows for float rounding,
		// and \b stops continues=1 from matching a longer number.
		Match sent = Regex.Match (log.ToString (), "mode=classic, play_time=([^,]+), continues=1\\b");
		Assert.InRange (float.Parse (sent.Groups [1].Value), 1.99f, 2.01f);
		Assert.Equal ((1, false, 1f, 1f), (Count ("Scene loaded: 0"), In_Game_Menu.is_pause, AudioListener.volume, Time.timeScale));
	}

	[Fact]
	public void Music_panel_returns_to_the_menu_it_came_from_and_is_skipped_while_unlocked ()
	{
		Do (Game_Over, "click music_gOver");
		Assert.True (Shown ("Music") && !Shown ("Game_Over"));
		Do ("click _close_music");
		Assert.True (!Shown ("Music") && Shown ("Game_Over"));
		// This time the panel is entered from the pause menu, so closing it should return there.
		Do ("click Go", "click pause", "click music_pause", "click _close_music");
		Assert.True (Shown ("Pause_Menu") && !Shown ("Game_Over"));
		PlayerPrefs.SetInt ("music_unlocked", 1);
		Do ("click music_pause");
		Assert.False (Shown ("Music"));
	}

	[Fact]
	public void Pick_a_track_after_the_permission_and_the_video_button_at_zero_slots ()
	{
		PlayerPrefs.SetInt ("music_count", 1);
		// The first ok_music only asks for the storage permission, which the stub grants, so the
		// picker opens on the second.
		Do ("click pause", "click music_pause", "click ok_music");
		Assert.True (Shown ("Music") && !Shown ("picker"));
		Do ("click ok_music");
		Assert.True (Shown ("picker") && !Shown ("Music"));
		// Selecting spends the single slot, giving 0/5, and names the track after the file without
		// its folder or extension.
		Do ("call Media_Android.Select /sdcard/Music/Night Drive.mp3", "click close_media");
		Assert.True (!Shown ("picker") && Shown ("Pause_Menu"));
		Assert.Equal (("0/5", "Night Drive", "Night Drive"), (Text ("music_slot_p"), Text ("music_track_name"), Text ("music_track_name_g")));
		Do ("click music_pause");
		Assert.True (Shown ("video_rect") && !Shown ("counter_rect"));
	}

	[Fact]
	public void Only_a_finished_video_opens_the_picker ()
	{
		PlayerPrefs.SetInt ("music_count", 0);
		// The third round leaves ads uninitialized, so no ad plays. That gives three ads shown,
		// one skip warning and one failure error. Ending on Finished restores the stub's default
		// outcome.
		foreach (string set in new[] { "outcome Skipped", "outcome Failed", "isInitialized False", "outcome Finished" }) {
			Program.Build ();
			Do ("set Advertisement." + set, "click pause", "click music_pause", "click video");
			Assert.True (Shown ("picker") == set.EndsWith ("Finished") && !Shown ("Music") && !Shown ("Pause_Menu"));
		}
		Assert.Equal ((3, 1, 1), (Count ("Ad shown"), Count ("Warning: Video was skipped."), Count ("Error: Video failed to show.")));
	}

	[Fact]
	public void Leaderboard_only_when_signed_in ()
	{
		Do (Game_Over, "click leader");
		Assert.Equal (0, Count ("Leaderboards shown"));
		Do ("set GooglePlayConnection.State STATE_CONNECTED", "click leader");
		Assert.Equal (1, Count ("Leaderboards shown"));
	}

	[Fact]
	public void Rate_popup_goes_after_later_or_cool_and_ends_only_after_cool_online ()
	{
		Do (Game_Over, "click later");
		Assert.False (Shown ("Rate"));
		// Offline, cool should open the store link yet leave the popup up after 0.4 s. Online, the
		// popup should not come back at the next game over.
		Do ("set Application.internetReachability NotReachable", "click Go", Game_Over, "click cool", "wait 0.4");
		Assert.True (Count ("URL opened: market://") == 1 && Shown ("Rate"));
		Do ("wait 0.1", "set Application.internetReachability ReachableViaCarrierDataNetwork", "click Go", Game_Over, "click cool", "wait 0.5", "click Go", Game_Over);
		Assert.Equal ((2, false), (Count ("URL opened: market://"), Shown ("Rate")));
	}

	[Fact]
	public void Share ()
	{
		Do (Game_Over, "click share");
		Assert.Matches ("(?s)Share sheet: .+ / .+https://", log.ToString ());
	}

	[Fact]
	public void Every_click_plays_the_click_sound ()
	{
		Do ("click pause", "click play");
		Assert.Equal (2, Count ("Sound played: click at 0.8"));
	}

	[Fact]
	public void Mode_label ()
	{
		// Mode value 2 is catcher, shown upper-cased on both menus.
		PlayerPrefs.SetInt ("selected_mode", 2);
		Do ("call In_Game_Menu.Current_Mode_Update");
		Assert.Equal (("CATCHER", "CATCHER"), (Text ("mode"), Text ("mode2")));
	}

	[Fact]
	public void Promo ()
	{
		Do ("click btn_1", "call Promo.Hide_Promo");
		Assert.True (Count ("URL opened: market://") == 1 && !Shown ("btn_1"));
		Do ("call Promo.Show_Promo");
		Assert.True (Shown ("btn_1"));
	}

	[Fact]
	public void Loading_overlay_hides_only_after_it_was_shown ()
	{
		Program.Object_Named ("loading").SetActive (true);
		// Hide_UI before any Show_UI should leave the overlay shown.
		Do ("call Loading_UI.Hide_UI");
		Assert.True (Shown ("loading"));
		Do ("call Loading_UI.Show_UI", "call Loading_UI.Hide_UI");
		Assert.False (Shown ("loading"));
	}

	[Fact]
	public void Label_takes_the_first_range_holding_its_length_else_keeps_its_scale ()
	{
		Do (Game_Over);
		// Traced against Build's ranges: 12 falls in 0-12 and gives 1, 13 falls in 13-24 and gives
		// 0.8, 60 falls in 25-60 and gives 0.6, and 61 falls in none, so it keeps the 0.6 left by
		// the previous label. The short wait gives the label frames to run.
		foreach ((int length, float scale) in new[] { (12, 1f), (13, 0.8f), (60, 0.6f), (61, 0.6f) }) {
			Do ("call Media_Android.Select " + new string ('x', length), "click music_gOver", "click _close_music", "wait 0.05");
			Assert.Equal (scale, Program.Object_Named ("music_track_name_g").GetComponent<RectTransform> ().localScale.x);
		}
	}

	[Fact]
	public void Ads_start_once_with_the_android_id_in_test_mode ()
	{
		Program.Build ();
		// The constructor has already built once, so a single line across two builds means the ads
		// start only once.
		Assert.Equal (1, Count ("Ads initialized: YOUR_ANDROID_GAME_ID, test mode True"));
	}
}
