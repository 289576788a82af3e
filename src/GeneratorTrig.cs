/*
 * Spawns cubes through the CubeGenerator at this trigger's position when a Player enters; on exit
 * it deactivates itself, schedules reactivation after 30 seconds and destroys its parent after 40.
 */
using UnityEngine;
public class GeneratorTrig : MonoBehaviour {

	public CubeGenerator generator;

	void Start () 
	{
		if (!generator)
		{
			// Falls back to the scene object named Generator when none is assigned.
			generator = GameObject.Find("Generator").GetComponent<CubeGenerator>();
		}
	}

	void Update () 
	{
	}

	void OnTriggerEnter(Collider col)
	{
		if (col.tag.Equals("Player"))
		{
			generator.GenerateCubes(gameObject.transform.position);
		}
	}

	void OnTriggerExit(Collider col)
	{
		if (col.tag.Equals("Player"))
		{
			Destroy(gameObject.transform.parent.gameObject, 40f);
			Invoke("Activator", 30f);
			gameObject.active = false;
		}
	}

	void Activator()
	{
		gameObject.active = true;
	}

}
