// Stand-in for Unity's scene manager (namespace UnityEngine.SceneManagement): no scene files exist
// here, so a load prints the scene that it would load.
namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		public static void LoadScene (string sceneName) { Debug.Log ("SceneManager.LoadScene " + sceneName); }
	}
}
