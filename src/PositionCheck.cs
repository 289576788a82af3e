/*
 * Sends this transform to the minimap every physics step, and once more with true when destroyed,
 * if a miniMap object existed at start.
 */
using UnityEngine;

public class PositionCheck : MonoBehaviour {


	MiniMapScript miniMap;

	// Use this for initialization
	void Start () {
		if (GameObject.Find ("miniMap")) {
			miniMap =  GameObject.Find ("miniMap").GetComponent<MiniMapScript>();
		}
	}

	void FixedUpdate () {
		if (miniMap) {
			miniMap.drawEnemy (transform, false);
		}

	
	}

	void OnDestroy(){
		if (miniMap) {
			miniMap.drawEnemy (transform,true);
		}
	}
}
