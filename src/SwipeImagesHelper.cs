/*
 * Cycles the target's material texture through _tex on horizontal swipes of the first touch. A
 * leftward swipe advances index and a rightward one steps back, both wrapping around.
 */
using UnityEngine;

public class SwipeImagesHelper : MonoBehaviour {

	
	private int 	index;
	public Texture2D[] _tex;
	
	private Vector2 MovePos;

	public GameObject _obj;

	// Use this for initialization
	void Start () {
		MovePos = Vector2.zero;	
		index = 0;
	}
	// Update is called once per frame
	void Update () {	

		if (Input.touches.Length > 0)
		{
			Touch t1 = Input.touches [0];
			
			switch (t1.phase)
			{
			case TouchPhase.Began:
				MovePos.x = 0;
				Debug.Log("Start Touch Vedio");
				break;
			case TouchPhase.Moved:
				// Holds only the latest frame's delta, not a running sum, so the direction at
				// release comes from the last movement; a delta within ±0.3 pixels leaves index
				// unchanged.
				MovePos.x = (t1.deltaPosition.x);
				break;
			case TouchPhase.Ended:
				
				if(MovePos.x < -0.3f)
				{
					index++;
					if(index > _tex.Length-1)
					{
						index = 0;
					}
				}
				
				if(MovePos.x > 0.3f)
				{
					index --;
					if(index < 0)
					{
						index = _tex.Length-1;
					}
				}
				
				_obj.GetComponent<Renderer>().material.mainTexture = _tex[index];
				
				
				break;
			}

		}
	}

}
