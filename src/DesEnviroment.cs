using UnityEngine;

public class DesEnviroment : MonoBehaviour {

	public float hitPoints = 100f;
	public GameObject broken;

	public void Damage(int damage){
		// Hits after breaking are ignored, so it breaks once.
		if (hitPoints <= 0)
			return;
		hitPoints -= damage;
		if (hitPoints <= 0) {
			if (broken)
				Instantiate (broken, transform.position, transform.rotation);
			Destroy (gameObject);
		}
	}
}
