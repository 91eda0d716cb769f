using UnityEngine;

public class Drag : MonoBehaviour {

	// The mixer follows the pointer while it is dragged, keeping its z.
	void OnMouseDrag () {
		Vector3 v3 = Camera.main.ScreenToWorldPoint (Input.mousePosition);
		transform.position = new Vector3 (v3.x, v3.y, transform.position.z);
	}
}
