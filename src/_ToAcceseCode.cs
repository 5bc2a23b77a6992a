using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The textures and GUIStyle are kept, but OnGUI and Update draw nothing.
/// </summary>
public class _ToAcceseCode : MonoBehaviour {
	
	public float sx , sy;
	
	public static string Code;
	
	private Texture2D bg3;
	
	private Texture2D but;
	
	private Texture2D back;
	
	public GUIStyle s = new GUIStyle();
	
	public void OnGUI(){
		
		
		
	}
	
	public void Update (){
		
		if (_GUI._State != _GUI._GUI_State.AcceseCode)
			
			return;
		
		
	}
	
	public static bool enable;
	
	public void Start(){
		
		if(bg3 == null){
			
			bg3 = Resources.Load("bg3") as Texture2D;
			
			back = Resources.Load("back") as Texture2D;
			
		}
		
		enable = true;
		
		// Clears the typed code on every scene start.
		Code = string.Empty;
		
		
	}
	
}
