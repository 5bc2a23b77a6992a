/*
 * Switches the UI between the menu, marker-found, marker-lost and access-code panels, and keeps a
 * static state that MenuLogic also sets. Each switch first calls ResetMenue, which moves the
 * sliding menu back to the positions MenuLogic stored in Awake. It then activates one panel and
 * hides the others. While a marker is found, Update cycles the textures in Server.Images across
 * every object tagged "Plane", advancing every half second.
 */
using UnityEngine;
using Vuforia;
using UnityEngine.UI;
using System;

public class Main : MonoBehaviour 
{
	public GameObject Animation_Circle;
	
	public enum State
	{
		Menue,
		Found_Marker,
		Lose_Marker,
	}
	
	/// <summary>
	/// This is static so MenuLogic.BrandCode can set Lose_Marker before it calls ToLose.
	/// </summary>
	public static Main.State _State;
   
	public GameObject ToLose_Obj;
	public GameObject ToShow_Obj;
	public GameObject ToMenue_Obj;
	public GameObject ToAccses_Obj;
	public GameObject Settings;
	public GameObject Access_code;
	public GameObject PauseBG;

	private int index;
	private float t;

	void Start () 
	{
		_State = State.Menue;
		
		ToMenue_Obj.SetActive (true);
		ToAccses_Obj.SetActive (false);
		ToLose_Obj.SetActive (false);
	}

	public void ToLose()
	{
		// In the menu state this falls back to the menu; otherwise it shows the lost panel and
		// leaves _State unchanged.
		if (_State == State.Menue)
			ToMenue ();
		else
		{
			ResetMenue();
			ToShow_Obj.SetActive (false);
			ToMenue_Obj.SetActive (false);
			ToLose_Obj.SetActive (true);
			ToAccses_Obj.SetActive (false);
		}
	}

	public void ToShow()
	{
		_State = State.Found_Marker;
		ResetMenue ();
		ToShow_Obj.SetActive (true);
		ToMenue_Obj.SetActive (false);
		ToLose_Obj.SetActive (false);
		ToAccses_Obj.SetActive (false);
	}	
	
	public void ToMenue()
	{
		ResetMenue ();
		ToShow_Obj.SetActive (false);
		ToMenue_Obj.SetActive (true);
		ToLose_Obj.SetActive (false);
		ToAccses_Obj.SetActive (false);
		
		_State = State.Menue;
	}
	
	public void ToAccesCode()
	{
		ResetMenue();
		ToShow_Obj.SetActive (false);
		Animation_Circle.SetActive (false);
		ToMenue_Obj.SetActive (false);
		ToLose_Obj.SetActive (false);
		ToAccses_Obj.SetActive (true);
	
		// This clears the code entry each time the panel opens; Find looks the object up by its
		// exact scene name.
		GameObject.Find ("AccesCode_TEXT").GetComponent <Text>().text = "";
	}

	public void ToAccesCode_OK()
	{
		Animation_Circle.SetActive (true);
	}

	/// <summary>
	/// This uses the positions MenuLogic.Awake stored; until then the static vectors hold their
	/// default of zero.
	/// </summary>
	public void ResetMenue()
	{
		MenuLogic._StateMenue = MenuLogic.StateMenue.Idle_Left;
		
		Settings.GetComponent <RectTransform>().position = MenuLogic.MostLeft_Setings;
		Access_code.GetComponent <RectTransform>().position = MenuLogic.MostLeft_Access;		
		PauseBG.GetComponent <RectTransform>().position = MenuLogic.PauseLeft;
	}
	void Update () 
	{
		if(_State == State.Found_Marker)
		{
			t += Time.deltaTime;
			
			if (t > 0.5f)
			{
				t = 0;
				
				// The index wraps to 0 when it reaches the image count, so with 3 images it runs
				// 0, 1, 2, 0.
				index += 1;
				
				if (index >= Server.Images.Count)
					index = 0;
			}

			// The count check keeps an empty list from being indexed; with no images, the wrap
			// above keeps index at 0.
			if (Server.Images.Count > 0)
			{
				foreach (GameObject g in GameObject.FindGameObjectsWithTag("Plane"))
				{
					g.GetComponent<Renderer>().material.mainTexture = Server.Images[index];
				}
			}
		}

		if (Input.GetKeyDown (KeyCode.Escape))
		{
			ToMenue();
		}
	}
}
