using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Per-line data for one coloured stroke.
/// </summary>
public class LineRenderAttribites : MonoBehaviour {
	
	/// <summary>
	/// Color of the line rendering.
	/// </summary>
	public Color color;
	
	/// <summary>
	/// Number of points in a line, fetched from OnScreenDrawing Script.
	/// </summary>
	private int numberOfPoints;
	/// <summary>
	/// Points in a coloured line, fetched from OnScreenDrawing Script.
	/// </summary>
	private List<Vector3> points;
	
	/// <summary>
	/// Creates the list of points of the line.
	/// </summary>
	void Start()
	{
		// Points stays null until Start runs unless it is set first.
		points = new List<Vector3>();
	}
	
	/// <summary>
	/// Number of points in a coloured line.
	/// </summary>
	public int NumberOfPoints
	{get { return numberOfPoints; } set { numberOfPoints = value; }}
	
	/// <summary>
	/// Points in each coloured line list.
	/// </summary>
	public List<Vector3> Points
	{get { return points; } set { points = value; }}
}
