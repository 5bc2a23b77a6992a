using UnityEngine;
using System.Collections;
using System;
using UnityEngine.UI;


public class Loading : MonoBehaviour 
{
	public Text Progress;

	public Texture2D loading;
	public Texture2D BridelioLogo;

	private int x;
	private float w;
	
	private AsyncOperation asyncaa;
	
	void Start()
	{
		// The splash layout is authored for portrait 768x1024 and scaled from there in OnGUI.
		Screen.orientation = ScreenOrientation.Portrait;
		
		x = 0;
		w = 0;

		StartCoroutine(StartLoad());
	}
	
	void Update() 
	{
		if (Input.GetKeyDown (KeyCode.Escape))
		{
			Application.Quit();
		}

		if (asyncaa != null)
		{
			x = Convert.ToInt32(asyncaa.progress * 100);
			// The bar width is in 768-wide design units, so progress 0.5 gives w = 384.
			w = (asyncaa.progress * 768);
		}

		// Until the scene load starts, this shows the 1 to 5 steps set by StartLoad.
		Progress.text = "" + x + "%";
	}
	
	void OnGUI()
	{
		float GraphWidthSc = 1;
		float GraphHeightSc = 1;
		GraphWidthSc = Screen.width / 768f;
		GraphHeightSc = Screen.height / 1024f;

		GUI.DrawTexture(new Rect(0, 610f * GraphHeightSc, w * GraphWidthSc, 50f * GraphHeightSc), loading);
	}
	
	/// <summary>
	/// About 3.3 s of fixed delays run before the real scene load begins.
	/// </summary>
	IEnumerator StartLoad( )
	{
		x = 1;
		yield return new WaitForSeconds(1.5f);

		x = 2;
		yield return new WaitForSeconds(0.1f);
		
		x = 3;
		yield return new WaitForSeconds(0.1f);
		
		x = 4;
		yield return new WaitForSeconds(0.1f);

		x = 5;
		yield return new WaitForSeconds(1.5f);

		asyncaa = Application.LoadLevelAsync("Scan");
		yield return asyncaa;
	}
}
