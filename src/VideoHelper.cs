using UnityEngine;

/// <summary>
/// The link that VideoHelperClick opens when this collider is tapped.
/// </summary>
public class VideoHelper : MonoBehaviour {

	public string link;
}
