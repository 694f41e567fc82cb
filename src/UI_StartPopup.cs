/*
 * Start popup in the lobby. Start uses the UIRoot_Lobby assigned in the inspector or, failing
 * that, finds one in the parents, and the start button enters the game through it. The other
 * buttons only log and play the click sound.
 */
using UnityEngine;

public class UI_StartPopup : MonoBehaviour
{
    public UIRoot_Lobby _uiRoot;
    public void Start()
    {
        if(_uiRoot == null)
        {
            _uiRoot = GetComponentInParent<UIRoot_Lobby>();
        }
    }

    public void OnClick_Start()
    {
        _uiRoot.GotoInGameScene();
        // AndroidModel.AdShowFailed runs after the scene change has been requested.
        AndroidModel.AdShowFailed();
    }

    public void OnClick_Ranking()
    {
        Debug.Log("OnClick_Ranking");
        AudioController.Play("Btn_Common");
    }

    public void OnClick_Review()
    {
        Debug.Log("OnClick_Review");
        AudioController.Play("Btn_Common");
    }

    public void OnClick_NoAds()
    {
        Debug.Log("OnClick_NoAds");
        AudioController.Play("Btn_Common");
    }

    public void OnClick_Share()
    {
        Debug.Log("OnClick_Share");
        AudioController.Play("Btn_Common");
    }

}
