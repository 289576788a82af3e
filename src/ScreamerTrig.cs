/*
 * On player entry, with even odds, picks a random sprite for the player's BlinkingSprite, restarts
 * it and spawns one enemy. The trigger destroys itself either way, so it acts only once.
 */
using UnityEngine;

public class ScreamerTrig : MonoBehaviour {

	int index;
	int lengthScreemers;

	int luck;
	// Use this for initialization
	void Start () {
		lengthScreemers = GameObject.FindGameObjectWithTag ("Player").GetComponent<BlinkingSprite> ().sprites.Length;
	}

	// Update is called once per frame
	void Update () {
	
	}
	void OnTriggerEnter(Collider col){
		if (col.gameObject.tag.Equals ("Player")) {


			// Integer Range excludes the top value, so luck is 0 or 1.
			luck = Random.Range (0, 2);



			if (luck == 0) {
				index = Random.Range(0,lengthScreemers);
				col.gameObject.GetComponent<BlinkingSprite> ().index = index; 
				col.gameObject.GetComponent<BlinkingSprite> ().count = 0;
				col.gameObject.GetComponent<BlinkingSprite> ().onceFlag = true;
				GameObject.FindGameObjectWithTag ("Respawn").GetComponent<SpawnEnemy> ().Spawn ();
				Destroy (gameObject);
			} else {
				Destroy (gameObject);
			}
		}
	}
}
