using UnityEngine;

namespace Vuforia
{
	/// <summary>
	/// On "ImageTarget" and "CloudRecoTarget": shows or hides the target's content and tells Main when
	/// the marker is found or lost.
	/// </summary>
	public class DefaultTrackableEventHandler : MonoBehaviour
	{
		/// <summary>
		/// Cleared by MenuLogic.Home; _ToLose sets it again in the Lose state.
		/// </summary>
		public static bool CanShow = true;

		public static string DirectionSwipe;

		public bool IsFound;

		public GameObject ScanLine;

		/// <summary>
		/// Ignored while _Helper.Shutdown is raised or CanShow is false.
		/// </summary>
		public void OnTrackingFound()
		{
			if (_Helper.Shutdown || !CanShow)
				return;

			IsFound = true;
			ShowContent (true);
			ShowScanLine (false);

			GameObject.Find ("Main").GetComponent<Main>().ToShow ();
			GameObject.Find ("_Helper").GetComponent<_Helper>().PlayJumpOnce (PlayerPrefs.GetString ("Current"));
		}

		public void OnTrackingLost()
		{
			IsFound = false;
			ShowContent (false);
			ShowScanLine (true);

			GameObject.Find ("Main").GetComponent<Main>().ToLose ();
		}

		void ShowContent(bool show)
		{
			foreach (Renderer r in GetComponentsInChildren<Renderer>(true))
				r.enabled = show;

			foreach (Collider c in GetComponentsInChildren<Collider>(true))
				c.enabled = show;
		}

		/// <summary>
		/// With DirectionSwipe "Right", the first loaded model shows and the others are hidden.
		/// </summary>
		public void Check()
		{
			if (DirectionSwipe != "Right")
				return;

			GameObject[] models = GameObject.FindGameObjectsWithTag ("ModelLoaded");

			for (int i = 0; i < models.Length; i++)
				models[i].SetActive (i == 0);
		}

		public void ShowScanLine(bool show)
		{
			ScanLine.SetActive (show);
		}
	}
}
