using UnityEngine;

public class WeaponSelect : MonoBehaviour {

	public GameObject gun1;
	public GameObject gun2;
	GameObject currentGun;
	// Use this for initialization
	void Start () {
		// Stored weapon 2 chooses the second gun; any other value, as on a first run, the first.
		int gunIndex = PlayerPrefs.GetInt ("Weapon");
		switch (gunIndex) {
			default:
			case 1:
					gun1.active = true;
					currentGun = gun1;
					break;
			case 2:
					gun2.active = true;
					currentGun = gun2;
					break;
		}
	}
	public void StartFire(){
		currentGun.GetComponent<Pistol> ().Fire ();
	}
	public void StopFire(){
		currentGun.GetComponent<Pistol> ().StopFire ();
	}
	public void Aim(){
		currentGun.GetComponent<Pistol> ().Aim ();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
