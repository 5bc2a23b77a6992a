// Stand-in for the Vuforia camera (not the SDK): it remembers the focus mode it is given.
namespace Vuforia {

	public class CameraDevice {
		public enum FocusMode { FOCUS_MODE_NORMAL, FOCUS_MODE_CONTINUOUSAUTO }

		public static CameraDevice Instance = new CameraDevice();
		public FocusMode Mode;

		public bool SetFocusMode(FocusMode mode) { Mode = mode; return true; }
	}
}
