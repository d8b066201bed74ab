/*
 * Coroutine helper that waits half a second of unscaled real time, then loads the named scene.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Checking
{
	public static IEnumerator WaitAndDo(string sceneName)
	{
		yield return new WaitForSecondsRealtime(0.5f);
		SceneManager.LoadScene (sceneName);
	}

}
