using UnityEngine;

public class Skin_Manager : MonoBehaviour
{
	// Keeps the best counted score; -1 is never counted.
	public void Update_Score (int s)
	{
		if (s > PlayerPrefs.GetInt ("skin_score")) {
			PlayerPrefs.SetInt ("skin_score", s);
		}
	}
}
