/*
 * Drives uploading of a picked video or image. OpenVideoPicker(markerName) records the target name
 * and shows a preview, and the platform picker is opened. A path passed to GetUploadFileName or
 * GetUploadFileName_Images then starts an upload coroutine. Each upload reads the local file and
 * fetches an upload address from a server. It then posts the file there with a Type field taken
 * from the recorded name. During a video upload, DoneUpload is false, and LoadingFrames, the
 * camera blur and the _GUI animation are shown.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class VideoPickUpPlugin_Caller : MonoBehaviour {
	
	public GameObject UploadVideo_Canvas, MarkerPrefab,MarkerParent,LoadingFrames;
	/// <summary>
	/// DoneUpload is false only while UploadVideo or UploadVideo_TEST runs; Done_Download_Marker is
	/// set true by OpenCanvas and false by CloseCanvas.
	/// </summary>
	public static bool DoneUpload,Done_Download_Marker;
	
	public GameObject UploadContentShow_Canvas;
	
	public string Name_Video_To_Replace;
	// Use this for initialization
	
	public static string User_Name,User_Password;
	
	void Start () {
		// CloseCanvas runs first, so the scene starts with no marker children and with the upload
		// canvas and loading frames hidden.
		CloseCanvas();
		Name_Video_To_Replace = string.Empty;
		UploadContentShow_Canvas.SetActive(false);
		
		LoadingFrames.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	
	/// <summary>
	/// markerName must contain '_': the part before it is the upload file name and the part after
	/// it is the Type. Without '_', the uploads throw on Split index 1.
	/// </summary>
	public void OpenVideoPicker(string markerName)
	{
		Name_Video_To_Replace = markerName;
		Name_Video_To_Replace = Name_Video_To_Replace.Trim();
		UploadContentShow_Canvas.SetActive(true);
		// Copies the sprite found under the untrimmed markerName into Image_Marker, which
		// VidePickerHelper.Share later encodes and saves.
		GameObject.Find("Image_Marker").GetComponent<Image>().sprite = GameObject.Find(markerName).GetComponent<Image>().sprite;
		
		UploadVideo_Canvas.SetActive(false);
	}
	
	/// <summary>
	/// Only Android and iOS open a native picker; the OSX editor runs UploadVideo_TEST instead, and
	/// other platforms do nothing.
	/// </summary>
	public void OpenVideoPicker()
	{
		if(Application.platform == RuntimePlatform.Android)
		{
			VideoPickUpPlugin_Android.Instance().OpenVideoPicker ();
		}
		
		if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
			VideoPickUpPlugin_iOS.VideoPickerOpen();
		}

		if(Application.platform == RuntimePlatform.OSXEditor)
		{
			StartCoroutine(UploadVideo_TEST());
		}
	}
	
	public void OpenImagesPicker()
	{
		if(Application.platform == RuntimePlatform.Android)
		{
			VideoPickUpPlugin_Android.Instance().OpenImagesPicker ();
		}
		
		if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
		}
	}
	
	/// <summary>
	/// Name_Video_To_Replace must already be set by OpenVideoPicker(markerName), since the upload
	/// splits it for the file name and Type.
	/// </summary>
	public void GetUploadFileName(string path)
	{
		
		StartCoroutine(UploadVideo(path));
	}
	
	public void GetUploadFileName_Images(string path)
	{
		Debug.Log("gggggg " + path);
		StartCoroutine(UploadImages(path));
	}
	
	public void OpenCanvas()
	{
		UploadVideo_Canvas.SetActive(true);
		Done_Download_Marker = true;
		
		for(int i=0;i< MarkerParent.transform.childCount ;i++)
		{
			MarkerParent.transform.GetChild(i).gameObject.GetComponent<Image>().enabled = true;
		}
		
		
		LoadingFrames.SetActive(false);
	}
	
	public void CloseCanvas()
	{
		UploadVideo_Canvas.SetActive(false);
		
		Done_Download_Marker = false;
		
		// Destroy takes effect at the end of the frame, so childCount stays fixed during the loop
		// and each child is visited once.
		for(int i=0;i< MarkerParent.transform.childCount ;i++)
		{
			Destroy(MarkerParent.transform.GetChild(i).gameObject);
		}
		
		LoadingFrames.SetActive(false);
	}
	
	public IEnumerator UploadVideo_TEST()
	{
		GameObject.Find("Camera").GetComponent<UnityStandardAssets.ImageEffects.BlurOptimized>().enabled = true;
		
		GameObject.Find("_GUI").GetComponent<_GUI>().ShowAnimation_Helper();
		
		GameObject.Find("VideoPickerEvent").GetComponent<VideoPickUpPlugin_Caller>().UploadContentShow_Canvas.SetActive(false);
		DoneUpload = false;
		LoadingFrames.SetActive(true);
		
		// Holds the loading state for three seconds without any network request.
		yield return new WaitForSeconds(3);
		GameObject.Find("_GUI").GetComponent<_GUI>().HideAnimation_Helper();
		
		DoneUpload = true;
		LoadingFrames.SetActive(false);
		
		GameObject.Find("Camera").GetComponent<UnityStandardAssets.ImageEffects.BlurOptimized>().enabled = false;
	}
	
	
	public IEnumerator UploadVideo(string path)
	{
		GameObject.Find("Camera").GetComponent<UnityStandardAssets.ImageEffects.BlurOptimized>().enabled = true;
		
		DoneUpload = false;
		LoadingFrames.SetActive(true);
		
		
		GameObject.Find("VideoPickerEvent").GetComponent<VideoPickUpPlugin_Caller>().UploadContentShow_Canvas.SetActive(false);
		
		Debug.Log("path is " + path + " Name_Video_To_Replace " + Name_Video_To_Replace);
		
		GameObject.Find("_GUI").GetComponent<_GUI>().ShowAnimation_Helper();
		
		WWW File_W = new WWW("file://" + path);
		
		while(!File_W.isDone)
		{
			yield return null;
		}
		
		if(File_W.error != null) 
		{
			Debug.Log("error " + File_W.error + "  / " + File_W.text);
			// An unreadable file ends the upload as the end of this method does.
			GameObject.Find("_GUI").GetComponent<_GUI>().HideAnimation_Helper();
			LoadingFrames.SetActive(false);
			GameObject.Find("Camera").GetComponent<UnityStandardAssets.ImageEffects.BlurOptimized>().enabled = false;
			DoneUpload = true;
			File_W.Dispose();
			yield break;
		}
		// This request only fetches the upload address: its response text becomes the URL the form
		// is posted to.
		WWW w = new WWW("https://uploadvideo.media-host.example");
		
		while(!w.isDone)
		{
			yield return null;
		}
		
		if(w.error != null) 
		{
			Debug.Log("error " + w.error + "  / " + w.text);
		}
		else
		{
			WWWForm form = new WWWForm();
			
			// With Name_Video_To_Replace "intro_A", the bytes are sent under the name "intro" and
			// Type is "A".
			form.AddBinaryData("uploaded_files", File_W.bytes, Name_Video_To_Replace.Split ('_')[0].Trim(), "video/mp4");
			form.AddField ("Type", Name_Video_To_Replace.Split ('_')[1].Trim());
			WWW w_2 = new WWW(w.text, form);
			while(!w_2.isDone)
			{
				yield return null;
			}
			if(w_2.error != null) 
			{
				Debug.Log("error 2 " + w_2.error + "  / " + w_2.text);
			}
			else
			{
				// An exact "Done" reply ends the upload here. The cleanup below runs either way.
				if(w_2.text.Trim() == "Done")
				{
					GameObject.Find("_GUI").GetComponent<_GUI>().HideAnimation_Helper();
					DoneUpload = true;
					
					GameObject.Find("Camera").GetComponent<UnityStandardAssets.ImageEffects.BlurOptimized>().enabled = false;
				}
				
				w_2.Dispose();
			}
		}
		
		w.Dispose();
		
		File_W.Dispose();
		
		GameObject.Find("_GUI").GetComponent<_GUI>().HideAnimation_Helper();
		
		LoadingFrames.SetActive(false);
		
		GameObject.Find("Camera").GetComponent<UnityStandardAssets.ImageEffects.BlurOptimized>().enabled = false;
		
		DoneUpload = true;
	}
	
	public IEnumerator UploadImages(string path)
	{
		
		Debug.Log("path is " + path + " Name_Video_To_Replace " + Name_Video_To_Replace);
		
		GameObject.Find("_GUI").GetComponent<_GUI>().ShowAnimation_Helper();
		
		// The bytes come from the picked image at path.
		WWW File_W = new WWW("file://" + path);
		
		while(!File_W.isDone)
		{
			yield return null;
		}
		
		if(File_W.error != null) 
		{
			Debug.Log("error " + File_W.error + "  / " + File_W.text);
			GameObject.Find("_GUI").GetComponent<_GUI>().HideAnimation_Helper();
			File_W.Dispose();
			yield break;
		}
		WWW w = new WWW("https://uploadimages.media-host.example");
		
		while(!w.isDone)
		{
			yield return null;
		}
		
		if(w.error != null) 
		{
			Debug.Log("error " + w.error + "  / " + w.text);
		}
		else
		{
			WWWForm form = new WWWForm();
			form.AddBinaryData("uploaded_files", File_W.bytes, Name_Video_To_Replace.Split ('_')[0].Trim(), "image/jpg");
			form.AddField ("Type", Name_Video_To_Replace.Split ('_')[1].Trim());
			// The first request is kept so it can be disposed after w is reassigned to the post;
			// the single w.Dispose below then releases the post.
			WWW first = w;
			w = new WWW(w.text, form);
			first.Dispose();
			while(!w.isDone)
			{
				yield return null;
			}
			if(w.error != null) 
			{
				Debug.Log("error 2 " + w.error + "  / " + w.text);
			}
			else
			{
				if(w.text.Trim() == "Done")
				{
					GameObject.Find("_GUI").GetComponent<_GUI>().HideAnimation_Helper();
					// A "Done" reply also sends the Type change for this file name through
					// ChangeType("Image").
					StartCoroutine(ChangeType("Image"));
				}
				
				Debug.Log(w.text);
			}
		}
		
		w.Dispose();
		
		File_W.Dispose();
		
		// Unlike UploadVideo, this leaves LoadingFrames, the camera blur and DoneUpload unchanged.
		GameObject.Find("_GUI").GetComponent<_GUI>().HideAnimation_Helper();
	}
	
	public IEnumerator ChangeType(string TYPE)
	{
		WWWForm form = new WWWForm();
		
		// The static User_Name and User_Password, with the part of Name_Video_To_Replace before
		// '_', tell the server whose video gets the new Type.
		form.AddField("acsess_UserName", User_Name);
		form.AddField("acsess_UserPassword", User_Password);
		form.AddField ("acsess_Type", TYPE.Trim());
		form.AddField ("acsess_VideoName", Name_Video_To_Replace.Split ('_')[0].Trim());
		
		WWW w = new WWW("https://changeusertype.media-host.example", form);
		while(!w.isDone)
		{
			Debug.Log("changeusertype  " + w.progress*100);
			yield return null;
		}
		if(w.error != null) 
		{
			Debug.Log("error " + w.error + "  / " + w.text);
		}
		else
		{
			Debug.Log(w.text);
		}
		
		w.Dispose();
	}
}
