/*
 * Declares private references to a texture, animator, animation, cloud properties, trackable
 * handler, material, audio and animation clips, and mesh parts. Its Start and Update bodies are
 * empty.
 */
using UnityEngine;
using UnityEngine.UI;
using DefaultTrackableEventHandler = Vuforia.DefaultTrackableEventHandler;

public class stripping : MonoBehaviour {
	
	private Texture2D tex;
	
	private Animator ani;
	
	private new Animation animation;
	
	private CloudObjectProperties _cloud_obj;

	private DefaultTrackableEventHandler def;
	
	private Material m;
	
	private AudioClip clip;
	
	private AnimationClip A_clip;
	
	private MeshFilter _MeshFilter;
	
	private MeshRenderer _MeshRenderer;
	
	private Mesh _Mesh;
	
	private SkinnedMeshRenderer _SkinedMeshRenderer;
	
	// Use this for initialization
	void Start () {
		
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
}
