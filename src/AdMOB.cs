/*
 * Keeps one interstitial loaded: Start loads the first, and Show_Inter shows it when ready and
 * then always loads a fresh one.
 */
using UnityEngine;
using GoogleMobileAds.Api;

public class AdMOB : MonoBehaviour
{
	public int inter_count;
	[SerializeField]
	public int max_inter_count;
	private InterstitialAd inter;

	void Start ()
	{
		Load_Inter ();
	}

	public void Show_Inter ()
	{
		if (inter.IsLoaded ()) {
			inter.Show ();
		}
		Load_Inter ();
	}

	private void Load_Inter ()
	{
		inter = new InterstitialAd ("YOUR_INTERSTITIAL_ID");
		inter.LoadAd (new AdRequest ());
	}
}
