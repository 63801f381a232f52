/*
 * Initializes the ad service in Start when it is supported and not yet initialized, and shows a
 * rewarded video on request. Only a fully watched video opens the media picker on the
 * Canvas_ANDROID_MUSIC object; skips and failures are only logged.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class Video_Ads : MonoBehaviour {

	[SerializeField]
	private bool test_mode;
	[SerializeField]
	private string id_iOS = "YOUR_IOS_GAME_ID";
	[SerializeField]
	private string id_Android = "YOUR_ANDROID_GAME_ID";


	// Use this for initialization
	void Start () {

		if (Advertisement.isSupported && !Advertisement.isInitialized) {
			Advertisement.Initialize (id_Android, test_mode);
		}
	}

	public void Show(){
		// When no rewarded video is ready, Show does nothing, and no media picker opens.
		if (Advertisement.IsReady("rewardedVideo")) {
			var options = new ShowOptions {
				resultCallback = result => {
					switch (result) {
					case ShowResult.Finished:
						GameObject.Find ("Canvas_ANDROID_MUSIC").GetComponent<Media_Android> ().Open ();

						break;
					case ShowResult.Skipped:
						Debug.LogWarning ("Video was skipped.");
						break;
					case ShowResult.Failed:
						Debug.LogError("Video failed to show.");
						break;
					}
				}
			};

		Advertisement.Show ("rewardedVideo", options);
		}
	}
}
