/*
 * Drives the player body: Reset places it and loads the selected character's animator, and Jump
 * gives it an upward velocity. _canJump is set by touching ground from below and cleared by a jump
 * or by leaving any collision. Touching a GameOver trigger ends the game and freezes the body.
 */
using UnityEngine;

public class PlayerObject : MonoBehaviour
{
    public Rigidbody2D _rigidbody;
    public Animator _animator;

    public GameObject _jumpEffect;
    public GameObject _landingEffect;

    bool _canJump = true;

    void Start()
    {
        Reset();
    }

    void Update()
    {
        if (InGameManager.Instance._inGameState != INGAME_STATE.Ready && InGameManager.Instance._inGameState != INGAME_STATE.Playing)
        {
            return;
        }

        // While the body falls faster than 0.1 units per second during Ready or Playing, the Down
        // animation is played every frame.
        if (_rigidbody.velocity.y < -0.1f)
        {
            PlayAnimation("Down");
        }
    }

    public void Reset()
    {
        _rigidbody.constraints = RigidbodyConstraints2D.FreezePositionX | RigidbodyConstraints2D.FreezeRotation;

        _canJump = true;

        transform.position = Vector3.down * 1.2f;

        // The animator controller is loaded from Character/, then the selected character's
        // imageName, then /PlayerObject.
        var characterData = TableManager._characterTable.GetDataFromId(GameGlobal.Instance._userInfo.selectedCharacterId);

        _animator.runtimeAnimatorController = Resources.Load("Character/" + characterData.imageName + "/PlayerObject") as RuntimeAnimatorController;
        PlayAnimation("Idle");
    }

    public void Jump()
    {
        if (!_canJump)
        {
            return;
        }

        _canJump = false;

        // Velocity is set, not added, so each jump starts at 15 upward whatever the current fall
        // speed.
        _rigidbody.velocity = Vector2.up * 15.0f;

        PlayAnimation("JumpReady");

        var effect = Instantiate(_jumpEffect);
        effect.transform.position = transform.position;

        AudioController.Play("CH_Jump");
    }

    public void PlayAnimation(string animationName)
    {
        _animator.Play(animationName);
    }

    public void OnCollisionEnter2D(Collision2D collision)
    {
        // Only a collider whose transform is lower than the player counts as ground; side or
        // overhead contacts return here.
        if (collision.collider.transform.position.y >= transform.position.y)
        {
            return;
        }

        if (InGameManager.Instance._inGameState == INGAME_STATE.Playing)
        {
            PlayAnimation("Landing");
            AudioController.Play("CH_Landing");
        }

        _canJump = true;

        var effect = Instantiate(_landingEffect);
        effect.transform.position = transform.position + Vector3.up * -0.33f;
    }

    public void OnCollisionStay2D(Collision2D collision)
    {
        if (collision.collider.transform.position.y >= transform.position.y)
        {
            return;
        }

        if (!_canJump)
        {
            _canJump = true;
        }
    }

    public void OnCollisionExit2D(Collision2D collision)
    {
        // Any exit clears the flag, even from a contact that is not ground, and OnCollisionStay2D
        // sets it again while ground is still touched.
        _canJump = false;
    }

    public void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("GameOver") == false)
        {
            return;
        }

        // Removing the iTween on the hazard stops its movement at the moment of contact.
        if (collision.GetComponent<iTween>() != null)
        {
            Destroy(collision.GetComponent<iTween>());
        }

        InGameManager.Instance.GameOver();
        PlayAnimation("Die");
        _rigidbody.constraints = RigidbodyConstraints2D.FreezeAll | RigidbodyConstraints2D.FreezePositionY;
        _rigidbody.velocity = Vector2.zero;
    }
}
