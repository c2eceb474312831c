/*
 * Scrolls a cloud while the game runs. Once its local z passes 20, the cloud moves to 10 below
 * manage.lastCloud's z and becomes the new lastCloud, so clouds recycle in a chain.
 */
using UnityEngine;

public class CloudHandler : MonoBehaviour {

	private GameLogicManager logic;
	private GameObjectManager manage;

	void Start(){
		if (logic == null) {
			logic = SingletonMono<GameLogicManager>.Instance;
		}
		if (manage == null) {
			manage = SingletonMono<GameObjectManager>.Instance;
		}
	}

	void Update () {

		if (logic.isStartGame && !logic.IsEndGame) {
			transform.Translate (Vector3.left * logic.speed * 1.5f);
			if (transform.localPosition.z > 20) {
				transform.localPosition = new Vector3 (
					manage.lastCloud.transform.localPosition.x,
					manage.lastCloud.transform.localPosition.y,
					manage.lastCloud.transform.localPosition.z - 10
				);
				manage.lastCloud = gameObject;
			}
		}
	}
}
