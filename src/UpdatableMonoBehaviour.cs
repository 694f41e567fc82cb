/*
 * Base MonoBehaviour for IUpdatableObject, with an empty OnUpdate for subclasses to override and a
 * Show method that sets the active state.
 */
using UnityEngine;

public class UpdatableMonoBehaviour : MonoBehaviour, IUpdatableObject
{
    public virtual void OnUpdate(float dt)
    {

    }

    public void Show(bool enable)
    {
        this.gameObject.SetActive(enable);
    }
}
