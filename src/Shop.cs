/*
 * Runs the shop screen over values saved in PlayerPrefs: coins, three upgrade levels, leather, and
 * the chosen and bought guns. Prices reads the levels, raises any zero to 1 through Fixer, and
 * sets each price to its level times 10, 15 or 20. Each purchase method rereads coins and buys
 * only if the player can afford it and the level is below its slider's maximum, then saves and
 * calls Prices. Update copies values to the labels and sliders, rereads coins, leather and weapon,
 * and shows the gun panel picked by activeGun.
 */
using UnityEngine;

public class Shop : MonoBehaviour {

	public UnityEngine.UI.Text coins;
	public UnityEngine.UI.Text ammoPrice;
	public UnityEngine.UI.Text ammoLevelText;

	public UnityEngine.UI.Text speedPrice;
	public UnityEngine.UI.Text speedLevelText;

	public UnityEngine.UI.Text hintsPrice;
	public UnityEngine.UI.Text hintsLevelText;

	public UnityEngine.UI.Text leatherCount;
	public UnityEngine.UI.Text leatherMoney;


	public UnityEngine.UI.Slider ammoSlider;
	public UnityEngine.UI.Slider speedSlider;
	public UnityEngine.UI.Slider hintsSlider;
	float coin;
	float ammoLevel, speedLevel, hintsLevel;
	float ammoPr, speedPr, hintsPr;
	int leather;
	int leatherMoneyGet;

	int selGun;
	int activeGun;
	int gunPr;

	public UnityEngine.UI.Image[] guns;
	public UnityEngine.UI.Text gunPrice;
	public UnityEngine.UI.Button buyGun;
	public UnityEngine.UI.Button selectGun;
	public UnityEngine.UI.Button selectedGun;
	public GameObject pricc;

	// Use this for initialization
	void Start () {
		coin = PlayerPrefs.GetFloat ("coins");
		selGun = PlayerPrefs.GetInt ("Weapon");
		Prices ();
		// activeGun is the gun shown in the browser; selGun is the one saved as chosen.
		activeGun = PlayerPrefs.GetInt ("Weapon");

		// Price of the second gun, also shown as the literal 100 in Update.
		gunPr = 100;

	}

	public void Fixer(){
		if (ammoLevel == 0) {
			ammoLevel = ammoLevel + 1;
			PlayerPrefs.SetFloat ("ammoLevel", ammoLevel);
		}
		if (speedLevel == 0) {
			speedLevel = speedLevel + 1;
			PlayerPrefs.SetFloat ("speedLevel", speedLevel);
		}
		if (hintsLevel == 0) {
			hintsLevel = hintsLevel + 1;
			PlayerPrefs.SetFloat ("hintsLevel", hintsLevel);
		}
		if (selGun == 0) {
			selGun = 1;
			PlayerPrefs.SetInt ("Weapon", selGun);
		}
	}

	void Prices(){
		ammoLevel = PlayerPrefs.GetFloat ("ammoLevel");
		speedLevel = PlayerPrefs.GetFloat ("speedLevel");
		hintsLevel = PlayerPrefs.GetFloat ("hintsLevel");

		// Fixer runs before the prices are computed, so a fresh save starts at level 1 rather than
		// at price 0.
		Fixer ();

		ammoPr = PlayerPrefs.GetFloat ("ammoLevel") * 10;
		speedPr = PlayerPrefs.GetFloat ("speedLevel") * 15;
		hintsPr = PlayerPrefs.GetFloat ("hintsLevel") * 20;

		ammoPrice.text = ammoPr.ToString (); 
		speedPrice.text = speedPr.ToString (); 
		hintsPrice.text = hintsPr.ToString (); 

		ammoLevelText.text = "x" + PlayerPrefs.GetFloat ("ammoLevel").ToString ();
		speedLevelText.text = "x" + PlayerPrefs.GetFloat ("speedLevel").ToString ();
		hintsLevelText.text = "x" + PlayerPrefs.GetFloat ("hintsLevel").ToString ();
	}

	public void Ammo(){
		coin = PlayerPrefs.GetFloat ("coins");
		ammoLevel = PlayerPrefs.GetFloat ("ammoLevel");
		// Uses ammoPr from the last Prices call: level 2 costs 20, so 50 coins become 30, the
		// level becomes 3, and the next price is 30.
		if (coin >= ammoPr && ammoLevel < ammoSlider.maxValue) {
			coin -= ammoPr;
			ammoLevel = ammoLevel + 1;
		}
		PlayerPrefs.SetFloat ("coins", coin);
		PlayerPrefs.SetFloat ("ammoLevel", ammoLevel);
		PlayerPrefs.Save ();
		Prices ();
	}

