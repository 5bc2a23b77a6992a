using UnityEngine;
using UnityEngine.UI;

public class VideoHelperClick : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		// Input is ignored while the parent marker is not tracked. The parent must carry
		// DefaultTrackableEventHandler.
		if(!gameObject.transform.parent.GetComponent<Vuforia.DefaultTrackableEventHandler>().IsFound)
		{
			return;
		}

		// The mouse path runs only in the macOS editor, which has no touches.
		if (Application.platform == RuntimePlatform.OSXEditor) {
			if(Input.GetMouseButtonDown(0)) 
			{
				Debug.Log("Start Mouse Vedio");
				RaycastHit hit;
				//ray shooting out of the camera from where the touch occured
				Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
				
				if(Physics.Raycast(ray,out hit)) 
				{
					if(hit.collider.tag == "VedioLink")
					{
						Application.OpenURL (hit.collider.gameObject.GetComponent<VideoHelper>().link);
					}
				}
				
			}
		} 

		if (Input.touches.Length > 0) 
		{
			Touch t1 = Input.touches [0];
			switch (t1.phase) 
			{
				case TouchPhase.Began:

				Debug.Log("Start Touch Vedio");

				RaycastHit hit;
				//ray shooting out of the camera from where the touch occured
				Ray ray = Camera.main.ScreenPointToRay(t1.position);

				if (Physics.Raycast(ray, out hit)) 
				{
					// Only colliders tagged "VedioLink" open a link. The hit object must carry
					// VideoHelper.
					if(hit.collider.tag == "VedioLink")
					{
						Application.OpenURL (hit.collider.gameObject.GetComponent<VideoHelper>().link);
					}

				}


					break;
				}
		} else {

		}
	}

}
