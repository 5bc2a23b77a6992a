using UnityEngine;

public class SFX : MonoBehaviour {

	public AudioClip cameraSFX;
	public AudioClip musicSFX;
	public AudioClip wizzySFX;
	public AudioClip slideSFX;
	public AudioSource[] audioSources;
	
	public static SFX instance;
	
	/// <summary>
	/// The first instance wins; later copies keep running but do not replace it.
	/// </summary>
	void Awake () {
		//Our Instance is this. Singelton.
		if (!instance)
		{
			instance = this;
		}
		
		//Save all the audio sources in this array for easy access. (if any)
		audioSources = GetComponents < AudioSource > ();
	}
}
