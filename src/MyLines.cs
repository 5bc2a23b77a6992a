/*
 * Stores four public float settings, three with preset defaults, and has no logic of its own.
 */
using UnityEngine;

public class MyLines : MonoBehaviour {
    
    public float currentLineZ;
    public float maxLineZ = -33.0f;
    public float farClipPlane = 40.0f;
    public float cameraZPostition = -39.0f;
    
}
