/*
 * While the Settings screen shows its animation, Update adds 2 to Server.precentage on each frame
 * until it reaches 100. It then hides the animation and resets the color to white in both Server
 * and PlayerPrefs. Starting from 0, this takes 50 frames.
 */
using UnityEngine;
using UnityEngine.UI;

public class _ToSettings : MonoBehaviour {
	
	public float sx , sy;
	
	public static float time;
	
	private Texture2D but;
	
	private Texture2D bg3;
	
	private Texture2D back;
	
	public GUIStyle s = new GUIStyle();
	
	public void OnGUI(){

	}
	
	public void Update (){
		
		if (_GUI._State == _GUI._GUI_State.Settings && _GUI.ShowAnimatoin){
		
			if(Server.precentage < 100){
				
				Server.precentage += 2;
				
			}
			
			if(Server.precentage >= 100){
				
				time = 0f;
				
				GameObject.Find("_GUI").GetComponent<_GUI>().HideAnimation_Helper();

				Server._c = Color.white;
				
				PlayerPrefs.SetString("Color","1,1,1");
				
			}
				
		}
		
	}
	
	public void Start(){
		
		if(bg3 == null){
			
			bg3 = Resources.Load("bg3") as Texture2D;
			
			back = Resources.Load("back") as Texture2D;
			
		}
		
		time = 0f;
		
	}
	
}
