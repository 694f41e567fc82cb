/*
 * Intermediate scene that reads the destination scene name from PlayerPrefs and runs the manager's
 * asynchronous load coroutine against this scene's loading UI. Unlike the other scenes, its Awake
 * does not initialize global data.
 */
using System.Collections;
using Custom;
using UnityEngine;

public class LoadingScene : BaseScene
{
    #region Get Method

    public UIRoot_Loading _uiRoot_Loading
    {
        get { return (UIRoot_Loading) _uiRoot; }
    }
    #endregion
    
    private void Awake()
    {
        _sceneType = SCENE_TYPE.LoadingScene;
    }

    private void Start()
    {
        // Falls back to InGameScene when the LoadScene key is absent.
        string loadScene = PlayerPrefs.GetString("LoadScene", SCENE_TYPE.InGameScene.ToString());        
        // The coroutine runs on this component, so it stops if this object is destroyed before it
        // finishes.
        StartCoroutine(MonoSingleton<ExtSceneManager>.Instance.GotoSceneAsyncWithLoading(loadScene, _uiRoot_Loading, LOADING_STYLE.Default));
    }

    IEnumerator DelayedStart()
    {
        yield return null;
    }

    /**
     * Scene Changer
     */
    public void GotoInGameScene()
    {
        ChangeScene(SCENE_TYPE.InGameScene);
    }

}
