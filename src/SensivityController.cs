using UnityEngine;

public class SensivityController : MonoBehaviour {

	float sensivity;
	public UnityEngine.UI.Slider sensivitySlider;
	// Use this for initialization
	void Start () {
		sensivity = PlayerPrefs.GetFloat ("Sensivity");
		// A stored 0 counts as unset and becomes 5, so 0 can't be kept as a setting.
		if (sensivity == 0) {
			sensivity = 5;
			PlayerPrefs.SetFloat ("Sensivity", sensivity);
		}
		sensivitySlider.value = sensivity;
	}

	// Update is called once per frame
	void Update () {
		// The slider value is written to PlayerPrefs every frame.
		sensivity = sensivitySlider.value;
		PlayerPrefs.SetFloat ("Sensivity", sensivity);
	}
}
