// Stand-in for the media player plugin's MediaPlayerCtrl (not the plugin): it keeps its state and
// plays nothing.
using UnityEngine;

public class MediaPlayerCtrl : MonoBehaviour {
	public enum MEDIAPLAYER_STATE { READY, PLAYING, PAUSED }

	public MEDIAPLAYER_STATE m_CurrentState;

	public void Play() { m_CurrentState = MEDIAPLAYER_STATE.PLAYING; }
	public void Pause() { m_CurrentState = MEDIAPLAYER_STATE.PAUSED; }
}
