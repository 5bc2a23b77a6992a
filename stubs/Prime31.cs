// Stand-in for the Prime31 Android plugins (not the plugins): it prints what it would do with a file.
using System.Collections.Generic;
using UnityEngine;

namespace Prime31 {

	public static class Terminal {
		public static List<string> logEntries = new List<string>();
	}

	public static class EtceteraAndroid {
		public static void saveImageToGallery(string path, string title) { Debug.Log("Gallery saves " + path + " as " + title); }
		public static void shareImageWithNativeShareIntent(string pathToImage, string subject) { Debug.Log("Share intent with " + pathToImage + ": " + subject); }
	}
}
