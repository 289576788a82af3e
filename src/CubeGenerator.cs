using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Keeps the ground going: places a random chunk on each free cell around the player's cell.
/// </summary>
public class CubeGenerator : MonoBehaviour {

	public GameObject[] cubes;
	public GameObject firstCube;
	public float size = 40;
	Dictionary<string, GameObject> cells = new Dictionary<string, GameObject> ();

	// Use this for initialization
	void Start () {
		cells [Cell (firstCube.transform.position.x) + ":" + Cell (firstCube.transform.position.z)] = firstCube;
	}

	int Cell(float coordinate){
		return (int)System.Math.Round (coordinate / size);
	}

	public void GenerateCubes(Vector3 position){
		int cx = Cell (position.x);
		int cz = Cell (position.z);
		for (int x = cx - 1; x <= cx + 1; x++) {
			for (int z = cz - 1; z <= cz + 1; z++) {
				// A cell whose chunk has been destroyed is free again.
				string key = x + ":" + z;
				if (cells.ContainsKey (key) && cells [key]) {
					continue;
				}
				Vector3 place = new Vector3 (x * size, transform.position.y, z * size);
				cells [key] = (GameObject)Instantiate (cubes [Random.Range (0, cubes.Length)], place, Quaternion.identity);
			}
		}
	}
}
