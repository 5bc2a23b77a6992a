using UnityEngine;
using System.Collections;

/// <summary>
/// Freezes the screen into _Texture for drawing on. StartScreenShoot makes GUI_Draw show its buttons.
/// </summary>
public class ImageCapture : MonoBehaviour
{
	public static bool StartScreenShoot;
	
	public static Texture2D _Texture;
	
	public void ScreenShoot(bool shoot)
	{
		StartScreenShoot = true;
		
		if(shoot)
		{
			GetComponent<_Helper>().playScreenShoot();
			
			// Runs here, not on _Helper, which stops its own coroutines while StartScreenShoot is set.
			StartCoroutine(Capture());
		}
	}
	
	IEnumerator Capture()
	{
		// The screen is read once the frame has been drawn.
		yield return new WaitForEndOfFrame();
		
		_Texture = new Texture2D(Screen.width, Screen.height);
		
		_Texture.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
		
		_Texture.Apply();
		
		GameObject.Find("GUI_Draw").GetComponent<GUI_Draw>().StartDrawing();
	}
}
