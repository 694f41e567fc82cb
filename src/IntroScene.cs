/*
 * Intro scene controller. Awake records the IntroScene type and initializes global data, and
 * GotoLobbyScene switches straight to the lobby without a loading scene.
 */
using System.Collections;
using Custom;
using UnityEngine;


public class IntroScene : BaseScene
{
    #region Get Method

    /// <summary>
    /// Casts the inherited UI root to the intro root type; throws if a different root type is
    /// assigned.
    /// </summary>
    public UIRoot_Intro _uiRoot_Lobby
    {
        get { return (UIRoot_Intro) _uiRoot; }
    }
    #endregion
    
    #region DelayedStart

    /// <summary>
    /// Initialize data In Awake.
    /// </summary>
    private void Awake()
    {
        _sceneType = SCENE_TYPE.IntroScene;

        // Initialize Global Data&EventHandlers
        MonoSingleton<GameGlobal>.Instance.Initialize();
    }


    private void Start()
    {
        
    }

    IEnumerator DelayedStart()
    {
        yield return null;
    }

    #endregion

    /**
     * Scene Changer
     */
    public void GotoLobbyScene()
    {
        // Passing false selects LoadSceneMode.Single and skips the loading scene.
        ChangeScene(SCENE_TYPE.LobbyScene, false);
    }

}
