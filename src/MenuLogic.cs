/*
 * Slides a side menu (Settings, Access code and a pause background) sideways and routes menu
 * buttons to Main. Awake finds the objects by name and stores their starting positions in static
 * fields, which Main.ResetMenue uses to snap them back. Menue starts a slide: Left moves right
 * each frame until Settings reaches Settings_Helper's x, then idles as Idle_Right; Right moves
 * back to the stored x, then idles as Idle_Left. The button handlers force tracking lost on the
 * ImageTarget before switching Main's panel.
 */
using UnityEngine;
using Vuforia;

public class MenuLogic : MonoBehaviour 
{
	public enum StateMenue
	{
		Left,
		Right,
		
		Idle_Right,
		Idle_Left,
	}
	
	public static StateMenue _StateMenue;
	
	private Main _Main;	
	private GameObject Settings;
	private GameObject Access_code;
	private GameObject PauseBG;
	private GameObject Settings_Helper;
	
	
	public static Vector3 MostLeft_Setings;
	public static Vector3 MostLeft_Access;
	public static Vector3 PauseLeft;
	
	private float Speed;
	void Awake() 
	{	
		_StateMenue = StateMenue.Idle_Left;	

		// Find matches exact scene names, including the double space in "Pause  BG"; if an object
		// is missing, Find returns null and the GetComponent calls below throw.
		_Main = GameObject.Find("Main").GetComponent<Main>();
		Settings = GameObject.Find("Settings");
		Access_code = GameObject.Find("Access code");
		PauseBG = GameObject.Find("Pause  BG");
		Settings_Helper = GameObject.Find("Settings_Helper");

		
		
		MostLeft_Setings = Settings.GetComponent <RectTransform>().position;
		MostLeft_Access = Access_code.GetComponent <RectTransform>().position;		
		PauseLeft = PauseBG.GetComponent <RectTransform>().position;
		
		// Speed is 6 units per frame, and Translate does not scale it by frame time, so a 300-unit
		// slide takes 50 frames at any frame rate.
		Speed = 600 * 0.01f;
	}
	
	void Update () 
	{	
		if (_StateMenue == StateMenue.Idle_Left)
		{	
			PauseBG.GetComponent <RectTransform>().position = PauseLeft;
		}
		
		
		if (_StateMenue == StateMenue.Left)
		{
			// The check runs before the move, so the last step can pass the helper's x by up to
			// Speed.
			if (Settings.GetComponent <RectTransform>().position.x < Settings_Helper.GetComponent <RectTransform>().position.x)
			{
				Settings.transform.Translate(new Vector3(Speed, 0, 0));
				Access_code.transform.Translate(new Vector3(Speed, 0, 0));
				PauseBG.transform.Translate(new Vector3(Speed, 0, 0));
			}
			else
			{
				_StateMenue = StateMenue.Idle_Right;
			}
		}
		
		if (_StateMenue == StateMenue.Right)
		{		
			if (Settings.GetComponent <RectTransform>().position.x > MostLeft_Setings.x)
			{
				Settings.transform.Translate(new Vector3(-Speed, 0, 0));
				Access_code.transform.Translate(new Vector3(-Speed, 0, 0));
				PauseBG.transform.Translate(new Vector3(-Speed, 0, 0));
			}
			else
			{
				_StateMenue = StateMenue.Idle_Left;
			}	
		}	
	}
	
	public void BrandCode()
	{		
		// The state is set first so that ToLose shows the lost panel instead of falling back to
		// the menu.
		Main._State = Main.State.Lose_Marker;
		GameObject.Find("ImageTarget").GetComponent<DefaultTrackableEventHandler> ().OnTrackingLost ();
		_Main.ToLose ();
	}
	
	public void Home()
	{
		DefaultTrackableEventHandler.CanShow = false;
		GameObject.Find("ImageTarget").GetComponent<DefaultTrackableEventHandler> ().OnTrackingLost ();
		_Main.ToMenue ();
	}
	
	public void AccesCode()
	{
		GameObject.Find("ImageTarget").GetComponent<DefaultTrackableEventHandler> ().OnTrackingLost ();
		_Main.ToAccesCode ();
	}

	public void ToAccesCode_OK()
	{
		GameObject.Find("Main").GetComponent<Main>().ToAccesCode_OK();

		GameObject.Find("Server").GetComponent<Server>().GetThem(
			GameObject.Find ("AccesCode_TEXT").GetComponent <UnityEngine.UI.Text>().text);
	}

	/// <summary>
	/// Only the idle states change here, so presses during a slide are ignored.
	/// </summary>
	public void Menue()
	{
		if (_StateMenue == StateMenue.Idle_Left)
		{
			_StateMenue = StateMenue.Left;
		}

		if (_StateMenue == StateMenue.Idle_Right)
		{
			_StateMenue = StateMenue.Right;
		}
	}
}
