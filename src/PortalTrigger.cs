/*
 * On the player's first entry, adds 50 to the saved coins, stops the heartbeat sound and reports a
 * 3-star win.
 */
using UnityEngine;

public class PortalTrigger : MonoBehaviour {

	float coins;
	public AudioSource hearthsound;

	UIGame uigame;
	bool flag = true;

	// Use this for initialization
	void Start () {
		uigame = FindObjectOfType<UIGame> ();
		hearthsound = GameObject.Find ("hearth").GetComponent<AudioSource> ();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter(Collider col){
		if (col.gameObject.tag.Equals ("Player") && flag == true) {
			coins = PlayerPrefs.GetFloat ("coins");
			coins += 50;
			PlayerPrefs.SetFloat ("coins", coins);
			hearthsound.Stop ();
			uigame.Complete (true, 3);
			// Clearing flag keeps later entries from paying out again.
			flag = false;
		}
	}
}
