using UnityEngine;
using System;

/// <summary>
/// The level's UI: time left, health and the result screen.
/// </summary>
public class UIGame : MonoBehaviour {

	public UnityEngine.UI.Text timeText;
	public UnityEngine.UI.Text hpText;
	public GameObject winScreen;
	public GameObject loseScreen;
	public UnityEngine.UI.Image[] stars;
	public int score;

	public void SetTime(DateTime time){
		timeText.text = time.Minute.ToString ("00") + ":" + time.Second.ToString ("00");
	}

	public void SetHP(int hp){
		hpText.text = hp.ToString ();
	}

	public int GetScore(){
		return score;
	}

	// The result screen, when the time runs out, the player dies or the portal is reached; it
	// only sets what shows.
	public void Complete(bool win, int count){
		winScreen.active = win;
		loseScreen.active = !win;
		for (int i = 0; i < stars.Length; i++) {
			stars [i].active = i < count;
		}
	}
}
