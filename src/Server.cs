using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using DefaultTrackableEventHandler = Vuforia.DefaultTrackableEventHandler;

/// <summary>
/// Downloads a code's content and loads content files, from the server or from the phone. With save
/// true a loaded file is also written to persistentDataPath/code/file.
/// </summary>
public class Server : MonoBehaviour
{
	public static List<Texture2D> Images = new List<Texture2D>();
	
	public static Color _c;
	
	public static int precentage, All_precentage;
	
	public static List<AudioClip> _Sound_Click_Helper = new List<AudioClip>();
	
	private List<AssetBundle> Bundles = new List<AssetBundle>();
	
	public void GetThem(string code)
	{
		_Helper helper = GameObject.Find("_Helper").GetComponent<_Helper>();
		
		helper.StartCoroutine(helper.CheckIfTheCodeIsAlreadyThere(code));
	}
	
	/// <summary>
	/// The server answers the names of the code's files, one a line; an unknown code is an error.
	/// </summary>
	public IEnumerator GetThemWait(string code)
	{
		WWWForm form = new WWWForm();
		
		form.AddField("acsess_Code", code);
		
		WWW w = new WWW("https://getcontent.media-host.example", form);
		
		while(!w.isDone)
		{
			yield return null;
		}
		
		if(w.error != null)
		{
			Debug.Log("error " + w.error + " / " + code);
			
			_GUI.DownloadType = string.Empty;
			
			GameObject.Find("_GUI").GetComponent<_GUI>().HideAnimation_Helper();
			
			yield break;
		}
		
		PlayerPrefs.SetString("Current", code);
		
		Directory.CreateDirectory(Application.persistentDataPath + "/" + code);
		
		string[] files = w.text.Split(new char[] { '\r', '\n' }, System.StringSplitOptions.RemoveEmptyEntries);
		
		All_precentage = files.Length;
		
		foreach (string file in files)
		{
			string url = "https://storage.example/content-bucket/" + code + "/" + file;
			
			if(file == "Logo.png")
				yield return StartCoroutine(LoadLogoImage(url, true, code));
			else if(file == "Pause.jpg")
				yield return StartCoroutine(LoadPauseImage(url, true, code));
			else
				yield return StartCoroutine(StartLoadingPrefabFromServer(url, file, true));
			
			precentage++;
		}
		
		int Count = PlayerPrefs.GetInt("Count") + 1;
		
		PlayerPrefs.SetInt("Count", Count);
		
		PlayerPrefs.SetString("Code" + Count, code);
		
		// Shown as the end of _ToContent.StartDownloadLocally shows stored content.
		DefaultTrackableEventHandler.DirectionSwipe = "Right";
		
		GameObject.Find("CloudRecoTarget").GetComponent<DefaultTrackableEventHandler>().Check();
		
		DefaultTrackableEventHandler.DirectionSwipe = string.Empty;
		
		GameObject.Find("_GUI").GetComponent<_GUI>().HideAnimation_Helper();
		
		GameObject.Find("CloudRecoTarget").GetComponent<DefaultTrackableEventHandler>().OnTrackingLost();
		
		GameObject.Find("CloudRecoTarget").GetComponent<DefaultTrackableEventHandler>().OnTrackingFound();
	}
	
	public IEnumerator LoadLogoImage(string url, bool save, string code)
	{
		return Load(url, save, code + "/Logo.png", w => _GUI.PoweredBy = w.texture);
	}
	
	public IEnumerator LoadPauseImage(string url, bool save, string code)
	{
		return Load(url, save, code + "/Pause.jpg", w => _GUI.Pause_Screen = w.texture);
	}
	
	/// <summary>
	/// By the extension of name: a .unity3d bundle's prefab goes under CloudRecoTarget tagged
	/// ModelLoaded, an .mp3 joins the click sounds, a .jpg or .png joins Images; a .txt is only saved.
	/// </summary>
	public IEnumerator StartLoadingPrefabFromServer(string url, string name, bool save)
	{
		return Load(url, save, PlayerPrefs.GetString("Current") + "/" + name, w =>
		{
			string ext = name.Split('.')[name.Split('.').Length - 1];
			
			if(ext == "unity3d")
			{
				AssetBundle bundle = w.assetBundle;
				
				Bundles.Add(bundle);
				
				GameObject model = Instantiate(bundle.mainAsset, Vector3.zero, Quaternion.identity) as GameObject;
				
				model.transform.SetParent(GameObject.Find("CloudRecoTarget").transform, false);
				
				model.tag = "ModelLoaded";
			}
			
			if(ext == "mp3")
				_Sound_Click_Helper.Add(w.audioClip);
			
			if(ext == "jpg" || ext == "png")
				Images.Add(w.texture);
		});
	}
	
	/// <summary>
	/// Hands the finished request to use and, with save, writes its bytes to persistentDataPath/file.
	/// </summary>
	IEnumerator Load(string url, bool save, string file, System.Action<WWW> use)
	{
		WWW w = new WWW(url);
		
		while(!w.isDone)
		{
			yield return null;
		}
		
		if(w.error != null)
		{
			Debug.Log("error " + w.error + " / " + url);
			
			yield break;
		}
		
		if(save)
			File.WriteAllBytes(Application.persistentDataPath + "/" + file, w.bytes);
		
		use(w);
	}
	
	public void UnLoad()
	{
		foreach (AssetBundle b in Bundles)
			b.Unload(false);
		
		Bundles.Clear();
		
		Images.Clear();
	}
	
	/// <summary>
	/// Each material below obj gets its shader found again by name.
	/// </summary>
	public void CopyShader(GameObject obj)
	{
		foreach (Renderer r in obj.GetComponentsInChildren<Renderer>(true))
			r.material.shader = Shader.Find(r.material.shader.name);
	}
}
