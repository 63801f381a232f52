/*
 * Picks a scale for a UI Text from its character count. Enabling the object starts a short
 * coroutine, which checks the count against the first three ranges in the serialized list and
 * applies the scale of the first range that matches.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Font_Size_Changer : MonoBehaviour
{

	/// <summary>
	/// Describes one range of character counts, from min to max inclusive, and the scale used when
	/// a text length falls in that range.
	/// </summary>
	[System.Serializable]
	private class Font_Trans
	{
		[SerializeField]
		public float min;
		[SerializeField]
		public float max;
		[SerializeField]
		public float scale;
	}

	[SerializeField]
	private Font_Trans[] font_trans;
	private Text text;
	
	private	IEnumerator Process ()
	{
		// Waits 0.05 s, so the scale follows the text as it stands after that delay rather than at
		// the moment of enabling.
		yield return new WaitForSeconds (0.05f);
		
		_Process ();

	}
	
	void OnEnable ()
	{
		StartCoroutine (Process ());
		
	}
	
	void _Process ()
	{
		if (text == null) {
			text = GetComponent<Text> ();
		}
		RectTransform rect = text.GetComponent<RectTransform> ();
		int c = text.text.Length;
		// Clamp returns the count unchanged only when it lies inside the range, so equality means
		// a match; with min 0, max 10 and c 7, Clamp gives 7 and the scale applies. If no range
		// matches, the scale stays as it was.
		if (c == Mathf.Clamp (c, font_trans [0].min, font_trans [0].max)) {
	
			rect.localScale = new Vector3 (font_trans [0].scale, font_trans [0].scale, 1);
			return;
		}
		
		if (c == Mathf.Clamp (c, font_trans [1].min, font_trans [1].max)) {
			
			rect.localScale = new Vector3 (font_trans [1].scale, font_trans [1].scale, 1);
			return;
		}
	
		if (c == Mathf.Clamp (c, font_trans [2].min, font_trans [2].max)) {
			rect.localScale = new Vector3 (font_trans [2].scale, font_trans [2].scale, 1);
			return;
		}
		
	}
}
