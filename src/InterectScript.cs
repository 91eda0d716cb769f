using UnityEngine;

public class InterectScript : MonoBehaviour {

	// The part's place on the cake.
	public Vector3 target;
	bool placed;

	void OnMouseDrag () {
		if (!placed) {
			Vector3 v3 = Camera.main.ScreenToWorldPoint (Input.mousePosition);
			transform.position = new Vector3 (v3.x, v3.y, 0f);
		}
	}

	// Let go near its place, the part snaps there and counts once; elsewhere it stays where it was dropped.
	void OnMouseUp () {
		if (!placed && Vector3.Distance (transform.position, target) < 0.5f) {
			transform.position = target;
			placed = true;
			GameManager.Instance.CakePartsCount++;
			SoundManager.PlaySfx ("Click5");
		}
	}
}
