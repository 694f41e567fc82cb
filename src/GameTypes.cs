/// <summary>
/// Each name is the name of its scene.
/// </summary>
public enum SCENE_TYPE
{
    IntroScene,
    LobbyScene,
    LoadingScene,
    InGameScene,
}

/// <summary>
/// The order matters: UIRoot_InGame ignores Escape while the state is Started or before.
/// </summary>
public enum INGAME_STATE
{
    Ready,
    Started,
    Playing,
    GameOver,
}

public enum LOADING_STYLE
{
    Default,
    CenterMask,
    CircleMask,
}
