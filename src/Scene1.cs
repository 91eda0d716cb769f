using UnityEngine;
using UnityEngine.SceneManagement;

public class Scene1 : MonoBehaviour {

	// The mixing scene is build index 1, so the next step is build index 2.
	public void MixingComplete () {
		SceneManager.LoadScene (2);
	}
}
