/*
 * Coin pickup: when an object tagged Player enters its trigger, it adds one gold to the play
 * total, spawns a hit effect at its position, plays a sound and destroys itself.
 */
using UnityEngine;

public class InGameGold : MonoBehaviour
{
    public GameObject _hitEffect;

    public void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player") == false)
        {
            return;
        }

        InGameManager.Instance.AddPlayGold(1);

        var obj = Instantiate(_hitEffect);
        obj.transform.position = transform.position;

        AudioController.Play("Coin");
        Destroy(gameObject);
    }
}
