/*
 * While the GUI is in the Lose state, Update sets DefaultTrackableEventHandler.CanShow to true on
 * every frame. Start loads the home texture once.
 */
using UnityEngine;
using UnityEngine.UI;
using DefaultTrackableEventHandler = Vuforia.DefaultTrackableEventHandler;

public class _ToLose : MonoBehaviour {
	
	public float sx , sy;
	
	private Texture2D home;
	
	public GUIStyle s = new GUIStyle();
	
	public void OnGUI(){
		
		
		
	}
	
	public void Update (){
		
		if (_GUI._State != _GUI._GUI_State.Lose)
			
			return;
		
		
		DefaultTrackableEventHandler.CanShow = true;
		
	}
	
	public void Start(){
		
		if(home == null){
			
			home = Resources.Load("home") as Texture2D;
			
		}
		
	}
	
}
