/*
 * Plays a clip by index through the static instance that Awake sets; the last Awake wins, and a
 * call before any Awake fails on the null instance.
 */
using UnityEngine;

public class Audio_Manager : MonoBehaviour
{
	// 0: the click.
	[SerializeField]
	private AudioClip[] clips;
	private AudioSource source;
	private static Audio_Manager instance;

	void Awake ()
	{
		instance = this;
		source = GetComponent<AudioSource> ();
	}

	public static void _Play (int clip, float volume)
	{
		instance.source.PlayOneShot (instance.clips [clip], volume);
	}
}
