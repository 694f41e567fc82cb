/*
 * Reads jump input: on Start it resets the player object and registers itself with InGameManager.
 * While the game is Playing, a left mouse click or Space calls Jump.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour
{
    public PlayerObject _playerObject;

    // Use this for initialization
    void Start()
    {
        Reset();

        InGameManager.Instance._playerController = this;
    }

    // Update is called once per frame
    void Update()
    {
        if (InGameManager.Instance._inGameState != INGAME_STATE.Playing)
        {
            return;
        }

        if (Input.GetMouseButtonDown(0) || Input.GetKeyDown(KeyCode.Space))
        {
            _playerObject.Jump();
        }
    }

    public void Reset()
    {
        _playerObject.Reset();
    }
}
