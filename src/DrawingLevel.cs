using UnityEngine;

/// <summary>
/// Shows and hides the colour plate of the drawing level.
/// </summary>
public class DrawingLevel : MonoBehaviour {
	
	public GameObject ColorPlate;
	
	public void ShowColorPlate()
	{
		ColorPlate.SetActive(true);
	}
	
	public void HideColorPlate()
	{
		ColorPlate.SetActive(false);
	}
}
