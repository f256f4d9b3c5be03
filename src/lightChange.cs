using UnityEngine;

public class lightChange : MonoBehaviour {

	/// <summary>
	/// light1 and light2 must both be assigned before Start runs.
	/// </summary>
	public GameObject light1,light2;
	bool light;
	// Use this for initialization
	void Start () {
		light = true;
		light1.SetActive (true);
		light2.SetActive (false);
		// The method is found by name, so renaming ChangingLights stops the blinking. Each light
		// stays on for 0.25 s, giving a 0.5 s cycle.
		InvokeRepeating ("ChangingLights", 0.25f, 0.25f);
	}
		
	void ChangingLights()
	{
		if (light) {
			light1.SetActive (false);
			light2.SetActive (true);
		} else {
			light1.SetActive (true);
			light2.SetActive (false);
		}
		light = !light;
	}
	// Update is called once per frame
	void Update () {
	
	}
}