	public void Speed(){
		coin = PlayerPrefs.GetFloat ("coins");
		speedLevel = PlayerPrefs.GetFloat ("speedLevel");
		if (coin >= speedPr && speedLevel < speedSlider.maxValue) {
			coin -= speedPr;
			speedLevel = speedLevel + 1;
		}
		PlayerPrefs.SetFloat ("coins", coin);
		PlayerPrefs.SetFloat ("speedLevel", speedLevel);
		PlayerPrefs.Save ();
		Prices ();
	}

	public void Hints(){
		coin = PlayerPrefs.GetFloat ("coins");
		hintsLevel = PlayerPrefs.GetFloat ("hintsLevel");
		if (coin >= hintsPr && hintsLevel < hintsSlider.maxValue) {
			coin -= hintsPr;
			hintsLevel = hintsLevel + 1;
		}
		PlayerPrefs.SetFloat ("coins", coin);
		PlayerPrefs.SetFloat ("hintsLevel", hintsLevel);
		PlayerPrefs.Save ();
		Prices ();
	}

	public void SellLeather(){
		coin = PlayerPrefs.GetFloat ("coins");
		leather = PlayerPrefs.GetInt ("Leather");

		if (leather > 0) {
			// Each leather sells for 3 coins: 12 leather gives 36.
			coin += leather * 3;
			leather = 0;
		}

		PlayerPrefs.SetFloat ("coins",coin);
		PlayerPrefs.SetInt("Leather",leather);
		PlayerPrefs.Save();
	}

	public void BuyGun(){
		coin = PlayerPrefs.GetFloat ("coins");
		if (coin >= gunPr) {
			coin -= gunPr;
			// GunBuy set to 1 unlocks the second gun's select buttons in Update.
			PlayerPrefs.SetInt ("GunBuy", 1);
		}
		PlayerPrefs.SetFloat ("coins", coin);
		PlayerPrefs.Save();
	}
	public void SelectGun(){
		PlayerPrefs.SetInt ("Weapon", activeGun);
	}
	public void Reset(){
		// Wipes every saved key and restores 100 coins; the level fields and price labels keep
		// their old values until Prices runs again.
		PlayerPrefs.DeleteAll();
		PlayerPrefs.SetFloat ("coins", 100);
		PlayerPrefs.Save ();

	}
	public void NextWeapon(){
		// The test lets activeGun reach guns.Length: with three images it stops at 3, which
		// matches the last case below.
		if (activeGun <= (guns.Length-1)) {
			activeGun ++;
			Debug.Log (activeGun);
		}
	}
	public void PrevWeapon(){
		// At 0 no switch case matches, so the panel keeps its last state.
		if (activeGun > 0) {
			activeGun --;
			Debug.Log (activeGun);
		}
	}

	public void GreedIsGood(){
		// Not saved here; Update rereads the value, so the label shows 1000 a frame later.
		PlayerPrefs.SetFloat ("coins", 1000);
	}

	// Update is called once per frame
	void Update () {
		// The labels are written before coins, leather and weapon are reread below, so they show
		// the previous frame's values.
		coins.text = ": " + coin.ToString ();
		ammoSlider.value = ammoLevel;
		speedSlider.value = speedLevel;
		hintsSlider.value = hintsLevel;

		leatherMoneyGet = leather * 3;
		leatherCount.text = ": " + leather.ToString();
		leatherMoney.text = ": " + leatherMoneyGet.ToString();


		coin = PlayerPrefs.GetFloat ("coins");
		leather = PlayerPrefs.GetInt ("Leather");
		selGun = PlayerPrefs.GetInt ("Weapon");

		switch (activeGun) {
		// Gun 1 needs no purchase; only the select or selected button shows.
		case 1:
				pricc.active = false;
				guns [0].active = true;
				guns [1].active = false;
				guns [2].active = false;
				if (selGun == 1) {
					selectedGun.active = true;
					selectGun.active = false;
					buyGun.active = false; 
				} else {
					selectGun.active = true;
					selectedGun.active = false;
					buyGun.active = false;
				}
				break;

		case 2:
				pricc.active = false;
				guns [0].active = false;
				guns [1].active = true;
				guns [2].active = false;
				// Gun 2 shows the buy button and its price until GunBuy is 1.
				if (PlayerPrefs.GetInt ("GunBuy") == 1) {
					if (selGun == 2) {
						selectGun.active = false;
						selectedGun.active = true;
						buyGun.active = false; 
					} else {
						selectGun.active = true;
						selectedGun.active = false;
						buyGun.active = false;
					}

				} else {
					selectGun.active = false;
					selectedGun.active = false;
					buyGun.active = true; 
					pricc.active = true;
					gunPrice.text = "100";
				}
				break;

			// Gun 3 always shows as selected, with no buy step.
			case 3:

				pricc.active = false;
			guns [0].active = false;
			guns [1].active = false;
			guns [2].active = true;
					selectGun.active = false;
					selectedGun.active = true;
					buyGun.active = false;
				break;
		}
	}


}
