/*
 * Game scene controller. Awake marks the scene as InGameScene and initializes the global game data
 * singleton, Start begins the in-game music, and GotoTitleScene moves to the lobby through the
 * loading scene.
 */
using System.Collections;
using System.Collections.Generic;
using Custom;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class InGameScene : BaseScene
{
    #region Get Method

    /// <summary>
    /// Typed view of the inherited UI root; the cast throws if the assigned root is not a
    /// UIRoot_InGame.
    /// </summary>
    public UIRoot_InGame _uiRoot_InGame
    {
        get { return (UIRoot_InGame) _uiRoot; }
    }
    #endregion
    
    #region DelayedStart

    /// <summary>
    /// Initialize data In Awake.
    /// </summary>
    private void Awake()
    {
        // Set in Awake so the type is in place before any Start runs.
        _sceneType = SCENE_TYPE.InGameScene;

        // Initialize Global Data&EventHandlers
        MonoSingleton<GameGlobal>.Instance.Initialize();
    }


    private void Start()
    {        
        AudioController.PlayMusic("InGame");
    }

    IEnumerator DelayedStart()
    {
        yield return null;
    }

    #endregion

    /**
     * Scene Changer
     */
    public void GotoTitleScene()
    {
        // Goes to the lobby scene, using the loading scene because useLoadingScene defaults to
        // true.
        ChangeScene(SCENE_TYPE.LobbyScene);
    }

}
