using System;
using System.IO;
using UnityEngine;
using UnityEngine.Android;

// Child 0 of this object is the picker panel.
public class Media_Android : MonoBehaviour
{
	public string track_name = "_Original";
	public event Action<string> OnComplete;

	public bool Check_Permision ()
	{
		if (Permission.HasUserAuthorizedPermission (Permission.ExternalStorageRead)) {
			return true;
		}
		Permission.RequestUserPermission (Permission.ExternalStorageRead);
		return false;
	}

	public void Open ()
	{
		transform.GetChild (0).gameObject.SetActive (true);
	}

	public void Hide ()
	{
		transform.GetChild (0).gameObject.SetActive (false);
	}

	// The device's file picker calls this back; the panel stays until close_media.
	public void Select (string path)
	{
		track_name = Path.GetFileNameWithoutExtension (path);
		_Settings.Use_Music_Count ();
		OnComplete?.Invoke (track_name);
	}
}
