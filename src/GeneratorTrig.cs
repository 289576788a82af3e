using System;
using UnityEngine;
using UnityEngine.UI;
public class GeneratorTrig : MonoBehaviour {

	public CubeGenerator generator;

	public GeneratorTrig() 
	{
	}

	void Start () 
	{
		if (!this.generator)
		{
			// Fallback only when no generator is assigned in the Inspector.
			this.generator = GameObject.Find("Generator").GetComponent<CubeGenerator>();
		}
	}

	void Update () 
	{
	}

	void OnTriggerEnter(Collider col)
	{
		if (col.tag.Equals("Player"))
		{
			this.generator.GenerateCubes(this.gameObject.transform.position);
		}
	}

	void OnTriggerExit(Collider col)
	{
		if (col.tag.Equals("Player"))
		{
			UnityEngine.Object.Destroy(this.gameObject.transform.parent.gameObject, 40f);
			// Reactivation at 30 seconds comes before the chunk's removal at 40, leaving ten
			// seconds where re-entering can trigger generation.
			this.Invoke("Activator", 30f);
			this.gameObject.active = false;
		}
	}

	void Activator()
	{
		this.gameObject.active = true;
	}

}
