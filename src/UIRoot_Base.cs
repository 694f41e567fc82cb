/*
 * Base for scene UI roots. It holds the owning scene, the camera and the UI camera, and manages a
 * waiting overlay. InitComponets must run first so that an overlay already placed under
 * Camera/UI_Waiting is reused. Otherwise ShowWaitingUI creates the overlay from a prefab on first
 * use.
 */
using UnityEngine;

public class UIRoot_Base : UpdatableMonoBehaviour {

    public BaseScene _sceneOwner;
    public Camera _camera;
    public UICamera _uiCamera;

    private GameObject _uiWaiting;

    protected virtual void InitComponets()
    {
        // The true argument includes inactive children in the search.
        _camera = GetComponentInChildren<Camera>(true);
        _uiCamera = GetComponentInChildren<UICamera>(true);
        var waiting = transform.Find("Camera/UI_Waiting");
        if(waiting != null)
        {
            _uiWaiting = waiting.gameObject;
        }
    }

    private void SetUIWaiting()
    {
        // The overlay is created only once; later calls reuse it.
        if (_uiWaiting != null)
        {
            return;
        }

        // The prefab is attached under whichever UICamera FindObjectOfType returns, which may not
        // be this root's own camera.
        _uiWaiting = NGUITools.AddChild(FindObjectOfType<UICamera>().gameObject, Resources.Load("Prefabs/UI/UI_Waiting") as GameObject);
    }

    public void ShowWaitingUI(bool enable)
    {
        SetUIWaiting();
        _uiWaiting.SetActive(enable);
    }

}
