using UnityEngine;
using System.Runtime.InteropServices; //Need to use extenal things (for the android jar)

public class VideoPickUpPlugin_iOS 
{
	/// <summary>
	/// Binds to a native function linked into the iOS player. It is callable only on iOS.
	/// </summary>
	[DllImport ("__Internal")]
	
	public static extern void VideoPickerOpen();
	
}
