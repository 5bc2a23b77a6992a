using UnityEngine;

/// <summary>
/// The marker prefab and the parent that _ToContent fills with favourite markers.
/// </summary>
public class FavoritesHelper : MonoBehaviour
{
	public GameObject MarkerPrefab;

	public GameObject MarkerParent;

	public static bool FavoriteSection;
}
