/*
 * Registers itself as Instance on Awake and plays its maxed-out clip once through its audio
 * source.
 */
using UnityEngine;

public class _SoundManager : MonoBehaviour
{
	public static _SoundManager Instance;

	public AudioSource audioSource;
	public AudioClip maxedOutClip;

	void Awake ()
	{
		Instance = this;
	}

	public void Play_MaxedOutClip ()
	{
		audioSource.PlayOneShot (maxedOutClip);
	}
}
