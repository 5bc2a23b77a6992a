using UnityEngine;
using System.IO;
using System;
using UnityEngine.UI;
using Prime31;

public class VidePickerHelper : MonoBehaviour {
	
	private byte[] _bytes;

	// Use this for initialization
	void Start () {
	
	}

	// Update is called once per frame
	void Update () 
	{
	}

	public void OpenPicker()
	{
		Terminal.logEntries.Clear();
		// Passes this object's name, which the caller uses as the name of the video to replace.
		GameObject.Find("VideoPickerEvent").GetComponent<VideoPickUpPlugin_Caller>().OpenVideoPicker (gameObject.name);
	}
	
	String SaveImageBytes(byte[] bytes)
	{
		// The timestamp only goes down to the second, so two saves within one second write the
		// same file name.
		String fileName = String.Format("{0}.jpg", DateTime.Now.ToString("yyyyMMddHHmmss"));
		String Galleypath = string.Empty;
		
		// Uses Android Java classes, so this must run only on Android.
		AndroidJavaClass jc = new AndroidJavaClass("android.os.Environment");
		string state = jc.CallStatic<string>("getExternalStorageState");
		string removed = jc.GetStatic<string>("MEDIA_REMOVED");
		
		// Without external storage, the image goes to a fixed DCIM path instead.
		if (state.Equals(removed)) {
			
			Galleypath = "mnt/emmc/DCIM/";
		}else
		{
			
			AndroidJavaObject file = jc.CallStatic<AndroidJavaObject>("getExternalStorageDirectory");
			string pathToExternalStorage = file.Call<string>("getCanonicalPath");
			Galleypath = pathToExternalStorage + "/DCIM/Camera/";
		}

		fileName = Path.Combine(Galleypath,fileName);

		File.WriteAllBytes(fileName,bytes);

		Debug.Log("WriteAllBytes to " + fileName);

		return fileName;
	}

	public String Save()
	{
		return SaveImageBytes(_bytes);	
	}
	
	public void Share()
	{

		if(Application.platform == RuntimePlatform.Android)
		{
			// Save writes _bytes, so the marker texture must be encoded first.
			_bytes = GameObject.Find("Image_Marker").GetComponent<Image>().sprite.texture.EncodeToJPG();

			string fileName = Save();
			
			//Save Image To Android Gallary
			EtceteraAndroid.saveImageToGallery(fileName, "Sensar");
			
			//Share Image With Android Share Intent
			EtceteraAndroid.shareImageWithNativeShareIntent(fileName,"Sensar Share Image...");
		}

		// The handler unsubscribes itself in OnImageSaved, so repeated shares don't add handlers.
		if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
			
			//Subscribe to camera roll save result to show some message to IOS user
			IOSCamera.Instance.OnImageSaved += OnImageSaved;
			//Save texture to camera roll
			IOSCamera.instance.SaveTextureToCameraRoll(GameObject.Find("Image_Marker").GetComponent<Image>().sprite.texture);
			
			
		}
	}

	void OnImageSaved(ISN_Result result)
	{
		//Unsubscribe
		IOSCamera.Instance.OnImageSaved -= OnImageSaved;
		
		//Let's show message with saving result
		if(result.IsSucceeded){
			IOSMessage.Create("Success", "Image Successfully saved to Camera Roll");
		} else {
			IOSMessage.Create("ERROR", "Image Save Failed");
		}

		//Share Image on IOS
		Debug.Log("Try to share");
		// Sharing runs after the save attempt, whether it succeeded or failed.
		IOSSocialManager.instance.ShareMedia ("Sensar Share Image...", GameObject.Find("Image_Marker").GetComponent<Image>().sprite.texture);
		Debug.Log("After try to share");
	}
}
