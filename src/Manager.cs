using UnityEngine;

using UnityEngine.SceneManagement;
public class Manager : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	/// <summary>
	/// Each button loads a scene by build index, so the build settings order must match.
	/// </summary>
	public void OnFacebookClick(){
		SceneManager.LoadScene (1);
	}
	public void OnAdmodClick(){
		SceneManager.LoadScene (2);
	}
	public void OnRateClick(){
		SceneManager.LoadScene (3);
	}
}
