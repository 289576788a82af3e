/*
 * Holds the player's health, shows it on the game UI and sets the heartbeat pitch from it. It also
 * heals from health boxes and, on death, swaps in a replacement object and reports a loss 4 s
 * later.
 */
using UnityEngine;

public class PlayerDamage : MonoBehaviour {


	public int health = 100;
	UIGame uigame;
	public GameObject blood;
	GameObject noise;
	public AudioSource hearthAudio;

	float pitch;

	private float green = 1, blue = 1;
	float color;
	bool hideFlag;
	bool lifeFlag = true;

	public GameObject deadReplacement;

	[HideInInspector]
	public bool dead;

	// Use this for initialization
	void Start () {
		uigame = FindObjectOfType<UIGame> ();
		noise = GameObject.FindGameObjectWithTag ("Noise");
	}
	
	// Update is called once per frame
	void Update () {
		uigame.SetHP (health);

		if (health > 30) {
			// Pitch rises as health falls: 100 gives 0.8 and 50 gives 1.6; at 30 or below it keeps
			// its last value.
			pitch = 100f/health*0.8f;
			if (!dead) {
				hearthAudio.pitch = pitch;
			}
		}
	} 

	public void Damage(int damage){
		health -= damage;

		// lifeFlag lets Dead run only once, however many hits follow.
		if (health <= 0 && !dead && lifeFlag) {
			Dead ();
			lifeFlag = false;
		}

		Instantiate (blood, gameObject.transform.position, gameObject.transform.rotation);
	}
		
	void OnTriggerEnter(Collider col){
		// A box is used only when health is below 100; it heals 20, capped at 100.
		if (col.gameObject.tag.Equals ("healthBox") && health < 100) {
			health += 20;
			if (health > 100) {
				health = 100;
			}
			Destroy (col.gameObject);
		}
	}

	public void RedNoise(){
		green = 0;
		blue = 0;
		color = 0.5f;
		hideFlag = true;
	}
	public void NormalNoise(){
		green = 1;
		blue = 1;
		hideFlag = false;
	}

	public void Dead(){
		uigame.SetHP (0);

		Instantiate (deadReplacement, gameObject.transform.position, deadReplacement.transform.rotation);
		Invoke ("Lose", 4f);
		gameObject.active = false;
	}

	void Lose(){
		hearthAudio.Stop ();
		uigame.Complete (false, 0);
	}
}
