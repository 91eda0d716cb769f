/*
 * On 1, strips Drag from the Mixer object and reports mixing done to Scene1.
 */
using UnityEngine;

public class AnimationCompletion : MonoBehaviour
{
	void AnimatedComplete(int num){
		if (num == 1)
        {
            Destroy(GameObject.Find("Mixer").GetComponent<Drag>());
            FindObjectOfType<Scene1>().MixingComplete();
            Debug.Log("Mixing complete calling ");
        }
	}
}
