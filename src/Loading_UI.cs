/*
 * Shows or hides the first child of the object named Canvas_Loading. Hide_UI does nothing until
 * Show_UI has found that object.
 */
using UnityEngine;

public class Loading_UI : MonoBehaviour {

	private GameObject ui_g;
	// Use this for initialization
	void Start () 
	{
		Hide_UI ();
	}
	
	public void Show_UI ()
	{
		ui_g = GameObject.Find ("Canvas_Loading");
		ui_g.transform.GetChild (0).gameObject.SetActive (true);
	}

	public void Hide_UI ()
	{
		if (ui_g != null) {
			ui_g.transform.GetChild (0).gameObject.SetActive (false);
		}
	}
}
