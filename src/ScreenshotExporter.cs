/*
 * Captures the full screen, writes it as a PNG under the persistent data folder, and on Android
 * keeps asking a Java class to register the file until it reports success. Save runs SaveExisting
 * inline by stepping its enumerator, so one coroutine waits through both steps before raising
 * ScreenshotFinishedSaving.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.IO;

public class ScreenshotExporter : MonoBehaviour
{
	public static event Action ScreenshotFinishedSaving;
	public static event Action ImageFinishedSaving;
	
    public static IEnumerator Save(string screenshotFilename, string albumName, bool callback)
    {
        // ReadPixels needs a fully rendered frame, so the capture waits for the end of the frame
        // first.
        yield return new WaitForEndOfFrame();

        Texture2D texture = new Texture2D(Screen.width, Screen.height);
        texture.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
        texture.Apply();

        string path = Application.persistentDataPath + "/" + albumName;
        Directory.CreateDirectory(path);
        path += "/" + screenshotFilename;
        File.WriteAllBytes(path, texture.EncodeToPNG());
        Destroy(texture);

        IEnumerator saving = SaveExisting(path);
        while (saving.MoveNext())
            yield return saving.Current;

        if (callback && ScreenshotFinishedSaving != null)
            ScreenshotFinishedSaving();
    }
	
	public static IEnumerator SaveExisting(string filePath, bool callback = false)
    {
		bool photoSaved = false; 

        if (Application.platform == RuntimePlatform.Android)
        {
            // Call the external method
            var sp = new AndroidJavaClass("com.ryanwebb.androidscreenshot.MainActivity");
            while (!photoSaved)
            {
                // Wait a sec... Pause the coroutine before the rest of the method is executed
                photoSaved = sp.CallStatic<bool>("scanMedia", new object[] { filePath });
				
                // Resume execution at the next frame
                yield return new WaitForSeconds(0);
            }
        }
			
		
		// Raised only when the caller passes true; Save uses the default false, so this event does
		// not fire on that path.
		if(callback && ImageFinishedSaving != null){
			ImageFinishedSaving();
		}
	}
}
