/*
 * Ready/start overlay before play. Enabling it restarts the Ready animation and sound,
 * OnFinished_Ready switches to the Start animation, and OnFinished_Start starts the game and hides
 * the overlay. Re-enabling it replays the whole sequence.
 */
using UnityEngine;

public class UI_InGameStart : MonoBehaviour
{
    private Animator _animator;

    public void OnEnable()
    {
        if (_animator == null)
        {
            _animator = GetComponent<Animator>();
        }
        
        // Rebind resets the animator to its default state, so each enable replays from the
        // beginning.
        _animator.Rebind();
        _animator.Play("UI_InGameStart_Ready");
        
        AudioController.Play("ReadyGo");
    }
    
    public void OnFinished_Ready()
    {
        _animator.Play("UI_InGameStart_Start");
        
        AudioController.Play("ReadyGo");
    }
    
    public void OnFinished_Start()
    {

        MonoSingleton<InGameManager>.Instance.StartGame();
        gameObject.SetActive(false);
    }
}
