using UnityEngine;

public class CameraHandler : MonoBehaviour {
	/// <summary>
	/// Holds a bird reference only; Start and Update are empty.
	/// </summary>
	public Transform bird;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	}
}
