/*
 * Singleton that switches scenes and tracks the active scene's BaseScene. GotoScene either loads a
 * scene at once or stores the target name under the LoadScene PlayerPrefs key and loads
 * LoadingScene additively. GotoSceneAsyncWithLoading chains coroutines: fade in, load the target
 * additively, unload the previous scene, make the target active, fade out, then unload
 * LoadingScene.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using Custom;

public class ExtSceneManager : MonoSingleton<ExtSceneManager>
{
    /// <summary>
    /// Only GotoScene sets this, and the async path unloads whatever it holds. A default Scene has
    /// no name, so its unload is skipped.
    /// </summary>
    public Scene _previousScene;

    public Scene CurrentScene
    {
        get
        {
            return SceneManager.GetActiveScene();
        }
    }

    public BaseScene CurrentBaseScene { get; private set; }

    /// <summary>
    /// Finds the BaseScene lazily. The active scene must have a root object with a BaseScene,
    /// because the lookup result is used without a null check.
    /// </summary>
    public SCENE_TYPE CurrentSceneType
    {
        get
        {
            if (CurrentBaseScene == null)
            {
                CurrentBaseScene = GetCurrentBaseScene();
            }

            return CurrentBaseScene.GetSceneType();
        }
    }

    public void GotoScene(string sceneName, LoadSceneMode mode, bool useLoadingScene)
    {
        _previousScene = CurrentScene;

        if (useLoadingScene)
        {
            PlayerPrefs.SetString("LoadScene", sceneName);
            SceneManager.LoadScene(SCENE_TYPE.LoadingScene.ToString(), LoadSceneMode.Additive);
        }
        else
        {
            SceneManager.LoadScene(sceneName, mode);
        }

        CurrentBaseScene = GetCurrentBaseScene();
    }

    public IEnumerator GotoSceneAsyncWithLoading(string sceneName, UIRoot_Loading uiRoot, LOADING_STYLE loadingStyle = LOADING_STYLE.Default)
    {
        yield return new WaitForSeconds(0.1f);

        uiRoot.FadeIn(loadingStyle, () =>
        {
            StartCoroutine(OnFinished_FadeIn(sceneName, uiRoot));
        });

        AudioController.Play("Transition_in");
    }

    private IEnumerator OnFinished_FadeIn(string sceneName, UIRoot_Loading uiRoot)
    {
        // Waits for the whole load and unload, then 0.5 seconds more, before fading out.
        yield return StartCoroutine(LoadSceneAsync(sceneName));
        yield return new WaitForSeconds(0.5f);

        uiRoot.FadeOut(() =>
            {
                StartCoroutine(OnFinished_FadeOut());
            });
        AudioController.Play("Transition_Out");
    }

    private IEnumerator OnFinished_FadeOut()
    {
        yield return new WaitForSeconds(1.0f);
        // Runs one second after fade-out starts and removes the additive loading scene.
        SceneManager.UnloadSceneAsync(SCENE_TYPE.LoadingScene.ToString());
    }

    private IEnumerator LoadSceneAsync(string sceneName)
    {
        // The load is awaited, so the new scene is loaded when SetActiveScene runs.
        yield return SceneManager.LoadSceneAsync(sceneName, LoadSceneMode.Additive);

        if (string.IsNullOrEmpty(_previousScene.name) == false)
        {
            UnityEngine.Debug.Log("UnLoadScene : " + _previousScene.name);
            yield return SceneManager.UnloadSceneAsync(_previousScene.name);
        }

        // SetActiveScene makes CurrentScene, and so GetCurrentBaseScene, see the new scene instead
        // of the scene that stayed active during the additive load.
        SceneManager.SetActiveScene(SceneManager.GetSceneByName(sceneName));
        CurrentBaseScene = GetCurrentBaseScene();
    }

    /// <summary>
    /// Searches only the root objects of the active scene and returns the first BaseScene found, or
    /// null.
    /// </summary>
    private BaseScene GetCurrentBaseScene()
    {
        BaseScene retBaseScene = null;

        GameObject[] rootGameObjects = CurrentScene.GetRootGameObjects();
        foreach (GameObject rootObject in rootGameObjects)
        {
            BaseScene baseScene = rootObject.GetComponent<BaseScene>();
            if (baseScene != null)
            {
                retBaseScene = baseScene;
                break;
            }
        }

        return retBaseScene;
    }
}
