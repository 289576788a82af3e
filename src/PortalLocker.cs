using UnityEngine;

public class PortalLocker : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// The locker stays active only while an object tagged BOSS exists.
		if (GameObject.FindGameObjectWithTag ("BOSS") != null) {
			gameObject.active = true;
		} else {
			gameObject.active = false;
		}
	}
}
