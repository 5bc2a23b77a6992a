using UnityEngine;

/// <summary>
/// On start it hands its own GameObject to Server.CopyShader; an object named "Server" must exist
/// in the scene.
/// </summary>
public class CopyShadersCloud : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		
		GameObject.Find("Server").GetComponent<Server>().CopyShader(gameObject);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
