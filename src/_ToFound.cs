/*
 * On start, loads the home and arrow textures once, resets the static t and index to zero, and
 * puts the Server's first image on every object tagged Plane.
 */
using UnityEngine;
using UnityEngine.UI;

public class _ToFound : MonoBehaviour {
	
	public float sx , sy;
	
	public static float t;
	
	public static int index;
	
	private Texture2D home;

	private Texture2D Left;

	private Texture2D Right;
	
	public GUIStyle s = new GUIStyle();
	
	public static int _3d_index_top;
	
	public static int _3d_index_down;
	
	public void OnGUI(){
		
	}
	
	public void Start(){
		
		
		
		if(home == null){
			
			_3d_index_top = 0;
			
			home = Resources.Load("home") as Texture2D;
			
			Left = Resources.Load("left") as Texture2D;
			
			Right = Resources.Load("right") as Texture2D;
			
		}
		
		
		t = 0f;
		
		index = 0;
		
		// The check keeps Images[0] from being read when the Server has no images. _3d_index_top
		// is reset only on the first load above.
		if(Server.Images.Count > 0){
			
			foreach (GameObject g in GameObject.FindGameObjectsWithTag("Plane")){
				
				g.GetComponent<Renderer>().material.mainTexture = Server.Images[index];
				
			}
								
		}
		
	}
	
}
