/*
 * Scrolls a land piece while a game is running and loops it back to its start.
 */
using UnityEngine;

public class LandHandler : MonoBehaviour
{
    private GameLogicManager logic;
    private GameObjectManager manage;

    void Start()
    {
        if(logic == null)
        {
            logic = GameLogicManager.Instance;
        }
        if (manage == null)
        {
            manage = GameObjectManager.Instance;
        }
        originalPos = transform.localPosition;
    }
    private Vector3 originalPos;
    void Update()
    {
        if (logic.isStartGame && !logic.IsEndGame)
        {
            // Moves speed units per frame, not per second, since no delta time is applied.
            transform.Translate(Vector3.right * logic.speed);
            // At local z 1.3 it snaps back to the position captured in Start, repeating the strip.
            if (transform.localPosition.z >= 1.3f)
            {
                transform.localPosition = originalPos;
            }
        }
    }
}
