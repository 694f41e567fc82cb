/*
 * Registers one builder per SCENE_TYPE, each under the enum member's name, which is the same
 * string Host passes to SceneManager.LoadScene. Each builder makes the scene script and its UI
 * root through Root, which links them both ways. It then creates the scene's objects and fills
 * every field the scripts read, copying shared objects from Prefabs, so Prefabs.Build must run
 * first. Buttons are wired to methods by name, and popups that start inactive cannot be clicked
 * until a script activates them. The in-game builder places the player, start platform and
 * game-over zone one above the other.
 */
using UnityEngine;

/// <summary>
/// The four scenes' objects, with every field the scripts use set as the inspector would.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        // ToString on the enum gives the member name, so this registers "IntroScene", and the
        // following lines register "LobbyScene" and the rest.
        Engine.RegisterScene(SCENE_TYPE.IntroScene.ToString(), Intro);
        Engine.RegisterScene(SCENE_TYPE.LobbyScene.ToString(), Lobby);
        Engine.RegisterScene(SCENE_TYPE.LoadingScene.ToString(), Loading);
        Engine.RegisterScene(SCENE_TYPE.InGameScene.ToString(), InGame);
    }

    /// <summary>
    /// The scene object and its UI root, with the UI camera that dialogs attach to.
    /// </summary>
    private static T Root<T>(BaseScene scene) where T : UIRoot_Base
    {
        // The root object is named after its type, for example "UIRoot_Lobby". The scene and the
        // root each get a reference to the other.
        T root = Make.Obj(typeof(T).Name).AddComponent<T>();
        root._sceneOwner = scene;
        scene._uiRoot = root;
        // The UI camera is a child of the root, so dialogs attached to it belong to this scene's
        // UI.
        GameObject camera = Make.Obj("Camera", root.transform);
        camera.AddComponent<Camera>();
        camera.AddComponent<UICamera>();
        return root;
    }

    private static Camera MainCamera(Transform parent = null)
    {
        GameObject go = Make.Obj("Main Camera", parent);
        // The MainCamera tag is what Camera.main looks up.
        go.tag = "MainCamera";
        return go.AddComponent<Camera>();
    }

    private static void Intro()
    {
        UIRoot_Intro root = Root<UIRoot_Intro>(Make.Obj("IntroScene").AddComponent<IntroScene>());
        GameObject logo = Make.Obj("UI_Logo", root.transform);
        // AddState returns the animator, so both states go on one animator. FadeIn lasts 1.5
        // seconds, sending OnSound_FadeIn at 0.1 seconds and OnFinished_FadeIn at its end. FadeOut
        // lasts 1 second.
        Animator animator = logo.AddComponent<Animator>()
            .AddState("UI_Logo_FadeIn", 1.5f, false, (0.1f, "OnSound_FadeIn"), (1.5f, "OnFinished_FadeIn"))
            .AddState("UI_Logo_FadeOut", 1f, false, (0.1f, "OnSound_FadeOut"), (1f, "OnFinished_FadeOut"));
        // Starts disabled, so neither state plays until a script enables the animator. Show prints
        // no anim while it is off.
        animator.enabled = false;
        logo.AddComponent<UI_Logo>()._animator = animator;
        MainCamera();
        Make.Obj("FacebookManager").AddComponent<FacebookManager>();
    }

    private static void Lobby()
    {
        UIRoot_Lobby root = Root<UIRoot_Lobby>(Make.Obj("LobbyScene").AddComponent<LobbyScene>());
        // The same ExitPopup object is assigned again for the in-game root.
        root._exitPopup = Prefabs.ExitPopup;

        UI_Lobby lobby = Make.Child<UI_Lobby>(root.transform, "UI_Lobby");
        Transform t = lobby.transform;
        root._uiLobby = lobby;
        lobby._bgImage = Make.Child<UISprite>(t, "BG");
        lobby._uiGoldCount = Make.Label(t, "GoldCount");
        lobby._characterAnimator = Make.Child<Animator>(t, "Character");
        lobby._characterImage = Make.Child<UI2DSprite>(t, "CharacterImage");
        lobby._characterName = Make.Label(t, "CharacterName");
        Make.Button(t, "Btn_Character", lobby, "OnClick_Character");
        Make.Button(t, "Btn_Settings", lobby, "OnClick_Settings");
        Make.Button(t, "Btn_CheatGold", lobby, "OnClick_CheatGold");
        // The field name _uiButtomGrid is used as it stands.
        lobby._uiButtomGrid = Make.Child<UIGrid>(t, "BottomGrid");
        Transform grid = lobby._uiButtomGrid.transform;
        Make.Button(grid, "Btn_Ranking", lobby, "OnClick_Ranking");
        // Of the grid buttons, only the achievement and no-ads buttons are kept in fields.
        lobby._achievementButton = Make.Button(grid, "Btn_Achievement", lobby, "OnClick_Achievement").gameObject;
        Make.Button(grid, "Btn_Facebook", lobby, "OnClick_Facebook");
        Make.Button(grid, "Btn_Review", lobby, "OnClick_Review");
        lobby._noAdsButton = Make.Button(grid, "Btn_NoAds", lobby, "OnClick_NoAds").gameObject;

        UI_CharacterPopup popup = Make.Child<UI_CharacterPopup>(t, "UI_CharacterPopup");
        lobby._uiCharacterPopup = popup;
        popup._uiLobby = lobby;
        // The item and purchase prefabs are the objects built in Prefabs and are not copied here.
        popup._characterItem = Prefabs.CharacterItem;
        popup._purchaseCharacter = Prefabs.PurchaseCharacter;
        GameObject scrollView = Make.Obj("ScrollView", popup.transform);
        scrollView.AddComponent<UIScrollView>();
        popup._uiGrid = Make.Child<UIGrid>(scrollView.transform, "Grid");
        popup._characterActive = Make.Obj("CharacterActive", popup.transform);
        // The active character's animator is on CharacterActive itself, not on a child.
        popup._characterAnimator = popup._characterActive.AddComponent<Animator>();
        popup._characterDisable = Make.Obj("CharacterDisable", popup.transform);
        popup._characterDisable_Image = Make.Child<UI2DSprite>(popup._characterDisable.transform, "DisableImage");
        Make.Button(popup._characterDisable.transform, "Btn_Purchase", popup, "OnClick_Purchase");
        popup._characterName = Make.Label(popup.transform, "CharacterName");
        popup._ownedGold = Make.Label(popup.transform, "OwnedGold");
        Make.Button(popup.transform, "Btn_CharacterClose", popup, "OnClick_Close");

        // Created inactive, so its buttons stay hidden from click and show until the popup is
        // activated.
        UI_SettingsPopup settings = Make.Child<UI_SettingsPopup>(root.transform, "UI_SettingsPopup", false);
        root._uiSettingsPopup = settings;
        Transform s = settings.transform;
        settings._BGMButton_On = Make.Button(s, "Btn_BGM_On", settings, "OnClick_BGM_On").gameObject;
        settings._BGMButton_Off = Make.Button(s, "Btn_BGM_Off", settings, "OnClick_BGM_Off").gameObject;
        settings._SFXButton_On = Make.Button(s, "Btn_SFX_On", settings, "OnClick_SFX_On").gameObject;
        settings._SFXButton_Off = Make.Button(s, "Btn_SFX_Off", settings, "OnClick_SFX_Off").gameObject;
        Make.Button(s, "Btn_SettingsAchievement", settings, "OnClick_Achievement");
        Make.Button(s, "Btn_SettingsRanking", settings, "OnClick_Ranking");
        Make.Button(s, "Btn_OtherGames", settings, "OnClick_OtherGames");
        Make.Button(s, "Btn_Restore", settings, "OnClick_Restore");
        Make.Button(s, "Btn_SettingsClose", settings, "OnClick_Close");

        UI_StartPopup start = Make.Child<UI_StartPopup>(root.transform, "UI_StartPopup");
        start._uiRoot = root;
        // The start button is a child of the start popup and targets UI_StartPopup, but its
        // reference is stored on the lobby.
        lobby._startButton = Make.Button(start.transform, "Btn_Start", start, "OnClick_Start").gameObject;
        Make.Button(start.transform, "Btn_StartRanking", start, "OnClick_Ranking");
        Make.Button(start.transform, "Btn_StartReview", start, "OnClick_Review");
        Make.Button(start.transform, "Btn_StartNoAds", start, "OnClick_NoAds");
        Make.Button(start.transform, "Btn_StartShare", start, "OnClick_Share");

        Make.Obj("RateMyAppAdvanced").AddComponent<RateMyAppAdvanced>();
    }

    private static void Loading()
    {
        UIRoot_Loading root = Root<UIRoot_Loading>(Make.Obj("LoadingScene").AddComponent<LoadingScene>());
        // All four loading UIs start inactive. Each state name is built from the object name, for
        // example "UI_Loading_Alpha_FadeIn".
        root._uiLoading_Default = LoadingUI(root.transform, "UI_Loading_Default");
        root._uiLoading_Alpha = LoadingUI(root.transform, "UI_Loading_Alpha");
        root._uiLoading_CenterMask = LoadingUI(root.transform, "UI_Loading_CenterMask");
        root._uiLoading_CircleMask = LoadingUI(root.transform, "UI_Loading_CircleMask");
    }

    private static UI_Loading LoadingUI(Transform parent, string name)
    {
        GameObject go = Make.Obj(name, parent, false);
        // Each fade lasts 0.5 seconds and sends its finish event at 0.5 seconds.
        go.AddComponent<Animator>()
            .AddState(name + "_FadeIn", 0.5f, false, (0.5f, "OnFinished_FadeIn"))
            .AddState(name + "_FadeOut", 0.5f, false, (0.5f, "OnFinished_FadeOut"));
        return go.AddComponent<UI_Loading>();
    }

    private static void InGame()
    {
        UIRoot_InGame root = Root<UIRoot_InGame>(Make.Obj("InGameScene").AddComponent<InGameScene>());
        root._exitPopup = Prefabs.ExitPopup;
        root._uiGoldCount = Make.Label(root.transform, "GoldCount");

        // Starts inactive. Ready lasts 1 second and Start lasts 0.5 seconds, and each sends its
        // finish event at its end.
        GameObject start = Make.Obj("UI_InGameStart", root.transform, false);
        start.AddComponent<Animator>()
            .AddState("UI_InGameStart_Ready", 1f, false, (1f, "OnFinished_Ready"))
            .AddState("UI_InGameStart_Start", 0.5f, false, (0.5f, "OnFinished_Start"));
        root._uiInGameStart = start.AddComponent<UI_InGameStart>();
        root._uiResult = Result(root.transform);

        GameObject player = Make.Obj("Player");
        player.tag = "Player";
        // The player's 0.6 box spans y −1.5 to −0.9. The start platform at −2 with height 0.4 tops
        // out at −1.8, so the player falls 0.3 onto it. The game-over zone at −3.44 with height 2
        // spans −4.44 to −2.44, just below the platform's bottom at −2.2.
        player.transform.position = Vector3.down * 1.2f;
        Make.Box(player, 0.6f, 0.6f);
        PlayerObject playerObject = player.AddComponent<PlayerObject>();
        playerObject._rigidbody = player.AddComponent<Rigidbody2D>();
        // Gravity is four times the default for this body.
        playerObject._rigidbody.gravityScale = 4f;
        playerObject._animator = player.AddComponent<Animator>();
        playerObject._jumpEffect = Prefabs.JumpEffect;
        playerObject._landingEffect = Prefabs.LandingEffect;
        player.AddComponent<PlayerController>()._playerObject = playerObject;

        CameraManager cameras = Make.Obj("CameraManager").AddComponent<CameraManager>();
        // The main camera is a child of CameraManager, and the player is its follow target.
        cameras._mainCamera = MainCamera(cameras.transform);
        cameras._followTarget = player.transform;
        Transform view = cameras._mainCamera.transform;
        // The game-over text and score objects are children of the camera, so they move with it.
        cameras._gameOverText = Make.Label(view, "GameOverText", "GAME OVER").gameObject;
        cameras._uiPlayScore = Make.Obj("UI_PlayScore", view);
        // The in-game root writes the score through this TextMesh, and show prints its text.
        root._playScore = cameras._uiPlayScore.AddComponent<TextMesh>();
        cameras._uiGameOver_Top = Make.Obj("UI_GameOver_Top", view);
        cameras._uiGameOver_Bottom = Make.Obj("UI_GameOver_Bottom", view);
        cameras._uiGameOver_Bottom_Top = Make.Child<SpriteRenderer>(cameras._uiGameOver_Bottom.transform, "Top");
        cameras._uiGameOver_Bottom_Main = Make.Child<SpriteRenderer>(cameras._uiGameOver_Bottom.transform, "Main");

        TrapManager traps = Make.Obj("TrapManager").AddComponent<TrapManager>();
        traps._gold = Prefabs.Gold;
        traps._trapPrefabs = Prefabs.Traps;
        // Traps are parented here, and the start trap sits beside them under TrapManager.
        traps._trapParent = Make.Obj("Traps", traps.transform);
        traps._startTrap = Make.Obj("StartTrap", traps.transform);
        traps._startTrap.transform.position = Vector3.down * 2f;
        Make.Box(traps._startTrap, 2f, 0.4f);
        traps._gameOverZone = Make.Obj("GameOverZone", traps.transform);
        // Tagged GameOver and made a trigger, so overlapping it does not stop a fall.
        traps._gameOverZone.tag = "GameOver";
        traps._gameOverZone.transform.position = Vector3.down * 3.44f;
        Make.Box(traps._gameOverZone, 10f, 2f, true);
    }

    private static UI_Result Result(Transform parent)
    {
        // The result panel starts inactive.
        GameObject go = Make.Obj("UI_Result", parent, false);
        Transform t = go.transform;
        UI_Result result = go.AddComponent<UI_Result>();
        // UI_Result uses AddState's defaults for its remaining arguments, with no events given.
        // UI_Result_Restart sends Restart at its 0.5-second end.
        result._animator = go.AddComponent<Animator>()
            .AddState("UI_Result", 0.5f)
            .AddState("UI_Result_Restart", 0.5f, false, (0.5f, "Restart"));
        result._uiOwnedGold = Make.Label(t, "OwnedGold");
        result._playScore = Make.Label(t, "PlayScore");
        result._bestScore = Make.Label(t, "BestScore");
        result._playGold = Make.Label(t, "PlayGold");
        result._continue = Make.Obj("Continue", t);
        Make.Button(result._continue.transform, "Btn_Continue", result, "OnClick_Continue");
        Make.Button(result._continue.transform, "Btn_NoThanks", result, "OnClick_NoThanks");
        result._rewardButton = Make.Obj("Reward", t);
        result._rewardButton_Active = Make.Button(result._rewardButton.transform, "Btn_Reward", result, "OnClick_Reward").gameObject;
        result._rewardButton_Disable = Make.Obj("RewardDisabled", result._rewardButton.transform);
        result._restartButton = Make.Button(t, "Btn_Restart", result, "OnClick_Restart").gameObject;
        result._uiButtomGrid = Make.Child<UIGrid>(t, "BottomGrid");
        Transform grid = result._uiButtomGrid.transform;
        Make.Button(grid, "Btn_Home", result, "OnClick_Home");
        // This name also exists in the lobby grid. Each is in a different scene.
        Make.Button(grid, "Btn_Ranking", result, "OnClick_Ranking");
        Make.Button(grid, "Btn_Achievement", result, "OnClick_Achievement");
        Make.Button(grid, "Btn_Share", result, "OnClick_Share");
        Make.Button(grid, "Btn_Review", result, "OnClick_Review");
        result._facebookButton = Make.Button(grid, "Btn_Facebook", result, "OnClick_Facebook").gameObject;
        result._noAdsButton = Make.Button(grid, "Btn_NoAds", result, "OnClick_NoAds").gameObject;
        return result;
    }
}
