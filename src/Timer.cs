using UnityEngine;
	using System;

public class Timer : MonoBehaviour {

	public float timer;
	
	UIGame uigame;
	int leather;

	// Use this for initialization
	void Start () {
		uigame = FindObjectOfType<UIGame> ();
		// Level time: 30 s plus 15 s per level, e.g. level 2 gives 60 s.
		timer = 30 + (MApplication.CurrentLevel * 15);
		leather = PlayerPrefs.GetInt ("Leather");
	}

	public void SetLeather(int count){
		leather += count;
	}
	
	// Update is called once per frame
	void Update () {
		if (timer > 0) {
			timer -= Time.deltaTime;
			DateTime time = new DateTime((long)(Math.Max (timer, 0) * TimeSpan.TicksPerSecond));
		
			uigame.SetTime(time);
		}
		// Scoring runs once, when the timer drops below zero: 100 or less loses, up to 700
		// gives 1 star, under 1000 gives 2, 1000 or more gives 3; leather is saved only on a win.
		if (timer < 0) {
			int pnt = uigame.GetScore();
			if(pnt <= 100) {
				uigame.Complete (false, 0);
			}
			
			if(pnt > 100 && pnt <= 700) {
				PlayerPrefs.SetInt ("Leather", leather);
				uigame.Complete (true, 1);
			}
			
			if(pnt > 700 && pnt < 1000) {
				PlayerPrefs.SetInt ("Leather", leather);
				uigame.Complete (true, 2);
			}
			if(pnt >= 1000) {
				PlayerPrefs.SetInt ("Leather", leather);
				uigame.Complete (true, 3);
			}
			timer = 0;
		}
	}
}
