/*
 * Plays jump and shutter sounds, raises a static Shutdown flag for one second, and decides whether
 * a scanned code's content is loaded from the device or downloaded. CheckIfTheCodeIsAlreadyThere
 * looks for the code among the PlayerPrefs keys "Code0" to "CodeN", where N is "Count". On a match
 * it clears loaded models, resets progress and starts _ToContent.StartDownloadLocallyAutomatic.
 * Otherwise it shows the loading animation and starts Server.GetThemWait. Both loads are started
 * through this component, so the StopAllCoroutines calls in Update and Stop end them as well.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using Vuforia;

public class _Helper : MonoBehaviour
{
	
	public AudioSource _audio, _audio_Effect_Click, _audio_BG_Found_Effect;
	
	/// <summary>
	/// Set to true by ShutdownCloudTracking for one second. Start and
	/// _ToContent.StartDownloadLocally (when OnFound) set it back to false.
	/// </summary>
	public static bool Shutdown;
	
	void Start() {
		
		           Shutdown = false;
	}
	
	void OnApplicationPause(bool pauseStatus) {
		
		// Runs on both pause and resume, so focus returns to continuous autofocus each time the
		// app comes back.
		CameraDevice.Instance.SetFocusMode(CameraDevice.FocusMode.FOCUS_MODE_CONTINUOUSAUTO);

	}
	
	void Update(){
		
		if (ImageCapture.StartScreenShoot) {
			
			// Runs on every frame while the flag is set. It ends pending jump sounds, the Shutdown
			// timer and any load started by CheckIfTheCodeIsAlreadyThere.
			StopAllCoroutines();
			
		}
		
		
	}
	
	public void PlayJumpOnce(string name){
		
		StartCoroutine(PlayJumpOnceHelper(name));
		
	}
	
	/// <summary>
	/// Waits 0.3 s and then picks a clip by name. "10" and "8" both map to Fourth Jump. Any other
	/// name keeps the clip already on the source, so that clip plays again.
	/// </summary>
	IEnumerator PlayJumpOnceHelper(string name){
		
		Debug.Log(name);
		
		yield return new WaitForSeconds(0.3f);
		
		if (name == "7")
			
		{
			_audio_BG_Found_Effect.clip = Resources.Load("Sounds/Music/First Jump") as AudioClip;			
		}
		if (name == "11")
			
		{
			_audio_BG_Found_Effect.clip = Resources.Load("Sounds/Music/Second Jump") as AudioClip;			
		}
		
		if (name == "9")
			
		{
			_audio_BG_Found_Effect.clip = Resources.Load("Sounds/Music/Third Jump") as AudioClip;			
		}
		if (name == "10")
			
		{
			_audio_BG_Found_Effect.clip = Resources.Load("Sounds/Music/Fourth Jump") as AudioClip;			
		}
		
		if (name == "12")
			
		{
			_audio_BG_Found_Effect.clip = Resources.Load("Sounds/Music/Fifth Jump") as AudioClip;			
		}
		
		if (name == "8")
			
		{
			_audio_BG_Found_Effect.clip = Resources.Load("Sounds/Music/Fourth Jump") as AudioClip;			
		}
		
		_audio_BG_Found_Effect.PlayOneShot(_audio_BG_Found_Effect.clip);
		
	}
	
	public void playScreenShoot(){
		
		_audio_BG_Found_Effect.clip = Resources.Load("Sounds/camera-shutter-click-01") as AudioClip;
		
		_audio_BG_Found_Effect.PlayOneShot(_audio_BG_Found_Effect.clip);
		
	}
	
	
	public void Stop(){
		
		// Unity object checks skip sources that are unassigned or destroyed.
		if(_audio_BG_Found_Effect)
			
			_audio_BG_Found_Effect.Stop();
		
		if(_audio_Effect_Click)
			
			_audio_Effect_Click.Stop();
		
		if(_audio)
			
			_audio.Stop();
		
		StopAllCoroutines();
		
	}
	
	
	/// <summary>
	/// If this coroutine is stopped during the wait, Shutdown stays true.
	/// </summary>
	public IEnumerator ShutdownCloudTracking(){

		Shutdown = true;

		yield return new WaitForSeconds(1f);
		
		Shutdown = false;
		
	}
	
		
	public IEnumerator CheckIfTheCodeIsAlreadyThere(string code){
		
		bool HadBeenFoundOnThePhone = false;
		
		int Count = PlayerPrefs.GetInt("Count");
		
		// The bound is inclusive, so Count = 2 checks Code0, Code1 and Code2. _ToContent.Start
		// writes "Default" to Code0.
		for (int i = 0 ; i <= Count ; i++){
			
			if(code == PlayerPrefs.GetString("Code" + i)){
				
				Debug.Log("Local Download start "+code);
				
				PlayerPrefs.SetString("Current", code);
				
				HadBeenFoundOnThePhone = true;
				
				foreach (GameObject g in GameObject.FindGameObjectsWithTag("ModelLoaded")){
					
					Destroy(g);
					
				}
				
				// Frees the Server's current content before the local load starts.
				GameObject.Find("Server").GetComponent<Server>().UnLoad();
				
				// Holds the same value as code, because the codes were just compared as equal.
				PlayerPrefs.SetString("Current",PlayerPrefs.GetString("Code"+i));
				
				Server.All_precentage = 0;
				
				Server.precentage = 0;
				
				Debug.Log("before StartDownloadLocally ");
				
				
				// Tells the GUI which kind of load is running: "Switching" for a local load,
				// "Downloading" for a server load.
				_GUI.DownloadType = "Switching";
				
				StartCoroutine(GameObject.Find("_GUI").GetComponent<_ToContent>().StartDownloadLocallyAutomatic());
				
				Debug.Log("after StartDownloadLocally");
				
				
				
				HadBeenFoundOnThePhone = true;
				
				break;				
				
			}
			
		}
		
        if(HadBeenFoundOnThePhone == false){
			
		Debug.Log("server Download start "+code);
			
		foreach (GameObject g in GameObject.FindGameObjectsWithTag("ModelLoaded")){
				
				Destroy(g);
								}
				
		GameObject.Find("Server").GetComponent<Server>().UnLoad();
				
		Server._Sound_Click_Helper.Clear();
				
		Server.All_precentage = 0;
				Server.precentage = 0;

		GameObject.Find("_GUI").GetComponent<_GUI>().ShowAnimation_Helper();
		
		_GUI.DownloadType = "Downloading";
				

		StartCoroutine(GameObject.Find("Server").GetComponent<Server>().GetThemWait(code));
		
		
		}
		
		// The started loads run on their own, so this log appears before they finish.
		yield return new WaitForSeconds(0f);
		
		Debug.Log("Finish everyhing");
		
	}
	
	
	
	
}
