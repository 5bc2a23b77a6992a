// Stand-in for the iOS native plugin (not the plugin): saving to the camera roll succeeds, messages
// and sharing print.
using System;
using UnityEngine;

public class ISN_Result {
	public bool IsSucceeded;
}

public class IOSCamera {
	public static IOSCamera Instance = new IOSCamera();
	public static IOSCamera instance { get { return Instance; } }
	public event Action<ISN_Result> OnImageSaved;

	public void SaveTextureToCameraRoll(Texture2D texture) {
		Debug.Log("Camera roll saves " + texture.width + "x" + texture.height);
		if (OnImageSaved != null) OnImageSaved(new ISN_Result { IsSucceeded = true });
	}
}

public static class IOSMessage {
	public static void Create(string title, string message) { Debug.Log(title + ": " + message); }
}

public class IOSSocialManager {
	public static IOSSocialManager instance = new IOSSocialManager();
	public void ShareMedia(string text, Texture2D texture) { Debug.Log("Share sheet: " + text); }
}
