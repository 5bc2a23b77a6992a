using UnityEngine;
using System.Runtime.InteropServices; //Need to use extenal things (for the android jar)

public class VideoPickUpPlugin_Android {
	
	private static VideoPickUpPlugin_Android Instance_obj;
	
	AndroidJavaClass _plugin = null;
	
	AndroidJavaObject _activityObject = null;

	//Single Ton
	public static VideoPickUpPlugin_Android Instance()
	{
		if(Instance_obj == null)
		{
			Instance_obj = new VideoPickUpPlugin_Android();
			Instance_obj.PluginStart();
		}
		return Instance_obj;
	}

	void PluginStart()
	{
		//Get Unity Activity
		_plugin = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		//Get Current Andorid Activity Object
		_activityObject = _plugin.GetStatic<AndroidJavaObject> ("currentActivity");
	}

	//All the funtions are defined in the jar file called through its objects and the function name
	public void OpenVideoPicker()
	{
		// The activity class must define a method with this exact name.
		_activityObject.Call("OpenVideoPicker");
	}
	public void OpenImagesPicker()
	{
		_activityObject.Call("OpenImagesPicker");
	}
}
