/*
 * Lobby scene controller. Awake sets the LobbyScene type and initializes global data, then Start
 * plays the lobby music and starts a login through the LoginManager singleton with an empty result
 * callback. GotoInGameScene leaves through the loading scene.
 */
using System.Collections;
using Custom;
using UnityEngine;

/// <summary>
/// Lobby Scene.
/// </summary>
public class LobbyScene : BaseScene
{
    #region Get Method

    public UIRoot_Lobby _uiRoot_Lobby
    {
        get { return (UIRoot_Lobby) _uiRoot; }
    }
    #endregion
    
    #region DelayedStart

    /// <summary>
    /// Initialize data In Awake.
    /// </summary>
    private void Awake()
    {
        _sceneType = SCENE_TYPE.LobbyScene;

        // Initialize Global Data&EventHandlers
        MonoSingleton<GameGlobal>.Instance.Initialize();
    }


    private void Start()
    {
        AudioController.PlayMusic("Lobby");
        
        // The success flag is ignored, so the login outcome changes nothing in this scene.
        MonoSingleton<LoginManager>.Instance.Login(success =>
        {
        });
       
    }

    IEnumerator DelayedStart()
    {
        yield return null;
    }

    #endregion

    /**
     * Scene Changer
     */
    public void GotoInGameScene()
    {
        // useLoadingScene defaults to true, so the game scene is reached through the loading scene
        // in additive mode.
        ChangeScene(SCENE_TYPE.InGameScene);
    }

}
