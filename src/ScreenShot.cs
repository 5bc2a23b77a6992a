using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ScreenShot : MonoBehaviour
{

    private bool takeShot = false;

    // The name of the album in the iOS Camera Roll or the Android DCIM folder
    private string albumName = "DrawingDemo";

    /// <summary>
    /// Named by local time to the second, so two shots in the same second share a name.
    /// </summary>
    public static string ScreenShotName()
    {
        return string.Format("{0}.png", (System.DateTime.Now.ToString("yyyy-MM-dd_HH-mm-ss")));
    }

    // Take a screenshot
    public void TakeShot()
    {
        // Blocks a second call while takeShot is set.
        if(takeShot) return;

        takeShot = true;

        // Start the coroutine that takes the screenshot
        StartCoroutine("TakingScreenShot");
    }

    /// <summary>
    /// Coroutine that hands the screenshot to the exporter
    /// </summary>
    private IEnumerator TakingScreenShot()
    {
        StartCoroutine(ScreenshotExporter.Save(ScreenShotName(), albumName, true));
        // Reset right after the exporter coroutine is started, before this coroutine first yields.
        takeShot = false;
        yield return 0;
    }
}
