/*
 * Shows or hides a single promo button whose click, wired once in Start, opens a store page
 * through a market link.
 */
using UnityEngine;
using UnityEngine.UI;

public class Promo : MonoBehaviour
{
	[SerializeField]
	private Button btn_1;
	// Use this for initialization
	void Start ()
	{
		btn_1.onClick.AddListener (delegate {
			Application.OpenURL ("market://details?id=com.jalrotra.cubway");
		});
		
	}
	
	public void Hide_Promo ()
	{
		btn_1.gameObject.SetActive (false);
	}
	public void Show_Promo ()
	{
		btn_1.gameObject.SetActive (true);
	}

}
