using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One mark per enemy on the minimap, at the enemy's ground position scaled down to the map.
/// </summary>
public class MiniMapScript : MonoBehaviour {

	public GameObject mark;
	public float scale = 0.05f;
	Dictionary<Transform, GameObject> marks = new Dictionary<Transform, GameObject> ();

	public void drawEnemy(Transform enemy, bool remove){
		if (remove) {
			if (marks.ContainsKey (enemy)) {
				Destroy (marks [enemy]);
				marks.Remove (enemy);
			}
			return;
		}
		if (!marks.ContainsKey (enemy)) {
			marks [enemy] = (GameObject)Instantiate (mark, transform.position, Quaternion.identity);
			marks [enemy].transform.parent = transform;
		}
		marks [enemy].transform.localPosition = new Vector3 (enemy.position.x * scale, enemy.position.z * scale, 0);
	}
}
