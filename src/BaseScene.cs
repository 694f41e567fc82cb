/*
 * Base component for each scene. A subclass records its scene type, the inspector supplies its UI
 * root, and scene changes go through the shared ExtSceneManager singleton.
 */
using Custom;
using UnityEngine;
using UnityEngine.SceneManagement;

public class BaseScene : MonoBehaviour
{
    #region Variable
    protected SCENE_TYPE _sceneType;    //Type of Scene
    #endregion
    
    #region Public Variable    
    public UIRoot_Base _uiRoot;		//UI Scene Root
    #endregion
    
    #region Get Method   
    //Access to Scene information
    public SCENE_TYPE GetSceneType()
    {
        return _sceneType;
    }

    public void ChangeScene(SCENE_TYPE sceneType, bool useLoadingScene = true)
    {
        // With a loading scene the target is loaded additively. Without one, it replaces the
        // current scene outright (Single).
        LoadSceneMode loadSceneMode = useLoadingScene ? LoadSceneMode.Additive : LoadSceneMode.Single;
        // The enum member's name is what is passed as the scene name.
        MonoSingleton<ExtSceneManager>.Instance.GotoScene(sceneType.ToString(), loadSceneMode, useLoadingScene); 
    }
    #endregion
    
}
