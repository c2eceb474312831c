using UnityEngine;

/// <summary>
/// Start and Update are empty, so this behaviour adds no logic.
/// </summary>
public class BushHandler : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
