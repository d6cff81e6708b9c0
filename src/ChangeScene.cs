/*
 * Loads the named scene through Unity's SceneManager.
 */
using UnityEngine.SceneManagement;

public class ChangeScene {
	public static void StartChange (string sceneName, int changeType) {
		SceneManager.LoadScene (sceneName);
	}
}
