/*
 * Tells its parent Trap about a landing when a colliding object's transform is above this
 * collider; no tag is checked.
 */
using UnityEngine;

public class TrapCollider : MonoBehaviour
{
    Trap _trap;

    // Use this for initialization
    void Start()
    {
        _trap = GetComponentInParent<Trap>();
    }

    public void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.transform.position.y > transform.position.y)
        {
            _trap.OnLandedPlayer();
        }
    }
}
