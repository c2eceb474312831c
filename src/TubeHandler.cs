/*
 * Moves a tube along its forward axis and recycles it to the back of the chain.
 */
using UnityEngine;

public class TubeHandler : MonoBehaviour {

    private GameLogicManager logic;
    private GameObjectManager manage;
    void Start () {
        if (logic == null)
        {
            logic = GameLogicManager.Instance;
        }

        if (manage == null)
        {
            manage = GameObjectManager.Instance;
        }
    }
	
	// Update is called once per frame
	void Update () {
        if (logic.isStartGame && !logic.IsEndGame)
        {
            transform.Translate(Vector3.forward * logic.speed);
        }
        // This check runs even when the game is stopped. Past z 5 the tube goes one unit behind
        // lastTube with a new height and becomes lastTube; with lastTube at z -9 it lands at -10.
        if (transform.localPosition.z >= 5)
        {
            transform.localPosition = new Vector3(manage.lastTube.localPosition.x, Random.Range(-.2f, .7f), manage.lastTube.localPosition.z-1f);
            manage.lastTube = this.transform;
        }
    }
}
