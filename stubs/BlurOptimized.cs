// Stand-in for the standard assets' blur image effect (not the effect): it only has its enabled flag.
namespace UnityStandardAssets.ImageEffects {

	public class BlurOptimized : UnityEngine.MonoBehaviour {}
}
