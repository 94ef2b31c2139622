/*
 * Exposes scene loading by name and opening an external URL as public methods that UI events can
 * call.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MenuManager : MonoBehaviour {

	public void LoadLevel (string levelName){
		SceneManager.LoadScene(levelName);
	}

	public void OpenGameURL (string sURL){
		Application.OpenURL (sURL);
	}
}
