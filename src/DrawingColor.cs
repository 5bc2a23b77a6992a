using UnityEngine;

/// <summary>
/// One swatch of the colour plate; its button calls SelectColor. The white swatch's material is the
/// pen's material at the start of each drawing.
/// </summary>
public class DrawingColor : MonoBehaviour {
	
	public static Material whiteMaterial;
	
	public Color color;
	
	void Awake()
	{
		if (color == Color.white)
			whiteMaterial = GetComponent<Renderer>().material;
	}
	
	public void SelectColor()
	{
		GameObject.Find("Top Camera").GetComponent<OnScreenDrawing>().lineColor = color;
		
		OnScreenDrawing.previousMaterial = OnScreenDrawing.drawingMaterial;
		OnScreenDrawing.drawingMaterial = GetComponent<Renderer>().material;
		
		GameObject.Find("SelectedColorCircle (Drawing Level)").GetComponent<SpriteRenderer>().color = color;
	}
}
