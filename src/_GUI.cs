using UnityEngine;
using System;

/// <summary>
/// Holds the GUI state that the _ToX components beside it read, and switches the loading animation.
/// </summary>
public class _GUI : MonoBehaviour
{
	public enum _GUI_State
	{
		Content,
		Lose,
		AcceseCode,
		Favorites,
		Settings,
		UploadVideo,
		PopUp,
	}

	public static _GUI_State _State;

	public static string DownloadType;

	public static Texture2D Pause_Screen;

	public static Texture2D PoweredBy;

	public static bool ShowAnimatoin;

	public GameObject LoadingAnimation;

	public void ShowAnimation_Helper()
	{
		ShowAnimatoin = true;
		LoadingAnimation.SetActive (true);
	}

	public void HideAnimation_Helper()
	{
		ShowAnimatoin = false;
		LoadingAnimation.SetActive (false);
	}

	public void PopUpClicked()
	{
		FavoritesHelper.FavoriteSection = false;
		_State = _GUI_State.Lose;
	}

	/// <summary>
	/// The scene's buttons pass the name of a state, for example "Settings".
	/// </summary>
	public void ToState(string state)
	{
		_State = (_GUI_State)Enum.Parse (typeof(_GUI_State), state);
	}
}
