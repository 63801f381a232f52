/*
 * Keeps the current game's mode and score and passes each change to the menu. Start_GAME rereads
 * the selected mode and zeroes the score. real_score follows score only until Continue, so 25
 * points, a continue and 5 more leave score 30 and real_score 25. Game_Over records the score as
 * the mode's best, shows the game-over menu and, unless show_rate is 0, the rate popup.
 */
using UnityEngine;

public class Game_Manager : MonoBehaviour
{
	public static Mode_Type _mode;
	[SerializeField]
	private In_Game_Menu menu;
	private int score;
	// The part of the score made before the first continue.
	private int real_score;
	private bool continued;

	void Start ()
	{
		Start_GAME ();
		Analytics_Manager.Start_Timer (_mode);
	}

	public void Start_GAME ()
	{
		_mode = _Settings.Get_Selected_Mode ();
		score = 0;
		real_score = 0;
		continued = false;
		menu.Update_Score_Text (score);
		menu.Current_Mode_Update ();
	}

	public void Add_Score (int points)
	{
		score += points;
		if (!continued) {
			real_score = score;
		}
		menu.Update_Score_Text (score);
	}

	public void Game_Over ()
	{
		Game_Center_MANAGER.Report_Score (_mode, score);
		menu.Show_Game_Over_Menu (true);
		if (PlayerPrefs.GetInt ("show_rate", 1) != 0) {
			menu.Show_Rate_Popup ();
		}
	}

	public void Pause ()
	{
		Time.timeScale = 0;
	}

	public void Resume ()
	{
		Time.timeScale = 1;
	}

	public void Continue ()
	{
		continued = true;
		Analytics_Manager.Add_Continue (_mode);
	}

	public int Get_Current_Score ()
	{
		return score;
	}

	public int Get_Real_Score ()
	{
		return real_score;
	}
}
