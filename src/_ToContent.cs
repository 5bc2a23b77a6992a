/*
 * Restores the saved color on start, loads a code's saved files from persistentDataPath into the
 * Server, and builds favorite markers from FOV.txt files. Start forces "Current" to "Default",
 * counts the stored codes and runs StartDownloadLocally(false). StartDownloadLocally either resets
 * to the default content, or loads Logo.png, Pause.jpg and the code's .unity3d, .mp3 and .txt
 * files while advancing Server.precentage, and then refreshes the CloudRecoTarget handler.
 * GetAllFov fills the static FovList from every folder's FOV.txt. LoadMarkers then downloads one
 * marker image per entry and keeps the created markers hidden until the last download has
 * finished.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using System.IO;
using System;
using DefaultTrackableEventHandler = Vuforia.DefaultTrackableEventHandler;

public class _ToContent : MonoBehaviour
{
	
	public float sx , sy;
	
	public static string CurrentCode;
	
	private Texture2D bg3;
	
	private Texture2D but;
	
	private Texture2D x;
	
	private Texture2D back;
	
	public static int CountAllCodes;
	
	public GUIStyle s = new GUIStyle();
	
	/// <summary>
	/// One line of an FOV.txt file. Name is the line text, FilePath is the file it came from, and
	/// Tex starts as null.
	/// </summary>
	public struct FovHelper {
		
		public string Name;
		
		public string FilePath;
		
		public Texture2D Tex;
		
		public FovHelper(string _name, string _filepath){
			
			Tex = null;
			
			Name = _name;
			
			FilePath = _filepath;
			
		}
		
	}
	
	
	/// <summary>
	/// Static, so it is shared by all instances. GetAllFov clears it before refilling it.
	/// </summary>
	public static List<FovHelper> FovList = new List<FovHelper>();
	
	
	public void OnGUI(){
		
		
		
	}
	
	public void Update (){
		
		if (_GUI._State != _GUI._GUI_State.Content)
			
			return;
		
		
	}
	
	/// <summary>
	/// Loads with OnFound set to true, so the tracking handler runs its lost and found calls after
	/// the load. _Helper starts it when a code is already stored.
	/// </summary>
	public IEnumerator StartDownloadLocallyAutomatic(){
		
		yield return StartCoroutine(StartDownloadLocally(true));
		
		yield return 0;
		
	}
	
	/// <summary>
	/// True only while Start runs. StartDownloadLocally runs up to its first yield inside Start, so
	/// on launch the default branch skips the half-second animation and finishes at once.
	/// </summary>
	bool StartFirstTime;
	
	public List<GameObject> Temp_Fav = new List<GameObject>();
	
	/// <summary>
	/// Counts the markers from 1. LoadMarkers sets it to 1 and adds one after each marker download,
	/// whether or not it succeeded.
	/// </summary>
	public static int Index_Downloading;
	
	public IEnumerator StartDownloadLocally(bool OnFound){
		
		Server.precentage = 0;
		
		Server.All_precentage = 0;

		
		Debug.Log("1 "+_GUI._State);
		
		// Resets to default content: unloads the Server, sets the color to white in both Server._c
		// and PlayerPrefs, loads the default pause screen and destroys loaded models.
		if(PlayerPrefs.GetString("Current") == "Default"){
			
			GameObject.Find("Server").GetComponent<Server>().UnLoad();


			Server._c = Color.white;
			
			PlayerPrefs.SetString("Color","1,1,1");
			
			_GUI.Pause_Screen = Resources.Load("Pause_Screen") as Texture2D;
			
			_GUI.PoweredBy = null;

			foreach (GameObject g in GameObject.FindGameObjectsWithTag("ModelLoaded")){
				
				Destroy(g);
				
			}
			
			if(StartFirstTime == false){
				
				GameObject.Find("_GUI").GetComponent<_GUI>().ShowAnimation_Helper();
				
				yield return new WaitForSeconds(0.5f);
				
				GameObject.Find("_GUI").GetComponent<_GUI>().HideAnimation_Helper();
				
			}
			
			// Sets the swipe direction to "Right", runs Check, then calls OnTrackingLost and
			// OnTrackingFound in that order, so the handler goes through both transitions with the
			// current content.
			if(OnFound){
				
				_Helper.Shutdown = false;
				
				DefaultTrackableEventHandler.DirectionSwipe = "Right";
				
				GameObject.Find("CloudRecoTarget").GetComponent<DefaultTrackableEventHandler>().Check();
				
				GameObject.Find("CloudRecoTarget").GetComponent<DefaultTrackableEventHandler>().OnTrackingLost();
				
				GameObject.Find("CloudRecoTarget").GetComponent<DefaultTrackableEventHandler>().OnTrackingFound();
				
			}

		}
				
		Debug.Log("2 "+_GUI._State);
		
		
		if(PlayerPrefs.GetString("Current") != "Default"){
			
			Debug.Log("StartDownloadLocally inside code is " + PlayerPrefs.GetString("Current"));
			
			GameObject.Find("_GUI").GetComponent<_GUI>().ShowAnimation_Helper();

			
			// Logo and pause images each add one progress step, whether or not the files exist.
			yield return StartCoroutine(GameObject.Find("Server").GetComponent<Server>().LoadLogoImage("file:" + Application.persistentDataPath + "/" + PlayerPrefs.GetString("Current") + "/Logo.png" , false , PlayerPrefs.GetString("Current")));
			
			Server.precentage++;
			
			yield return StartCoroutine(GameObject.Find("Server").GetComponent<Server>().LoadPauseImage("file:" + Application.persistentDataPath + "/" + PlayerPrefs.GetString("Current") + "/Pause.jpg" , false , PlayerPrefs.GetString("Current")));
			
			Server.precentage++;
			
			DirectoryInfo di = new DirectoryInfo(Application.persistentDataPath + "/" + PlayerPrefs.GetString("Current"));
			
			// Runs after the logo and pause images are loaded and before the asset files.
			GameObject.Find("Server").GetComponent<Server>().UnLoad();
			
			
			// The total is every file in the folder, but only .unity3d and .mp3 files add progress
			// below. For example, Logo.png, Pause.jpg, a.unity3d, b.mp3 and FOV.txt give a total
			// of 5, and this method raises precentage to 4.
			Server.All_precentage = di.GetFiles().Length ;
			
			Server._Sound_Click_Helper.Clear();
			
			Debug.Log("2* "+_GUI._State);
			
			for (int i = 0 ; i < (di.GetFiles().Length) ; i++){	
				
				string fileName = di.GetFiles()[i].Name;
				
				// The extension is the text after the last dot, compared case-sensitively, so
				// "b.MP3" is not loaded.
				if(fileName.Split('.')[fileName.Split('.').Length - 1] == "unity3d" || fileName.Split('.')[fileName.Split('.').Length - 1] == "mp3"){
					
					yield return StartCoroutine(GameObject.Find("Server").GetComponent<Server>().StartLoadingPrefabFromServer("file:" + Application.persistentDataPath + "/" + PlayerPrefs.GetString("Current") + "/" + di.GetFiles()[i].Name , di.GetFiles()[i].Name , false));
					
					Server.precentage++;
					
				}
				
				Debug.Log("2** "+_GUI._State);
				
				// .txt files are loaded through the same call but add no progress.
				if(fileName.Split('.')[fileName.Split('.').Length - 1] == "txt"){
					
					yield return StartCoroutine(GameObject.Find("Server").GetComponent<Server>().StartLoadingPrefabFromServer("file:" + Application.persistentDataPath + "/" + PlayerPrefs.GetString("Current") + "/" + di.GetFiles()[i].Name , di.GetFiles()[i].Name , false));
				}
				
			}
			
			Debug.Log("3 "+_GUI._State);
			
			
			// "Right" is set only for this Check call and is cleared right after it.
			DefaultTrackableEventHandler.DirectionSwipe = "Right";
			
			GameObject.Find("CloudRecoTarget").GetComponent<DefaultTrackableEventHandler>().Check();
			
			DefaultTrackableEventHandler.DirectionSwipe = string.Empty;
			
			GameObject.Find("_GUI").GetComponent<_GUI>().HideAnimation_Helper();
			
			Debug.Log("2 "+_GUI._State);
			
			if(OnFound){
				
				Debug.Log("OnFound "+OnFound);
				
				_Helper.Shutdown = false;
				
				DefaultTrackableEventHandler.DirectionSwipe = "Right";
				
				GameObject.Find("CloudRecoTarget").GetComponent<DefaultTrackableEventHandler>().Check();
				
				GameObject.Find("CloudRecoTarget").GetComponent<DefaultTrackableEventHandler>().OnTrackingLost();
				
				GameObject.Find("CloudRecoTarget").GetComponent<DefaultTrackableEventHandler>().OnTrackingFound();
				
			}
			
			Debug.Log("Finish StartDownloadLocally Content "+_GUI._State);
			
			// When loading was started from favorites, the GUI switches to the PopUp state and
			// calls PopUpClicked on the _GUI component on this object.
			if(_GUI._State == _GUI._GUI_State.Favorites || FavoritesHelper.FavoriteSection){
				
				_GUI._State = _GUI._GUI_State.PopUp;
				
				gameObject.GetComponent<_GUI>().PopUpClicked();
				
			}
			
		}
		
	}
	
	public void Start() {
		
		StartFirstTime = true;
		
		Debug.Log("_Start content");
		
		if(PlayerPrefs.HasKey("Current") == false){
			
			PlayerPrefs.SetString("Current", "Default");
			
		}
		
		// Slot 0 always holds "Default", so _Helper's lookup finds the default content locally.
		PlayerPrefs.SetString("Code0", "Default");

		if(PlayerPrefs.HasKey("Count") == false){
			
			PlayerPrefs.SetInt("Count", 0);
			
		}
		
		if(PlayerPrefs.GetInt("Count") == 0){
			
			PlayerPrefs.SetString("Current", "Default");
			
		}
		
		if(PlayerPrefs.HasKey("Color") == false){
			
			PlayerPrefs.SetString("Color","1,1,1");
			
			Server._c = Color.white;
			
		}else{
			
			// The color is saved as "r,g,b" with values from 0 to 1, so "1,1,1" gives white. A
			// part that fails to parse becomes 0. A string with fewer than three parts throws.
			string[] rgb = PlayerPrefs.GetString("Color").Split(',');
			
			float r;
			
			float.TryParse(rgb[0],out r);
			
			float g;
			
			float.TryParse(rgb[1],out g);
			
			float b;
			
			float.TryParse(rgb[2],out b);
			
			Server._c = new Color (
				r,
				g,
				b
				
			);
			
		}
		
		// Overrides the checks above, so every launch begins with the default content.
		PlayerPrefs.SetString("Current", "Default");
		
		_GUI.DownloadType = string.Empty;
			
		CountAllCodes = 0;
		
		int Count = PlayerPrefs.GetInt("Count");
		
		// Counts non-empty slots from 0 to Count inclusive. Slot 0 is set above, so the result is
		// at least 1. For example, Count = 2 with Code1 empty gives 2.
		for (int i = 0 ; i <= Count ; i++){
			
			if(PlayerPrefs.GetString("Code" + i) != string.Empty){
				
				CountAllCodes++;
				
			}

		}
				
		// Runs while StartFirstTime is still true. See the note on StartFirstTime.
		StartCoroutine(StartDownloadLocally(false));
		
		
		if(bg3 == null){
			
			bg3 = Resources.Load("bg3") as Texture2D;
			
			x = Resources.Load("x") as Texture2D;
			
			back = Resources.Load("back") as Texture2D;
			
		}
		
		StartFirstTime = false;
		
		if(Directory.Exists(Application.persistentDataPath + "/Default") == false){
			
			Debug.Log("create folder");
			
			Directory.CreateDirectory(Application.persistentDataPath + "/Default");
			
		}
		
	}
	
	public void GetAllFov(){
		
		GameObject.Find("_GUI").GetComponent<_GUI>().ShowAnimation_Helper();
		
		FovList.Clear();
		
		// Every subfolder of persistentDataPath is searched. Only a file named exactly "FOV.txt"
		// is read, and each of its lines becomes one entry.
		DirectoryInfo d = new DirectoryInfo(Application.persistentDataPath);
		
		for (int i = 0 ; i < d.GetDirectories().Length ; i++){
			
			DirectoryInfo folder = d.GetDirectories()[i];

			for(int y = 0 ; y < folder.GetFiles().Length ; y++){

				if(folder.GetFiles()[y].Name == "FOV.txt"){
					
					Debug.Log("Found file fov "+folder.Name+" "+folder.GetFiles()[y].Name);
					
					using (StreamReader sr = File.OpenText(Application.persistentDataPath + "/"+d.GetDirectories()[i].Name+"/" + folder.GetFiles()[y].Name)){
						
						string line = string.Empty;
						
						while ((line = sr.ReadLine()) != null) {
							
							FovList.Add(new FovHelper(line, Application.persistentDataPath + "/"+d.GetDirectories()[i].Name+"/" + folder.GetFiles()[y].Name));
							
						}
						
					}
					
				}
					
			}

		}
		
		StartCoroutine(LoadMarkers());
		
	}
	
	/// <summary>
	/// Downloads run one after another, because each LoadMarkerImage call is awaited.
	/// </summary>
	public IEnumerator LoadMarkers(){
		
		Temp_Fav.Clear();
		
		Index_Downloading = 1;

		for (int i = 0;  i < (FovList.Count); i++){	

		// Tex is a struct field passed by value, so the texture set inside LoadMarkerImage stays
		// out of FovList.
		yield return StartCoroutine(LoadMarkerImage(FovList[i].Name, FovList[i].Tex,i));
			
			Index_Downloading++;
		
		}
		
		Debug.Log("FInish load markers all" + FovList.Count + " " + Temp_Fav.Count);
		
		yield return new WaitForSeconds(0.3f);
		
		
		GameObject.Find("_GUI").GetComponent<_GUI>().HideAnimation_Helper();
				
		GameObject.Find("_GUI").GetComponent<_GUI>().HideAnimation_Helper();
			
		int count = Temp_Fav.Count;
		
		// Temp_Fav holds only markers whose download succeeded. They are all shown together here,
		// each with its first child's image hidden.
		for (int i = 0 ; i < count ; i++){
			
			Debug.Log("Child " + i + " " + FovList[i].Name);
			Temp_Fav[i].gameObject.GetComponent<Image>().enabled = true;
			Temp_Fav[i].transform.GetChild(0).gameObject.GetComponent<Image>().enabled = false;
			
		}
			
		GameObject.Find("_GUI").GetComponent<_GUI>().HideAnimation_Helper();
				
		GameObject.Find("_GUI").GetComponent<_GUI>().HideAnimation_Helper();

	}

	/// <summary>
	/// The folder is the part of link before the first underscore. For example, "abc_3" gives
	/// .../Markers/abc/abc_3.jpg. The method polls progress once per frame. A failed download
	/// creates no marker. A successful one makes a hidden marker under MarkerParent, named with its
	/// FovList index, e.g. "3".
	/// </summary>
	public IEnumerator LoadMarkerImage(string link, Texture2D tex, int index){

		link = "https://storage.example/markers-bucket/Markers/" + link.Split('_')[0] + "/" + link + ".jpg";
		
		Debug.Log(link);

		WWW w = new WWW(link);
		
		while(!w.isDone){
			
			Debug.Log(Convert.ToInt32(w.progress*100));
		    yield return null;
			
		}
		
		if(w.error != null){
			
			Debug.Log(w.error + " / " + link);
			
		}else{
			
			GameObject f = Instantiate(GameObject.Find("FavoritesHelper").GetComponent<FavoritesHelper>().MarkerPrefab, Vector3.zero, Quaternion.identity) as GameObject;
			
			tex = w.texture;
			
			f.GetComponent<Image>().sprite = Sprite.Create(tex,new Rect(0f,0f,tex.width,tex.height),new Vector2(0.5f,0.5f));
			
			f.transform.SetParent(GameObject.Find("FavoritesHelper").GetComponent<FavoritesHelper>().MarkerParent.transform, false);
			
			f.name = string.Empty + index;
			
			f.GetComponent<Image>().enabled = false;
			
			f.transform.GetChild(0).gameObject.GetComponent<Image>().enabled = false;
			
			Temp_Fav.Add(f);
			
		}
		
		Destroy(w.texture);

		w.Dispose();
		
		Debug.Log("Finish Load Marker");
		
	}
	
}
