using UnityEngine;

/// <summary>
/// Spawns startSpawn + 1 enemies at start and one more on each Spawn call.
/// </summary>
public class SpawnEnemy : MonoBehaviour {

	public GameObject[] enemies;
	public GameObject[] spawn_points;
	public GameObject player;
	int rand;
	int randEnemy;
	int randprev;
	int randprevprev;
	float distance;
	Quaternion rotation = new Quaternion (0, 0, 0, 1);
	public int startSpawn = 15;
	// Use this for initialization
	void Start () {
		for (int i = 0; i <= startSpawn; i++) {
			Spawn ();
		}

	}
	public void Spawn(){
		bool found = false;
		// Loops until a point differs from the last two picks and lies more than 20 units from the
		// player; with fewer than three points, or all of them near the player, the 100th pick is taken.
		int tries = 0;
		while (!found && tries++ < 100) {
			randprevprev = randprev;
			randprev = rand;
			rand = Random.Range (0, spawn_points.Length);
			if (rand == randprev || rand == randprevprev) {
				continue;
			}
			distance = Vector3.Distance (player.transform.position, spawn_points [rand].transform.position);
			if (distance <= 20) {
				Debug.Log ("goto");
				continue;
			}
			found = true;
		}
		randEnemy = Random.Range (0, enemies.Length);
		Instantiate (enemies [randEnemy], spawn_points [rand].transform.position, rotation);
	}
	// Update is called once per frame
	void Update () {
	
	}

	void OnDrawGizmos(){
		Gizmos.color = Color.red;
		foreach (GameObject go in spawn_points) {
			Gizmos.DrawSphere (go.transform.position, 1);
		}
	}
}
