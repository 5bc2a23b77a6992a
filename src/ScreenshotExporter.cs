using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class ScreenshotExporter : MonoBehaviour
{
	public static event Action ScreenshotFinishedSaving;
	public static event Action ImageFinishedSaving;
	
    public static IEnumerator Save(string screenshotFilename, string albumName, bool callback)
    {
        yield return 0;
    }
	
	/// <summary>
	/// On Android, calls scanMedia once per frame until it returns true; if it never does, the
	/// coroutine never ends. Other platforms go straight to the callback.
	/// </summary>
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
			
		
		// Raised only when callback is true and there is at least one subscriber.
		if(callback && ImageFinishedSaving != null){
			ImageFinishedSaving();
		}
	}
}
