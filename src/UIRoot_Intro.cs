/*
 * Intro UI root. It tints the main camera with the current color from ColorManager and forwards
 * the lobby transition to its IntroScene owner.
 */
using UnityEngine;

public class UIRoot_Intro : UIRoot_Base
{
    /// <summary>
    /// A direct cast, which throws if the owner is not an IntroScene.
    /// </summary>
    public IntroScene _SceneOwner
    {
        get { return (IntroScene)_sceneOwner; }
    }

    private void Awake()
    {
        InitComponets();
    }

    private void Start()
    {
        Camera.main.backgroundColor = MonoSingleton<ColorManager>.Instance.CurrentColor;
    }

    public void GotoLobbyScene()
    {
        _SceneOwner.GotoLobbyScene();
    }



}
