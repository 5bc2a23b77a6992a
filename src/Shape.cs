/*
 * Pairs each object's shapeId with a static selectedShapeId that every instance shares.
 */
using UnityEngine;

public class Shape : MonoBehaviour {

	public int shapeId;

	public static int selectedShapeId;
}
