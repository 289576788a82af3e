using UnityEngine;

public class ShockWaveDamage : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnParticleCollision(GameObject other){
		if (other.tag.Equals("Player")) {
			// Each particle collision applies 10 damage and a push of (0,5,10).
			other.GetComponent<PlayerDamage>().Damage(10);
			other.GetComponent<CharacterMotor>().SetVelocity(new Vector3(0,5,10));
			
		}
	}
}
