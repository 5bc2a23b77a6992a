// The start's scenes: what the engine would load from the app's scene files, built here in code with
// the objects, components and inspector fields that src/ looks up. Public, so tests build the same.
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;
using Vuforia;

public static class Scenes
{
	/// <summary>Registers scenes "Loading" and "Scan" and the phone's Android handlers.</summary>
	public static void Register()
	{
		// Register only stores the builders; Host.Load later clears the scene, runs one of them,
		// then wakes the new objects.
		Host.Register("Loading", BuildLoading);
		Host.Register("Scan", BuildScan);
		// Fills Host.Android before any script runs, since an AndroidJavaObject call to a key that
		// is not registered throws.
		Phone();
	}

	/// <summary>A scene object by name, the active one first, as a button or the phone reaches it.</summary>
	public static GameObject Find(string name)
	{
		// GameObject.Find sees only objects active in the hierarchy, so hidden views and prefabs
		// are found through Host.Objects instead; First throws InvalidOperationException when no
		// object has the name.
		return GameObject.Find(name) ?? Host.Objects.First(g => g.name == name);
	}

	/// <summary>
	/// Position is set before parenting; the stub's SetParent leaves position alone, so a child
	/// keeps the x and y given here rather than an offset from its parent.
	/// </summary>
	static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0, string tag = "Untagged")
	{
		GameObject g = new GameObject(name) { tag = tag };
		g.transform.position = new Vector3(x, y, 0);
		if (parent != null)
			g.transform.SetParent(parent.transform, false);
		return g;
	}

	/// <summary>
	/// Eight by eight, matching the Rect(0, 0, 8, 8) that BuildScan passes to Sprite.Create, so the
	/// sprite is not null.
	/// </summary>
	static Texture2D Blank(string name)
	{
		return new Texture2D(8, 8) { name = name };
	}

	public static void BuildLoading()
	{
		Loading loading = Make("Loading").AddComponent<Loading>();
		// Made as a child of Loading, so it is shown or hidden with that object.
		loading.Progress = Make("Progress Text", loading.gameObject).AddComponent<Text>();
		loading.loading = Blank("Loading Bar");
	}

	public static void BuildScan()
	{
		// Main, its views and the side menu's panels, closed at the left.
		Main main = Make("Main").AddComponent<Main>();
		main.Settings = Make("Settings", null, -300, 0);
		main.Access_code = Make("Access code", null, -300, 100);
		// The name has two spaces, and lookups by name must match it exactly.
		main.PauseBG = Make("Pause  BG", null, -290, 200);
		Make("Settings_Helper");
		main.ToMenue_Obj = Make("Menu View");
		main.ToShow_Obj = Make("Found View");
		main.ToLose_Obj = Make("Lose View");
		main.ToAccses_Obj = Make("Access View");
		Make("AccesCode_TEXT", main.ToAccses_Obj).AddComponent<Text>();
		main.Animation_Circle = Make("Animation_Circle");
		// Start inactive, so GameObject.Find misses them and any behaviours under them are not
		// woken until SetActive(true).
		foreach (GameObject g in new[] { main.ToShow_Obj, main.ToLose_Obj, main.ToAccses_Obj, main.Animation_Circle })
			g.SetActive(false);
		Make("MenuLogic").AddComponent<MenuLogic>();

		GameObject gui = Make("_GUI");
		gui.AddComponent<_GUI>().LoadingAnimation = Make("Loading Animation");
		gui.GetComponent<_GUI>().LoadingAnimation.SetActive(false);
		gui.AddComponent<_ToContent>();
		gui.AddComponent<_ToMenue>();
		gui.AddComponent<_ToLose>();
		gui.AddComponent<_ToSettings>();
		gui.AddComponent<_ToAcceseCode>();
		gui.AddComponent<_ToFound>();
		Make("Server").AddComponent<Server>();

		GameObject helperObject = Make("_Helper");
		_Helper helper = helperObject.AddComponent<_Helper>();
		// The three sources sit on one object, and GetComponent<AudioSource> would always return
		// the first, so each field gets its own instance here.
		helper._audio = helperObject.AddComponent<AudioSource>();
		helper._audio_Effect_Click = helperObject.AddComponent<AudioSource>();
		helper._audio_BG_Found_Effect = helperObject.AddComponent<AudioSource>();
		helperObject.AddComponent<ImageCapture>();

		// The marker targets start lost: their content hidden, the scan line showing.
		GameObject scanLine = Make("Scan Line");
		Target("ImageTarget", scanLine);
		GameObject cloud = Target("CloudRecoTarget", scanLine);
		GameObject link = Make("VedioLink", cloud, 200, 500, "VedioLink");
		// The box is centred on the object, so clicks from x 100 to 300 and y 400 to 600 hit the
		// link; VideoManager at x 550 covers 450 to 650, and the two never overlap.
		link.AddComponent<Collider>().size = new Vector3(200, 200, 1);
		link.AddComponent<VideoHelper>().link = "https://video.example/watch/7";
		link.AddComponent<VideoHelperClick>();
		GameObject video = Make("VideoManager", cloud, 550, 500);
		video.AddComponent<Collider>().size = new Vector3(200, 200, 1);
		video.AddComponent<MeshRenderer>();
		video.AddComponent<MediaPlayerCtrl>();
		video.AddComponent<CloudVideo>();
		// Disables every renderer and collider under the cloud target, inactive ones included, so
		// Physics.Raycast misses the link and the video until the target's handler enables them
		// again.
		foreach (Behaviour b in cloud.GetComponentsInChildren<Renderer>(true).Concat<Behaviour>(cloud.GetComponentsInChildren<Collider>(true)))
			b.enabled = false;

		FavoritesHelper favorites = Make("FavoritesHelper").AddComponent<FavoritesHelper>();
		// Marked as a prefab, so it and its children count as inactive: their behaviours never
		// wake and GameObject.Find skips them, while copies made by Instantiate are live.
		favorites.MarkerPrefab = Host.Prefab(Make("Marker"));
		favorites.MarkerPrefab.AddComponent<Image>();
		Make("Marker Frame", favorites.MarkerPrefab).AddComponent<Image>();
		favorites.MarkerParent = Make("Favorites List");

		VideoPickUpPlugin_Caller caller = Make("VideoPickerEvent").AddComponent<VideoPickUpPlugin_Caller>();
		caller.UploadVideo_Canvas = Make("Upload Video Canvas");
		// Favorites and the caller share one list parent and one prefab, so markers from both go
		// into the same list.
		caller.MarkerParent = favorites.MarkerParent;
		caller.MarkerPrefab = favorites.MarkerPrefab;
		caller.UploadContentShow_Canvas = Make("Upload Content Canvas");
		Make("Image_Marker", caller.UploadContentShow_Canvas).AddComponent<Image>();
		caller.LoadingFrames = Make("Loading Frames");
		GameObject marker = Make("abc_Video");
		// The rect ends at 0 + 8, which does not exceed the texture's 8, so Sprite.Create returns
		// a sprite rather than null.
		marker.AddComponent<Image>().sprite = Sprite.Create(Blank("abc_Video"), new Rect(0, 0, 8, 8), new Vector2(0.5f, 0.5f));
		marker.AddComponent<VidePickerHelper>();

		// The MainCamera tag is what Camera.main looks for.
		GameObject camera = Make("Camera", null, 0, 0, "MainCamera");
		camera.AddComponent<Camera>();
		camera.AddComponent<BlurOptimized>().enabled = false;

		// The drawing level is made before GUI_Draw, so its swatches wake before GUI_Draw hides it.
		GameObject appDraw = Make("App_Draw");
		GameObject topCamera = Make("Top Camera", appDraw);
		topCamera.AddComponent<OnScreenDrawing>().enabled = false;
		// ColorPlate has to be set before the Swatch calls, which read it; without it the swatches
		// would become root objects.
		topCamera.AddComponent<DrawingLevel>().ColorPlate = Make("Color Plate", appDraw);
		Swatch("White", topCamera, Color.white);
		Swatch("Red", topCamera, new Color(1, 0, 0));
		Swatch("Blue", topCamera, new Color(0, 0, 1));
		Make("Shape", appDraw).AddComponent<SpriteRenderer>();
		Make("SelectedColorCircle (Drawing Level)", appDraw).AddComponent<SpriteRenderer>();
		GUI_Draw draw = Make("GUI_Draw").AddComponent<GUI_Draw>();
		draw.App_Draw = appDraw;
		draw.Ar_Camera = Make("Ar_Camera");
		draw.Contents = Make("Contents");
		// Resources.Load returns null when src/Resources has no matching file, and the as cast
		// also gives null if the file is a .wav, which loads as an AudioClip.
		draw.Left = Resources.Load("left") as Texture2D;
		draw.home = Resources.Load("home") as Texture2D;
		draw.back = Resources.Load("back") as Texture2D;
		draw.PenIcon = Resources.Load("MenuButton") as Texture2D;

		GameObject sfx = Make("SFX");
		sfx.AddComponent<SFX>();
		sfx.AddComponent<AudioSource>();
		sfx.AddComponent<AudioSource>();

		SwipeImagesHelper swipe = Make("Swipe Images").AddComponent<SwipeImagesHelper>();
		swipe._tex = new[] { Blank("Picture 1"), Blank("Picture 2"), Blank("Picture 3") };
		swipe._obj = Make("Swipe Plane");
		swipe._obj.AddComponent<MeshRenderer>();

		Materials materials = Make("Materials").AddComponent<Materials>();
		materials.top = new[] { Make("Top Model", materials.gameObject) };
		materials.down = new[] { Make("Down Model", materials.gameObject) };
		foreach (GameObject g in materials.top.Concat(materials.down))
			g.AddComponent<MeshRenderer>();

		GameObject cloudModels = Make("CopyShadersCloud");
		// The stub's Shader.Find always returns a shader, so this never sets a null shader.
		Make("Cloud Model", cloudModels).AddComponent<MeshRenderer>().material.shader = Shader.Find("Unlit/Texture");
		cloudModels.AddComponent<CopyShadersCloud>();

		Make("ScreenShot").AddComponent<ScreenShot>();
	}

	static GameObject Target(string name, GameObject scanLine)
	{
		// Each target is tagged ImageTarget; its plane is tagged Plane and starts with its
		// renderer disabled.
		GameObject target = Make(name, null, 0, 0, "ImageTarget");
		target.AddComponent<DefaultTrackableEventHandler>().ScanLine = scanLine;
		Make(name + " Plane", target, 0, 0, "Plane").AddComponent<MeshRenderer>().enabled = false;
		return target;
	}

	static void Swatch(string name, GameObject topCamera, Color color)
	{
		GameObject swatch = Make(name, topCamera.GetComponent<DrawingLevel>().ColorPlate);
		// The material takes the swatch's name, so the colour can be identified by material name.
		swatch.AddComponent<MeshRenderer>().material.name = name;
		swatch.AddComponent<DrawingColor>().color = color;
	}

	/// <summary>The phone's part: external storage, the activity's pickers and the media scanner.</summary>
	static void Phone()
	{
		Host.Android["android.os.Environment.getExternalStorageState"] = a => "mounted";
		Host.Android["android.os.Environment.MEDIA_REMOVED"] = a => "removed";
		Host.Android["android.os.Environment.getExternalStorageDirectory"] = a => new AndroidJavaObject("java.io.File");
		// Returns persistentDataPath with "_sdcard" appended, for example
		// /tmp/ar-persistent_sdcard, and creates DCIM/Camera under it on each call;
		// CreateDirectory does nothing when the folder already exists.
		Host.Android["java.io.File.getCanonicalPath"] = a =>
		{
			string storage = Application.persistentDataPath + "_sdcard";
			Directory.CreateDirectory(storage + "/DCIM/Camera");
			return storage;
		};
		// The returned object's class name routes its later calls to the UnityPlayerActivity keys
		// below.
		Host.Android["com.unity3d.player.UnityPlayer.currentActivity"] = a => new AndroidJavaObject("com.unity3d.player.UnityPlayerActivity");
		Host.Android["com.unity3d.player.UnityPlayerActivity.OpenVideoPicker"] = a => Picker("GetUploadFileName");
		Host.Android["com.unity3d.player.UnityPlayerActivity.OpenImagesPicker"] = a => Picker("GetUploadFileName_Images");
		// Logs the first argument and reports success; a call with no arguments would throw
		// IndexOutOfRangeException on a[0].
		Host.Android["com.ryanwebb.androidscreenshot.MainActivity.scanMedia"] = a =>
		{
			Debug.Log("scanMedia " + a[0]);
			return true;
		};
	}

	/// <summary>
	/// Returns null as the picker call's result; the log names the VideoPickerEvent object built in
	/// BuildScan and the method to send the chosen path to.
	/// </summary>
	static object Picker(string answer)
	{
		Debug.Log("The phone's picker is open: answer with send VideoPickerEvent " + answer + " PATH");
		return null;
	}
}
