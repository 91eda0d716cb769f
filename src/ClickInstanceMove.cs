/*
 * PointDown spawns the prefab and Update drags it under the held mouse button; on release it is
 * handed to physics and destroyed two seconds later.
 */
using UnityEngine;

public class ClickInstanceMove : MonoBehaviour {

	public GameObject preFabInst;
	GameObject move;
	bool objGen;

	// Use this for initialization
	void Start () {
		move = null;
		objGen = false;
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetMouseButton (0)) {
			PointDrag();
		}
		if (Input.GetMouseButtonUp (0)) {
			if(move!=null){
				move.GetComponent<Rigidbody>().isKinematic=false;
				Destroy(move,2f);
				// Cleared so later drags cannot reach the object pending destruction.
				move=null;
			}
			objGen=false;
		}
	}
	
	public void PointDown(){
		objGen = true;
		move = Instantiate (preFabInst, Input.mousePosition, Quaternion.identity) as GameObject;

		move.transform.localScale = new Vector3 (1f, 1f, 1f);

		SoundManager.PlaySfx ("Click5");
	}
	
	void PointUp(){
		Debug.Log ("move object");
	}
	
	
	
	void PointDrag(){
		if (objGen && move != null) {
			
			Vector3 v3 = Camera.main.ScreenToWorldPoint (Input.mousePosition);
			// Z is forced to zero, dropping the camera depth.
			move.transform.position = new Vector3 (v3.x, v3.y, 0f);
		}
	}
}
