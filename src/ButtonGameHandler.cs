using UnityEngine;

public class ButtonGameHandler : MonoBehaviour {

	private string url = "";
	/// <summary>
	/// Child 0 must carry an Image. The stored URL is opened by OnClick.
	/// </summary>
	public void Init(Sprite sprite,string url_){
		transform.GetChild (0).GetComponent<UnityEngine.UI.Image> ().sprite = sprite;
		url = url_;
	}
	// Use this for initialization
	void Start () {
	
	}
	
	public void OnClick(){
		Application.OpenURL (url);
	}
	// Update is called once per frame
	void Update () {
		
	}
}
