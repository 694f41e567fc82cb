/*
 * Runs an optional callback, then destroys its game object when OnAutoDestroy is called.
 */
using UnityEngine;
using System;

public class AutoDestroy : MonoBehaviour
{
    public Action _postEvent;

    public void OnAutoDestroy()
    {
        if (_postEvent != null)
        {
            _postEvent();
        }
        Destroy(gameObject);
    }

}
