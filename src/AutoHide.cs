/*
 * Runs an optional callback, then deactivates its game object when OnAutoHide is called.
 */
using UnityEngine;
using System;

public class AutoHide : MonoBehaviour
{
    public Action _postEvent;

    public void OnAutoHide()
    {
        if (_postEvent != null)
        {
            _postEvent();
        }
        gameObject.SetActive(false);
    }

}
