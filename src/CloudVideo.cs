using UnityEngine;

public class CloudVideo : MonoBehaviour {

	MediaPlayerCtrl _player;
	
	// Use this for initialization
	void Start () {
		_player = GetComponent<MediaPlayerCtrl>();	
	}
	
	// Update is called once per frame
	void Update () {	

		// Pauses on every frame that the mesh renderer is disabled.
		if (!gameObject.GetComponent<MeshRenderer> ().enabled) 
		{
			_player.Pause();
		}

		if (Input.touches.Length > 0) 
		{
			Touch t1 = Input.touches [0];
			switch (t1.phase) 
			{
			case TouchPhase.Began:

				RaycastHit hit;
				//ray shooting out of the camera from where the touch occured
				Ray ray = Camera.main.ScreenPointToRay(t1.position);

				if (Physics.Raycast(ray, out hit)) 
				{
					if(hit.collider.name == "VideoManager")
					{
						// A tap only toggles between PLAYING and PAUSED. Taps in any other state
						// are ignored.
						if(_player.m_CurrentState == MediaPlayerCtrl.MEDIAPLAYER_STATE.PLAYING)
						{
							_player.Pause();
						}else if(_player.m_CurrentState == MediaPlayerCtrl.MEDIAPLAYER_STATE.PAUSED)
						{
							_player.Play();
						}	
					}
				}


				break;
			}
		} 
		else 
		{

		}
	}
}
