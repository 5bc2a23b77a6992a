/*
 * A MonoBehaviour with no members, so engine messages sent to it find nothing to call.
 */
using UnityEngine;

public class CloudObjectProperties : MonoBehaviour {
	
}
