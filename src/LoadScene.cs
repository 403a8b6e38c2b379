/*
 * Loads the named scene behind a screen fade after clearing pooled objects, either on demand or
 * after m_autoLoad seconds when that is above zero.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadScene : MonoBehaviour {
	public string m_sceneName;
	public float m_autoLoad;

	public void Start() {
		if (m_autoLoad > 0f) {
			Invoke ("Load", m_autoLoad);
		}
	}

	public void Load () {
		SceneSystem.StartFadeInOut (
			() => {
				PoolManager.ClearAll();
				SceneManager.LoadScene (m_sceneName);
			}
		);
	}
}
