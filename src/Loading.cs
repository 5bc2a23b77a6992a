/*
 * Shows a loading screen for the "Scan" scene. A coroutine steps the shown percentage from 1 to 5
 * over about 3.3 seconds, then starts loading the scene in the background. After that, Update
 * reads the percentage and bar width from the load's progress, and OnGUI draws the bar.
 */
using UnityEngine;
using System.Collections;
using System;
using UnityEngine.UI;


public class Loading : MonoBehaviour 
{
	public Text Progress;

	public Texture2D loading;
	public Texture2D BridelioLogo;

	private int percent;
	private float barWidth;
	
	private AsyncOperation asyncLoad;
	
	void Start()
	{
		Screen.orientation = ScreenOrientation.Portrait;
		
		percent = 0;
		barWidth = 0;

		StartCoroutine(StartLoad());
	}
	
	void Update() 
	{
		if (Input.GetKeyDown (KeyCode.Escape))
		{
			Application.Quit();
		}

		if (asyncLoad != null)
		{
			// Once the load exists, this replaces the coroutine's placeholder values; progress 0.9
			// gives 90.
			percent = Convert.ToInt32(asyncLoad.progress * 100);
			// The bar width is in 768-wide design units, so progress 0.5 gives barWidth = 384.
			barWidth = (asyncLoad.progress * 768);
		}

		Progress.text = "" + percent + "%";
	}
	
	void OnGUI()
	{
		// These factors map a 768x1024 design layout onto the real screen, so on a 1536-wide
		// screen a bar width of 384 draws 768 pixels.
		float GraphWidthSc = Screen.width / 768f;
		float GraphHeightSc = Screen.height / 1024f;

		GUI.DrawTexture(new Rect(0, 610f * GraphHeightSc, barWidth * GraphWidthSc, 50f * GraphHeightSc), loading);
	}
	
	IEnumerator StartLoad( )
	{
		percent = 1;
		yield return new WaitForSeconds(1.5f);

		percent = 2;
		yield return new WaitForSeconds(0.1f);
		
		percent = 3;
		yield return new WaitForSeconds(0.1f);
		
		percent = 4;
		yield return new WaitForSeconds(0.1f);

		percent = 5;
		yield return new WaitForSeconds(1.5f);

		asyncLoad = Application.LoadLevelAsync("Scan");
		yield return asyncLoad;
	}
}
