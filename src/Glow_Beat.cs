/*
 * Shows or hides its own object, and with it all its children.
 */
using UnityEngine;

public class Glow_Beat : MonoBehaviour
{
	public void Enable (bool b)
	{
		gameObject.SetActive (b);
	}
}
