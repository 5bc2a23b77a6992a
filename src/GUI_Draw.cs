/*
 * Switches the app between an AR scanning mode and a drawing mode, and draws the drawing mode's
 * buttons with immediate-mode GUI. StartDrawing turns the AR camera off, shows the drawing
 * objects, clears the board and resets the line color to white. StopDrawing reverses this and
 * turns the scan line back on. The public static flags HideAll, Hide and ISColoring, together with
 * ImageCapture.StartScreenShoot, decide which buttons OnGUI draws.
 */
using UnityEngine;
using Vuforia;

public class GUI_Draw : MonoBehaviour {
	public static Texture2D X_Home;

	public GameObject App_Draw;
	public GameObject Ar_Camera;
	public GameObject Contents;
	public static bool Hide = false;

	//Texture
	public Texture2D Left;
	public Texture2D trash;
	public Texture2D home;
	public Texture2D PenIcon;
	public Texture2D back;
	public static bool ISColoring = false;
	
	public static bool HideAll = false;

	GUIStyle s = new GUIStyle ();
	
	/// <summary>
	/// Starts in AR mode with the camera on and the drawing objects off; Hide is reset here because
	/// static fields keep their values across scene loads.
	/// </summary>
	void Awake() {
		Hide = false;
		Ar_Camera.SetActive (true);
		App_Draw.SetActive (false);
		X_Home = home;
	}
	
	public void StartDrawing() {
		
		
		Ar_Camera.SetActive (false);
		App_Draw.SetActive (true);
		
		if(GameObject.Find("Top Camera")){
			GameObject.Find("Top Camera").GetComponent<OnScreenDrawing>().ClearBoard();
			GameObject.Find("Top Camera").GetComponent<DrawingLevel>().HideColorPlate();
			
			GameObject.Find("Top Camera").GetComponent<OnScreenDrawing>().enabled=false;
		}
		
		if(Contents){
			Contents.SetActive(true);
		}
		
		// The sprite rect spans Screen.width by Screen.height pixels, so the captured texture must
		// be at least the screen's size.
		if(ImageCapture._Texture && GameObject.Find("Shape")){
			GameObject.Find("Shape").GetComponent<SpriteRenderer>().sprite = 
				Sprite.Create(ImageCapture._Texture, new Rect(0,0,Screen.width,Screen.height), new Vector2(0.5f,0.5f));	
		}
		
		
		Hide = false;
		
		GameObject.Find ("CloudRecoTarget").GetComponent<DefaultTrackableEventHandler> ().ShowScanLine (false);
		
		ISColoring = false;
		if(GameObject.Find("Top Camera")){
			GameObject.Find("Top Camera").GetComponent<OnScreenDrawing>().enabled=false;
		}
		
		// Drawing starts in white: the component's line color, the current material and the
		// previous material are all set alike.
		if(GameObject.Find("Top Camera")){
			GameObject.Find("Top Camera").GetComponent<OnScreenDrawing>().lineColor = Color.white;
			OnScreenDrawing.drawingMaterial = DrawingColor.whiteMaterial;
			OnScreenDrawing.previousMaterial = DrawingColor.whiteMaterial;
		}
		
		if(GameObject.Find("SelectedColorCircle (Drawing Level)")){
			GameObject.Find("SelectedColorCircle (Drawing Level)").GetComponent<SpriteRenderer>().color = Color.white;
		}
		
	}
	
	public void StopDrawing() {
		
		if(GameObject.Find("Top Camera")){
			GameObject.Find("Top Camera").GetComponent<DrawingLevel>().HideColorPlate();
			GameObject.Find("Top Camera").GetComponent<OnScreenDrawing>().ClearBoard();
		}
		
		if(Contents){
			Contents.SetActive(false);
		}
		Ar_Camera.SetActive (true);
		App_Draw.SetActive (false);
		
		GameObject.Find ("CloudRecoTarget").GetComponent<DefaultTrackableEventHandler> ().ShowScanLine (true);
		
		ISColoring = false;
		
		// reset ui
		if(GameObject.Find("_GUI")){
			GameObject.Find("_GUI").GetComponent<_ToMenue>().Reset();
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	void OnGUI(){
		
		if(HideAll)return;
		
		// Buttons are placed on a 768x1024 reference screen and scaled per axis. On a 1536x2048
		// screen both ratios are 2, so the first button lands at (1340, 1800) with size 160x140.
		float xrat = Screen.width / 768.0f;
		float yrat = Screen.height / 1024.0f;
		if(!ImageCapture.StartScreenShoot)return;
		if(Hide)return;
		
		// Hides this GUI and Contents, asks ImageCapture for a screenshot, and forces every
		// ImageTarget into its tracking-lost state.
		if(GUI.Button(new Rect(670*xrat,900*yrat,80*xrat,70*yrat),Left,s))
		{
			Hide = true;
			
			if(GameObject.Find("Contents")){
				GameObject.Find("Contents").SetActive(false);
			}
			
			GameObject.Find("_Helper").GetComponent<ImageCapture>().ScreenShoot(true);
			
			foreach( GameObject g in GameObject.FindGameObjectsWithTag("ImageTarget")){
				g.GetComponent<DefaultTrackableEventHandler>().OnTrackingLost();
			}
		}
		
		// While coloring, the pen icon is tinted with the current line color at full opacity;
		// GUI.color is reset to white after that button so later buttons are not tinted.
		if(GameObject.Find("Top Camera") && ISColoring){
			GUI.color = GameObject.Find("Top Camera").GetComponent<OnScreenDrawing>().lineColor;
			
			GUI.color = new Color(GUI.color.r,GUI.color.g,GUI.color.b,1);
		}
		
		if(GUI.Button(new Rect(670*xrat,16*yrat,50*xrat,110*yrat),PenIcon,s))
		{
			if(ISColoring){
				ISColoring = false;
				if(GameObject.Find("Top Camera")){
					GameObject.Find("Top Camera").GetComponent<DrawingLevel>().HideColorPlate();
					
					GameObject.Find("Top Camera").GetComponent<OnScreenDrawing>().enabled=false;
				}
			}else{
				ISColoring = true;
				if(GameObject.Find("Top Camera")){
					GameObject.Find("Top Camera").GetComponent<DrawingLevel>().ShowColorPlate();
					
					GameObject.Find("Top Camera").GetComponent<OnScreenDrawing>().enabled=true;
				}
			}
		}
		
		GUI.color = Color.white;
		
		// The back and home buttons share the top-left spot, and ISColoring decides which one
		// appears.
		if(ISColoring && GUI.Button(new Rect(40*xrat,5*yrat,80*xrat,70*yrat),back,s))
		{
			GameObject.Find("Top Camera").GetComponent<OnScreenDrawing>().ClearBoard();
		}
		
		// Clears the Shape sprite and returns to AR through StopDrawing, then clears
		// StartScreenShoot so OnGUI draws no buttons until that flag is set again.
		if(!ISColoring && GUI.Button(new Rect(40*xrat,16*yrat,70*xrat,50*yrat),home,s))
		{
			if(GameObject.Find("Shape")){
				GameObject.Find("Shape").GetComponent<SpriteRenderer>().sprite = null;
			}
			GameObject.Find("GUI_Draw").GetComponent<GUI_Draw>().StopDrawing();
			
			Hide = false;
			
			ImageCapture.StartScreenShoot = false;
			
			foreach( GameObject g in GameObject.FindGameObjectsWithTag("ImageTarget")){
				g.GetComponent<DefaultTrackableEventHandler>().OnTrackingLost();
			}
		}
	}
}
