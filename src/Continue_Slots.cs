/*
 * Keeps the continues left in PlayerPrefs, 3 when unset. Set_State shows the count and disables
 * Continue at zero, and Process spends one before asking the menu to continue, doing nothing at
 * zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class Continue_Slots : MonoBehaviour
{
	[SerializeField]
	private Text slots_txt;
	[SerializeField]
	private Button Continue;
	[SerializeField]
	private In_Game_Menu menu;

	public void Set_State ()
	{
		int n = Slots_Left ();
		slots_txt.text = n.ToString ();
		Continue.interactable = n > 0;
	}

	public void Process ()
	{
		int n = Slots_Left ();
		if (n > 0) {
			PlayerPrefs.SetInt ("continue_slots", n - 1);
			menu._Continue ();
		}
	}

	private int Slots_Left ()
	{
		return PlayerPrefs.GetInt ("continue_slots", 3);
	}
}
