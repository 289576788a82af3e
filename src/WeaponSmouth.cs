/*
 * Sways the weapon opposite to movement input. Each axis is multiplied by amount, clamped to
 * ±MaxAmount and added to the start position, and the model eases there at rate smooth, which
 * Pistol sets to 0 while aiming.
 */
using UnityEngine;
using UnitySampleAssets.CrossPlatformInput;
public class WeaponSmouth : MonoBehaviour {

	private Vector3 def;
	public float smooth;
	public float amount;
	public float MaxAmount;
	// Use this for initialization
	void Start () {
		def = transform.localPosition;
	}
	
	// Update is called once per frame
	void Update () {
		float moveX = -CrossPlatformInputManager.GetAxis ("Horizontal") * amount;
		float moveY = -CrossPlatformInputManager.GetAxis ("Vertical") * amount;
		// With amount 0.05, full right input gives -0.05, and a MaxAmount of 0.03 clamps it to
		// -0.03.
		if (moveX > MaxAmount) {
			moveX = MaxAmount;
		}
		if (moveX < -MaxAmount) {
			moveX = -MaxAmount;
		}
		if (moveY > MaxAmount) {
			moveY = MaxAmount;
		}
		if (moveY < -MaxAmount) {
			moveY = -MaxAmount;
		}
		Vector3 step = new Vector3 (def.x + moveX, def.y + moveY, def.z);
		transform.localPosition = Vector3.Lerp (transform.localPosition, step, Time.deltaTime * smooth); 

	}
}
