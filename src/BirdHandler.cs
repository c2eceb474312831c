/*
 * Drives the bird: it bobs on a ping-pong iTween until the first touch while logic.isChoose is
 * set, and that touch turns on gravity, stops the tween and starts the game. After that, each
 * touch adds upward force. Update clamps the bird's speed and height every frame and tilts it from
 * its vertical speed. The first hit on "Tube" or "Land" sets logic.IsEndGame once. Landing freezes
 * the body and shows manage.overObj after 0.3 s.
 */
using UnityEngine;
using System.Collections;

public class BirdHandler : MonoBehaviour {

	private Rigidbody rig;
	public float powerForce = 200;

	private GameLogicManager logic;
	private GameObjectManager manage;

	private bool isActiveGravity = false;
	public float velocityDown = -0.3f;
	public float velocityUp = 200f;
	public float rostateVerDown = 4.5f;
	public float rostateVerUp = -4.5f;

	private bool isDetectLand = false;
	private bool isCallEndGame = false;
	void Start () {
		if (logic == null) {
			logic = SingletonMono<GameLogicManager>.Instance;
		}
		if (manage == null) {
			manage = SingletonMono<GameObjectManager>.Instance;
		}
		rig = GetComponent<Rigidbody> ();
		rig.useGravity = false;
		// Physics.gravity is global, so every rigidbody in the scene uses -6 here, and -20 after a
		// tube hit.
		Physics.gravity = new Vector3 (0, -6f, 0);
		iTween.MoveTo (gameObject, iTween.Hash ("y", 0.1, "time", 0.5f, 
			"looptype", "pingpong", "easetype", iTween.EaseType.linear));
	}


	void OnTriggerEnter(Collider other){
		if (other.name.Equals ("Score")) {
			logic.Score += 1;
			SingletonMono<SoundManager>.Instance.PlaySound (SoundType.score);
		}
	}
	void OnCollisionEnter(Collision collision){
		if (collision.gameObject.name.Equals ("Tube")) {
			if (!isCallEndGame) { 
				isCallEndGame = true;
				logic.IsEndGame = true;
			}
			transform.rotation = Quaternion.Euler (new Vector3 (-90f, 0, 0));
			GetComponent<Animator> ().enabled = false;
			// A -100 floor lets the bird drop fast, and Update stops resetting velocityDown once
			// IsEndGame is true.
			velocityDown = -100;
			Physics.gravity = new Vector3 (0, -20f, 0);

			// Turns off the BoxCollider on every child of the hit tube's parent, including the hit
			// one.
			int count = collision.transform.parent.childCount;
			for (int i = 0; i < count; i++) {
				collision.transform.parent.GetChild (i).GetComponent<BoxCollider> ().enabled = false;
			}
		}
		if (collision.gameObject.name.Equals ("Land")) {
			if (!isCallEndGame) {
				isCallEndGame = true;
				logic.IsEndGame = true;
			}

			GetComponent<Animator> ().enabled = false;
			rig.useGravity = false;
			rig.isKinematic = true;
			isDetectLand = true;
			StartCoroutine (WaitShowOver ());
		}
	}
	IEnumerator WaitShowOver(){
		SingletonMono<SoundManager>.Instance.PlaySound (SoundType.deal);
		yield return new WaitForSeconds (0.3f);
		manage.overObj.SetActive (true);

	}

	void Update () {
		
		if (!isDetectLand) {
			// Keeps only vertical motion, clamped between velocityDown and velocityUp; this is
			// skipped after landing because the body is kinematic.
			rig.velocity = new Vector3 (0, Mathf.Clamp (rig.velocity.y, velocityDown, velocityUp), 0);
		}
		transform.position = new Vector3 (0, Mathf.Clamp (transform.position.y, -1.5f, 1.8f), 0);
		// At the 1.8 ceiling the rest of the frame is skipped: no tilt, no fall-limit change and
		// no input.
		if (transform.position.y >= 1.8f) {
			return;
		}
		if(!logic.IsEndGame) {
			// Tilt is speed times a factor, clamped to [-90, 20]. For example, vy=-10 gives -45,
			// vy=2 gives (2+2)*-4.5=-18, and vy=-1 gives -4.5.
			if (rig.velocity.y < -2) {
				transform.rotation = Quaternion.Euler (new Vector3 (Mathf.Clamp ((rig.velocity.y) * rostateVerDown, -90, 20f), 0, 0));
			} else {
				transform.rotation = Quaternion.Euler (new Vector3 (Mathf.Clamp ((rig.velocity.y + 2) * rostateVerUp, -90, 20f), 0, 0));
			}
		}

		if (rig.velocity.y < 0 && !logic.IsEndGame) {
			// Each falling frame lowers the fall limit. For example, vy=-1 at dt=0.016 lowers it
			// by 16, so the fall speeds up; it goes back to -0.3 when not falling.
			velocityDown -= -rig.velocity.y * Time.deltaTime * 1000;
		} else if (!logic.IsEndGame) {
			velocityDown = -0.3f;
		}
		if (Input.touchCount > 0 && !logic.IsEndGame) {
			if (Input.GetTouch (0).phase == TouchPhase.Began && logic.isChoose) {
				SingletonMono<SoundManager>.Instance.PlaySound (SoundType.jump);
				if (!isActiveGravity) {
					manage.beginObj.GetComponent<Animator> ().enabled = true;
					isActiveGravity = true;
					rig.useGravity = true;
					iTween.Stop ();
					logic.isStartGame = true;
				}
				rig.AddForce (new Vector3 (0, powerForce, 0));

			}
		}
	}
}
