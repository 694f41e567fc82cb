/*
 * In-game UI root. On Start it registers itself as InGameManager's UI root, hides the result and
 * start panels, and fills the score and gold labels. It shows the start panel after 1.3 seconds.
 * The game manager then drives it through RefreshScore, RefreshGold, Restart and ShowGameResult.
 * Escape opens one exit popup once the game state is past Started.
 */
using UnityEngine;
using System.Collections;

public class UIRoot_InGame : UIRoot_Base
{
    public GameObject   _exitPopup;
    public UI_InGameStart _uiInGameStart;
    public UI_Result    _uiResult;
    public TextMesh     _playScore;
    public UILabel      _uiGoldCount;

    /// <summary>
    /// A direct cast, so an owner of any other scene type throws InvalidCastException.
    /// </summary>
    public InGameScene _SceneOwner
    {
        get { return (InGameScene)_sceneOwner; }
    }

    private void Awake()
    {
        InitComponets();
    }

    private void Start()
    {
        // Other code reaches this root through InGameManager, so this assignment must happen
        // before the manager calls back.
        MonoSingleton<InGameManager>.Instance._uiRoot = this;
        _uiResult.gameObject.SetActive(false);
        _uiInGameStart.gameObject.SetActive(false);
        StartCoroutine(DelayedStart());
        Reset();
    }

    public IEnumerator DelayedStart()
    {
        yield return new WaitForSeconds(1.3f);
        _uiInGameStart.gameObject.SetActive(true);
    }

    //============================================================
    private void Update()
    {
        // Relies on the order of the INGAME_STATE values: Started and every state before it ignore
        // Escape.
        if(MonoSingleton<InGameManager>.Instance._inGameState <= INGAME_STATE.Started)
        {
            return;
        }

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // The search keeps a second exit popup from stacking on an open one.
            if (FindObjectOfType<UI_ExitPopup>() != null)
            {
                return;
            }
            NGUITools.AddChild(gameObject, _exitPopup);
        }
    }

    public void Reset()
    {
        _playScore.text = MonoSingleton<InGameManager>.Instance.GetPlayScore().ToString();
        _uiGoldCount.text = MonoSingleton<GameGlobal>.Instance._userInfo.gold.ToString();
    }

    public void Restart()
    {
        _uiInGameStart.gameObject.SetActive(true);
    }

    public void RefreshScore()
    {
        _playScore.text = MonoSingleton<InGameManager>.Instance.GetPlayScore().ToString();
    }

    public void RefreshGold()
    {
        _uiGoldCount.text = MonoSingleton<GameGlobal>.Instance._userInfo.gold.ToString();
    }

    public void ShowGameResult()
    {
        // The panel is activated before Init, because Init plays the panel's animator.
        _uiResult.gameObject.SetActive(true);
        _uiResult.Init();

    }

    public void GotoLobbyScene()
    {
        _sceneOwner.ChangeScene(SCENE_TYPE.LobbyScene, true);
    }

}
