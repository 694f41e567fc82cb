/*
 * Scores a trap once the player lands on it and removes the trap after a fixed time. TrapCollider
 * calls OnLandedPlayer, and Update then adds one score on the next Playing frame and zeroes
 * _score, so the trap is never counted again.
 */
using UnityEngine;

public class Trap : MonoBehaviour
{
    public string _trapSound_1;
    public string _trapSound_2;
    public string _trapSound_3;

    bool _playerLanded;
    float _currentTime;
    int _score = 1;
    float _destroyTime = 10.0f;

    // Update is called once per frame
    void Update()
    {
        if (InGameManager.Instance._inGameState != INGAME_STATE.Playing)
        {
            return;
        }

        if (_playerLanded && _score > 0)
        {
            InGameManager.Instance.AddPlayScore();
            _score = 0;
        }

        // The timer only advances while Playing, so the 10 second life counts playing time only.
        _currentTime += Time.deltaTime;

        if (_currentTime > _destroyTime)
        {
            Destroy(gameObject);
        }
    }

    public void OnLandedPlayer()
    {
        _playerLanded = true;
    }

    public void OnTrapSound_1()
    {
        if (string.IsNullOrEmpty(_trapSound_1))
        {
            return;
        }

        AudioController.Play(_trapSound_1);
    }

    public void OnTrapSound_2()
    {
        if (string.IsNullOrEmpty(_trapSound_2))
        {
            return;
        }

        AudioController.Play(_trapSound_2);
    }

    public void OnTrapSound_3()
    {
        if (string.IsNullOrEmpty(_trapSound_3))
        {
            return;
        }

        AudioController.Play(_trapSound_3);
    }
}
