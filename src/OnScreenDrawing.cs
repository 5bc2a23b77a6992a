/*
 * Each frame the first touch builds one stroke: Began adds a child "Line" with a LineRenderer in
 * drawingMaterial and lineColor plus LineRenderAttribites, Began and Moved append the touch
 * position, and Ended lets the stroke go. DrawingColor.SelectColor sets lineColor and the
 * materials; ClearBoard destroys every stroke below this object.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// While enabled, a touch draws a stroke: a child line with LineRenderAttribites in lineColor.
/// </summary>
public class OnScreenDrawing : MonoBehaviour {
	
	public Color lineColor = Color.white;
	
	public static Material drawingMaterial;
	
	public static Material previousMaterial;
	
	private LineRenderAttribites line;
	
	private List<Vector3> points;
	
	void Update () {
		
		if (Input.touches.Length == 0)
			return;
		
		Touch t1 = Input.touches [0];
		
		if (t1.phase == TouchPhase.Began)
		{
			GameObject stroke = new GameObject("Line");
			stroke.transform.SetParent(transform, false);
			
			LineRenderer lineRenderer = stroke.AddComponent<LineRenderer>();
			lineRenderer.material = drawingMaterial;
			lineRenderer.startColor = lineColor;
			lineRenderer.endColor = lineColor;
			
			line = stroke.AddComponent<LineRenderAttribites>();
			line.color = lineColor;
			points = new List<Vector3>();
		}
		
		// A touch already under way after ClearBoard or an Ended draws nothing until the next
		// Began.
		if (!line)
			return;
		
		if (t1.phase == TouchPhase.Began || t1.phase == TouchPhase.Moved)
		{
			points.Add(t1.position);
			
			LineRenderer lineRenderer = line.GetComponent<LineRenderer>();
			// The count grows by one per point, so the third point sets 3 and fills index 2.
			lineRenderer.positionCount = points.Count;
			lineRenderer.SetPosition(points.Count - 1, t1.position);
		}
		
		// Set on every touch, because the stroke's own Start makes a new empty list.
		line.Points = points;
		line.NumberOfPoints = points.Count;
		
		if (t1.phase == TouchPhase.Ended)
			line = null;
	}
	
	public void ClearBoard()
	{
		foreach (LineRenderAttribites stroke in GetComponentsInChildren<LineRenderAttribites>(true))
			Destroy(stroke.gameObject);
		
		line = null;
	}
}
