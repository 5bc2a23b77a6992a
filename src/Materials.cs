/*
 * Switches a model and its children on and off. Start deactivates the listed top and down objects,
 * then calls ShowTop and ShowDown. Those activate this object and every descendant and enable
 * their renderers, so any listed object that is a descendant ends up active again. HideAll does
 * the reverse and also deactivates the listed arrays.
 */
using UnityEngine;

public class Materials : MonoBehaviour 
{
	public bool AutomaticFillTop = false;
	
	public GameObject[] top;
	public GameObject[] down;
	
	public void Start()
	{		
		foreach (GameObject g in down)
		{
			if (g)
			{
				g.SetActive(false);
			}
		}
		
		foreach (GameObject g in top)
		{
			if (g)
			{
				g.SetActive(false);
			}
		}
		
		
		ShowTop();
		ShowDown();
	}
	
	
	public void ShowTop()
	{
		gameObject.SetActive(true);
		
		if (GetComponent<Renderer>())
		{
			GetComponent<Renderer>().enabled = true;
		}
		
		int childs = transform.childCount;
		for (var i = 0; i < childs; i++)
		{
			transform.GetChild(i).gameObject.SetActive(true);
		}
		
		// Passing true includes inactive descendants, so nested objects under an inactive child
		// are reached too; the result also contains this object's own Transform.
		foreach (Transform t in this.GetComponentsInChildren<Transform>(true))
		{
			if (t)
			{
				t.gameObject.SetActive(true);
			}
		}
		
		foreach (MeshRenderer m in this.GetComponentsInChildren<MeshRenderer>(true))
		{
			m.enabled = true;
		}
	}
	
	public void ShowDown()
	{
		gameObject.SetActive(true);
		
		if (GetComponent<Renderer>())
		{
			GetComponent<Renderer>().enabled = true;
		}
		
		int childs = transform.childCount;
		for (var i = 0; i < childs; i++)
		{
			transform.GetChild(i).gameObject.SetActive(true);
		}
		
		foreach (Transform t in this.GetComponentsInChildren<Transform>(true))
		{
			t.gameObject.SetActive(true);
		}
		
		foreach (MeshRenderer m in this.GetComponentsInChildren<MeshRenderer>(true))
		{
			m.enabled = true;
		}
	}
	
	
	public void HideAll()
	{
		// Deactivating this object does not stop the method; the loops below still run and clear
		// each child's own active flag.
		gameObject.SetActive(false);
		
		if (GetComponent<Renderer>())
		{
			GetComponent<Renderer>().enabled = false;
		}
		
		foreach (GameObject g in down)
		{
			if (g)
			{
				g.SetActive(false);
			}
		}
		
		foreach (GameObject g in top)
		{
			if (g)
			{
				g.SetActive(false);
			}
		}
		
		
		int childs = transform.childCount;
		for (var i = 0; i < childs; i++)
		{
			transform.GetChild(i).gameObject.SetActive(false);
		}
		
		foreach (Transform t in this.GetComponentsInChildren<Transform>(true))
		{
			t.gameObject.SetActive(false);
		}
		
		foreach (MeshRenderer m in this.GetComponentsInChildren<MeshRenderer>(true))
		{
			m.enabled = false;
		}
	}
	
	void Update () 
	{
	}
	
	public void Update_Color()
	{
	}
}
