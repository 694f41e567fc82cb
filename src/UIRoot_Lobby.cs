/*
 * Lobby UI root. Start shows and initializes the lobby panel and hides the settings popup. Escape
 * opens an exit popup at any time unless one already exists. Starting a game is forwarded to the
 * LobbyScene owner.
 */
using UnityEngine;
using System.Collections;

public class UIRoot_Lobby : UIRoot_Base
{
    public UI_Lobby         _uiLobby;
    public UI_SettingsPopup _uiSettingsPopup;
    public GameObject       _exitPopup;

    public LobbyScene _SceneOwner
    {
        // A direct cast, which throws if the owner is not a LobbyScene.
        get { return (LobbyScene)_sceneOwner; }
    }

    private void Awake()
    {
        InitComponets();
    }

    private void Start()
    {
        _uiLobby.gameObject.SetActive(true);
        _uiLobby.Init();
        _uiSettingsPopup.gameObject.SetActive(false);
        StartCoroutine(DelayedStart());
    }

    private IEnumerator DelayedStart()
    {
        yield return null;
    }

    //============================================================
    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // The check keeps only one exit popup open.
            if (FindObjectOfType<UI_ExitPopup>() != null)
            {
                return;
            }
            NGUITools.AddChild(gameObject, _exitPopup);
        }
    }

    public void GotoInGameScene()
    {
        _SceneOwner.GotoInGameScene();
    }
}
