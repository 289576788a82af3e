using UnityEngine;

/// <summary>
/// Blinks one scare image on the screen while onceFlag is set, then hides it again.
/// </summary>
public class BlinkingSprite : MonoBehaviour {

	public UnityEngine.UI.Image[] sprites;
	public int index;
	public int count;
	public bool onceFlag;
	public int blinks = 10;
	public float blinkTime = 0.1f;
	float timeDown;

	// Update is called once per frame
	void Update () {
		if (onceFlag) {
			timeDown -= Time.deltaTime;
			if (timeDown <= 0) {
				timeDown = blinkTime;
				sprites [index].active = !sprites [index].active;
				count++;
			}
			if (count >= blinks) {
				sprites [index].active = false;
				onceFlag = false;
			}
		}
	}
}
