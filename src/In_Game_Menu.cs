/*
 * Runs the in-game HUD and its pause, game-over, music and rate panels. Every button sends a
 * string key into one switch in ButtonClick. Pause toggles the shared static is_pause flag and
 * raises the static OnPause or OnResume events. last_menu records which panel was open last, so
 * closing the music panel can bring it back. Opening the game-over panel shows the scores, updates
 * skins and advances an interstitial ad counter kept in PlayerPrefs.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using SA.Common.Pattern;
using GooglePlayGames;
using DG.Tweening;
using UnityFx.Social;


public class In_Game_Menu : MonoBehaviour
{
	public delegate void OnPauseEvent ();

	public delegate void OnResumeEvent ();

	[Space (20)]
	[SerializeField]
	private  Media_Android media_android;
	[SerializeField]
	[Space (20)]
	private GameObject Rate;
	[SerializeField]
	private Button cool;
	[SerializeField]
	private Button later;


	[Space (20)]
	[SerializeField]
	private Skin_Manager skin_manager;
	[SerializeField]
	private Glow_Beat glow;
	[SerializeField]
	[Space (20)]
	private Continue_Slots cont_slots;
	[Space (20)]
	[SerializeField]
	private Game_Manager g_manager;
	[SerializeField]
	private RectTransform Pause_Menu;
	[SerializeField]
	private RectTransform Game_Over;
	[SerializeField]
	private RectTransform Music;
	[Space (20)]
	[SerializeField]
	private Text score_txt;
	[Space (20)]
	[SerializeField]
	private Button close_media;
	[Space (20)]
	[SerializeField]
	private Button pause;
	[SerializeField]
	private Button play;

	[SerializeField]
	private Button menu_pause;
	[SerializeField]
	private Button music_pause;
	[SerializeField]
	private Text music_slot_p;
	[SerializeField]
	private Text best_p;

	[Space (20)]
	[SerializeField]
	private Button menu_gOver;
	[SerializeField]
	private Button music_gOver;
	[SerializeField]
	private Button leader;
	[SerializeField]
	private Text music_slot_g;
	[SerializeField]
	private Button Go;
	[SerializeField]
	private Button Continue;
	[SerializeField]
	private Button share;
	[SerializeField]
	private Texture2D share_image;
	[SerializeField]
	private Text best_g;
	[SerializeField]
	private Text current;
	[SerializeField]
	private Text mode;
	[SerializeField]
	private Text mode2;
	[SerializeField]
	private Text music_track_name_g;



	[SerializeField]
	[Space (20)]
	private Button ok_music;
	[SerializeField]
	private Text music_slot_info;
	[SerializeField]
	private Text music_track_name;
	[SerializeField]
	private Button video;
	[SerializeField]
	private Button _close_music;

	[Space (20)]
	[SerializeField]
	private RawImage fade;
	[Space (20)]
	[SerializeField]
	private RectTransform video_rect;
	[SerializeField]
	private RectTransform counter_rect;

	#region Encode

	private byte[] imgbyte;
	private uint imgLength;

	#endregion

	private bool active = false;
		
	/// <summary>
	/// Static, so other classes can read it; Pause toggles it and OnDisable clears it.
	/// </summary>
	public static bool is_pause = false;

	private float current_mode_high_score;

	/// <summary>
	/// 1 means the pause menu was shown last, 2 the game-over menu; Hide_Music reads it to decide
	/// which panel to reopen.
	/// </summary>
	private int last_menu;

	/// <summary>
	/// Stays null until something subscribes, which is why Pause checks it before raising the
	/// event.
	/// </summary>
	public static OnPauseEvent OnPause;

	public static OnResumeEvent OnResume;

	private AdMOB _admob;

	// Use this for initialization
	void Start ()
	{
		// Two buttons share the "music" key and two share "menu", so each pair behaves
		// identically.
		close_media.onClick.AddListener (delegate {
			ButtonClick ("close_media");
		});		
		pause.onClick.AddListener (delegate {
			ButtonClick ("pause");
		});		
		play.onClick.AddListener (delegate {
			ButtonClick ("play");
		});	
		music_pause.onClick.AddListener (delegate {
			ButtonClick ("music");
		});
		music_gOver.onClick.AddListener (delegate {
			ButtonClick ("music");
		});		
		menu_pause.onClick.AddListener (delegate {
			ButtonClick ("menu");
		});		
		menu_gOver.onClick.AddListener (delegate {
			ButtonClick ("menu");
		});		
		Go.onClick.AddListener (delegate {
			ButtonClick ("go");
		});	
		Continue.onClick.AddListener (delegate {
			ButtonClick ("continue");
		});		
		ok_music.onClick.AddListener (delegate {
			ButtonClick ("ok_music");
		});		
		video.onClick.AddListener (delegate {
			ButtonClick ("video_gift");
		});
		cool.onClick.AddListener (delegate {
			ButtonClick ("cool");
		});
		later.onClick.AddListener (delegate {
			ButtonClick ("later");
		});
		leader.onClick.AddListener (delegate {
			ButtonClick ("leader");
		});		
		_close_music.onClick.AddListener (delegate {
			ButtonClick ("close_music");
		});	
		share.onClick.AddListener (delegate {
			ButtonClick ("share");
		});	

		// Show_Game_Over_Menu uses this reference to count and show interstitial ads.
		_admob = GameObject.Find ("__Settings__").GetComponent<AdMOB> ();

		// With no music uses left, the video button replaces the counter from the start.
		if (!_Settings.Have_Music_Count ()) {
			video_rect.gameObject.SetActive (true);
			counter_rect.gameObject.SetActive (false);
		}
	}

	void OnEnable ()
	{
		// Pairs with the removal in OnDisable, so completions reach this menu only while it is
		// enabled.
		media_android.OnComplete += Update_Music_Counter;
	}

	void OnDisable ()
	{
		media_android.OnComplete -= Update_Music_Counter;
		// Clears the static pause state and restores volume and play, so the flag does not carry
		// over after this menu goes away.
		is_pause = false;
		AudioListener.volume = 1;
		g_manager.Resume ();
	}

	public void Current_Mode_Update ()
	{
		// The selected mode number is cast to Mode_ID, and its enum name is used as the
		// localisation key.
		string s = ((Mode_ID)_Settings.Get_Selected_Mode ()).ToString ();
		mode.text = Lang_Manager.Get_UI_Text (_Settings.selected_language, s, true);
		mode2.text = mode.text;
	}

	void ButtonClick (string name)
	{
		switch (name) {
		
		case "pause":
			Pause ();
			break;
		// "play" also calls Pause, because Pause toggles; from the paused state this resumes the
		// game.
		case "play":
			Pause ();
			break;
		case "menu":
			Analytics_Manager.Stop_Timer (Game_Manager._mode);
			Analytics_Manager.Continue_Send_and_Reset (Game_Manager._mode);
			SceneManager.LoadSceneAsync (0);
			break;
		case "music":
			// The music panel opens only while music is locked; when it is unlocked the click only
			// plays the sound.
			if (_Settings.Is_Music_Unlocked ()) {
			} else {
				Show_Music ();
				
			}
			break;
		case "ok_music":
			// The media picker opens only if the permission check passes; otherwise the music
			// panel stays up.
			if (media_android.Check_Permision ()) { 
				media_android.Open ();
				Music.gameObject.SetActive (false);
			}
			break;
		case "close_media":
			media_android.Hide ();
			Hide_Music ();
			break;
		case "video_gift":
			GameObject.Find ("__Settings__").GetComponent<Video_Ads> ().Show ();
			// Passing false closes the music panel without reopening the previous menu while the
			// video plays.
			Hide_Music (false);
			break;
		case "close_music":
			Hide_Music ();
			break;
		case "go":
			Show_Game_Over_Menu (false);
			break;
		case "continue":
			cont_slots.Process ();
			break;
		case "leader":
			if (GooglePlayConnection.State == GPConnectionState.STATE_CONNECTED) {
				GooglePlayManager.Instance.ShowLeaderBoardsUI ();
			}
			break;
		case "cool":
			Application.OpenURL ("market://details?id=com.jalrotra.Neogen");
			// The rate panel closes after 0.5 s. The show_rate flag is cleared only when a mobile
			// connection is reported.
			StartCoroutine (Disable_Rate ());
			if (Services.Have_Mobile_Internet ()) {
				PlayerPrefs.SetInt ("show_rate", 0);
			}
			break;
		case "later":
			Rate.SetActive (false);
			break;
		case "share":
			AndroidSocialGate.StartShareIntent ("Neogen Beatz", "Play Neogen Beatz\n\n https://play.google.com/store/apps/details?id=com.jalrotra.Neogen \n", share_image, "twi");
			break;
		}

		// Plays the click sound for every key, including keys that match no case.
		Audio_Manager._Play (0, 0.8f);
	}

	public void Update_Score_Text (int s)
	{

		score_txt.text = s.ToString ();
	}

	public void Enable_Pause_btn (bool b)
	{
		pause.interactable = b;
	}

	public void Pause ()
	{
		// Calling Pause twice returns to the original state, so the pause and play buttons can
		// share it.
		is_pause = !is_pause;

		if (is_pause) {

			// Halves the global volume while paused; the resume branch restores it to 1.
			AudioListener.volume = 0.5f;
			

			g_manager.Pause ();
			Show_Pause_Menu (true);
			if (OnPause != null) {
				OnPause ();
			}
		} else {
	
			AudioListener.volume = 1;
			g_manager.Resume ();
			Show_Pause_Menu (false);
			if (OnResume != null) {
				OnResume ();
			}
		}
	}

	private void Show_Pause_Menu (bool b)
	{	
		// The score, the pause button and the glow are hidden while the menu is shown and restored
		// when it is hidden. last_menu is set to 1 in both cases.
		score_txt.enabled = !b;
		pause.gameObject.SetActive (!b);
		Pause_Menu.gameObject.SetActive (b);
		Enable_Pause_btn (!b);
		last_menu = 1;
		glow.Enable (!b);

	

		if (b) {
			best_p.text = Game_Center_MANAGER.Get_High_Score (Game_Manager._mode).ToString ();
			Update_Music_Counter (media_android.track_name);
		}
	}

	private void Show_Music ()
	{
		Music.gameObject.SetActive (true);
		Game_Over.gameObject.SetActive (false);
		Pause_Menu.gameObject.SetActive (false);
		
	}

	private void Hide_Music (bool show_menu = true)
	{
		
		Music.gameObject.SetActive (false);
		if (!show_menu) {
			return;
		}
		if (last_menu == 1) {
			
			Pause_Menu.gameObject.SetActive (true);
		} else if (last_menu == 2) {
			Game_Over.gameObject.SetActive (true);
		}
	}

	/// <summary>
	/// With true, shows the game-over panel and its results; with false, hides it and starts a new
	/// game.
	/// </summary>
	public void Show_Game_Over_Menu (bool b)
	{
		score_txt.enabled = !b;
		pause.gameObject.SetActive (!b);
		Game_Over.gameObject.SetActive (b);
		last_menu = 2;
		glow.Enable (!b);

		if (!b) {
			g_manager.Start_GAME ();
		}
		
		if (b) {
			current.text = g_manager.Get_Current_Score ().ToString ();
			best_g.text = Game_Center_MANAGER.Get_High_Score (Game_Manager._mode).ToString ();
			Update_Music_Counter (media_android.track_name);
			cont_slots.Set_State ();
			int s = g_manager.Get_Real_Score ();
			// Shoot and catcher modes, and any scenario, pass -1 instead of the real score to the
			// skin manager.
			if (Game_Manager._mode == Mode_Type.shoot || Game_Manager._mode == Mode_Type.catcher || _Settings.scenario_enabled) {
				s = -1;
			}
			skin_manager.Update_Score (s);
			// The counter is read back from PlayerPrefs each time, with 0 when the key is absent.
			// With a max of 3, game overs store 1 and then 2; the third shows an ad and stores 0.
			_admob.inter_count  = PlayerPrefs.GetInt ("inter_count");
			_admob.inter_count++;
			if (_admob.inter_count == _admob.max_inter_count) {
				_admob.Show_Inter ();
				_admob.inter_count = 0;
			}
			PlayerPrefs.SetInt ("inter_count", _admob.inter_count);
		}
	}

	/// <summary>
	/// Restores the HUD and hides the game-over panel, then continues the current game instead of
	/// starting a new one.
	/// </summary>
	public void _Continue ()
	{
		score_txt.enabled = true;
		pause.gameObject.SetActive (true);
		Game_Over.gameObject.SetActive (false);
		glow.Enable (true);
		
		g_manager.Continue ();
	}

	private void Update_Music_Counter (string track_name)
	{
		Debug.Log (track_name);
		// The count is shown out of a fixed 5 on the pause, game-over and music panels.
		music_slot_p.text = _Settings.Get_Music_Count ().ToString () + "/5";
		music_slot_info.text = _Settings.Get_Music_Count ().ToString () + "/5";
		music_slot_g.text = music_slot_p.text;



		
		// The "_Original" name leaves the track labels unchanged.
		if (track_name != "_Original") {
			music_track_name.text = track_name;
			music_track_name_g.text = track_name;
		}
		
		// Swaps the counter for the video button once no uses remain; nothing in this class swaps
		// them back.
		if (!_Settings.Have_Music_Count ()) {
			video_rect.gameObject.SetActive (true);
			counter_rect.gameObject.SetActive (false);
		}
	}

	public void Show_Rate_Popup(){
		Rate.SetActive (true);
	}

	private IEnumerator Disable_Rate(){
		yield return new WaitForSeconds (0.5f);
		Rate.SetActive (false);
	}
	//fade
	#region fade
	private void Fade (Color c, float t)
	{
		fade.enabled = true;
		// The image is enabled only for the length of the tween and is switched off when the tween
		// completes.
		fade.DOColor (c, t).SetEase (Ease.OutExpo).OnComplete (delegate {
			fade.enabled = false;
		}); 
	}
	
	private void Double_Fade (Color c1, float t1, Color c2, float t2)
	{
		fade.enabled = true;
		// The second tween starts in the first tween's completion callback, so the two colours run
		// one after the other.
		fade.DOColor (c1, t1).SetEase (Ease.OutExpo).OnComplete (delegate {
			fade.DOColor (c2, t2).SetEase (Ease.OutExpo).OnComplete (delegate {
				fade.enabled = false;
				
			});
		}
		); 
		
	}
	/// <summary>
	/// Uses waits instead of callbacks. With first_delay 0.5, t1 1, mid_delay 0.2 and t2 1, the
	/// image stays enabled for 2.7 s in all.
	/// </summary>
	private IEnumerator Double_Fade_Delay (float first_delay, float mid_delay, Color c1, float t1, Color c2, float t2)
	{
		fade.enabled = true;
		yield return new WaitForSeconds (first_delay);

	
		
		fade.DOColor (c1, t1).SetEase (Ease.OutExpo);
		yield return new WaitForSeconds (mid_delay + t1);
		
		fade.DOColor (c2, t2).SetEase (Ease.OutExpo);
		yield return new WaitForSeconds (t2);
		fade.enabled = false;
		
		
		
	}
	#endregion

}
