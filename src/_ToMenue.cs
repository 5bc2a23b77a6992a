/*
 * Slides a shared menu position between MostLeft (-290) and MostRight (0) by Speed (40) per frame,
 * only while the GUI is in the Lose, Favorites, Settings or UploadVideo state. Setting _StateMenue
 * to Left raises pos until it reaches MostRight and then becomes Idle_Right. Setting it to Right
 * lowers pos back to MostLeft and then becomes Idle_Left. The position and the limits are static,
 * so other code reads and drives the same values.
 */
using UnityEngine;
using UnityEngine.UI;

public class _ToMenue : MonoBehaviour
{
	
	public enum StateMenue {
	
		Left,
	
		Right,
		
		Idle_Right,
	
		Idle_Left
	
	}
	
	public static StateMenue _StateMenue;
	
	public float sx , sy;
	
	public static float pos , MostLeft , MostRight , Speed;
	
	private Texture2D but;
	
	private Texture2D MenuButton;
	
	private Texture2D Pause_Screen;
	
	public GUIStyle s = new GUIStyle();
	
	public void OnGUI(){

	}
	
	public void Update (){
		
		if (_GUI._State != _GUI._GUI_State.Lose && _GUI._State != _GUI._GUI_State.Favorites && _GUI._State != _GUI._GUI_State.Settings && _GUI._State != _GUI._GUI_State.UploadVideo)
			
			return;
		
		if(_StateMenue == StateMenue.Left){

			if(pos < MostRight){
				
				pos += Speed;
				
				// An overshoot snaps to MostRight; from -290 it reaches 0 in 8 frames.
				if(pos > MostRight){
					
					pos = MostRight;
					
				}
				
			}else{

				pos = MostRight;
				
				_StateMenue = StateMenue.Idle_Right;
				
			}

		}
		
		if(_StateMenue == StateMenue.Right){

			// An overshoot snaps to MostLeft, as the Left state snaps to MostRight.
			if(pos > MostLeft){
				
				pos -= Speed;
				
				if(pos < MostLeft){
					
					pos = MostLeft;
					
				}
				
			}else{
				
				_StateMenue = StateMenue.Idle_Left;
				
			}
			
		}
		
	}
	
	/// <summary>
	/// Closes the menu at once, with no slide.
	/// </summary>
	public void Reset(){
		
		pos = MostLeft;

		_StateMenue = StateMenue.Idle_Left;
		
	}
	
	public void Start(){
		
		if(MenuButton == null){
			
			MenuButton = Resources.Load("MenuButton") as Texture2D;
			
			Pause_Screen = Resources.Load("Pause_Screen") as Texture2D;
			
		}
		
		_StateMenue = StateMenue.Idle_Left;
		
		Speed = 40;
		
		MostRight = 0f;
		
		MostLeft = -290f;
		
		pos = MostLeft;
		
	}
	
}
