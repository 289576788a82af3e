using UnityEngine;

public class TrainTrigger : MonoBehaviour {

	public GameObject trainStart;
	public GameObject train;

	// Use this for initialization
	void Start () {
	
	}

	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Spawns the train once at trainStart and removes the trigger.
	/// </summary>
	void OnTriggerEnter(Collider col){
		if (col.gameObject.tag.Equals ("Player")) {
			Instantiate(train,trainStart.transform.position,trainStart.transform.rotation);
			Destroy(gameObject);
		}
	}
}
