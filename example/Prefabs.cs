/*
 * Builds in code the objects a scene file would hold. Make wraps creating, parenting and
 * activating objects and adding components. Prefabs.Build creates every prefab. It registers some
 * with Engine under the resource paths the scripts load, and stores the rest in static fields that
 * the scene builders copy later. For that reason Build must run before any scene is built. Buttons
 * are wired by target and method name, so a click reaches the script through the name alone.
 */
using System.Linq;
using UnityEngine;

/// <summary>
/// Small helpers to build objects as the editor would have; art is blank.
/// </summary>
public static class Make
{
    /// <summary>
    /// SetParent with false keeps the local transform, so a new child sits at its parent's origin.
    /// Activation is applied last, and an object made inactive cannot be found by click or listed
    /// by show.
    /// </summary>
    public static GameObject Obj(string name, Transform parent = null, bool active = true)
    {
        var go = new GameObject(name);
        if (parent != null)
        {
            go.transform.SetParent(parent, false);
        }
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// Creates a named child object and returns only the added component. The caller reaches the
    /// object through the component's gameObject.
    /// </summary>
    public static T Child<T>(Transform parent, string name, bool active = true) where T : Component
    {
        return Obj(name, parent, active).AddComponent<T>();
    }

    public static UILabel Label(Transform parent, string name, string text = "")
    {
        UILabel label = Child<UILabel>(parent, name);
        label.text = text;
        return label;
    }

    /// <summary>
    /// A button whose OnClick calls the method on the target; `click NAME` finds it by name.
    /// </summary>
    public static UIButton Button(Transform parent, string name, MonoBehaviour target, string method, bool active = true)
    {
        // The active flag lets a button start hidden, like Btn_TapBox, so it cannot be clicked
        // until something activates it.
        UIButton button = Child<UIButton>(parent, name, active);
        button.target = target;
        button.method = method;
        return button;
    }

    public static BoxCollider2D Box(GameObject go, float width, float height, bool isTrigger = false)
    {
        // Triggers are used for gold and the game-over zone. Platforms keep isTrigger false so
        // they can be stood on.
        BoxCollider2D box = go.AddComponent<BoxCollider2D>();
        box.size = new Vector2(width, height);
        box.isTrigger = isTrigger;
        return box;
    }

    public static GameObject Effect(string name, float lifetime)
    {
        GameObject go = Obj(name);
        // Each effect is a root object with a particle system of the given lifetime and an
        // AutoDestroyParticle.
        go.AddComponent<ParticleSystem>().startLifetime = lifetime;
        go.AddComponent<AutoDestroyParticle>();
        return go;
    }
}

/// <summary>
/// The prefabs, built before any scene is loaded, registered under the paths the scripts load and
/// held for the scenes' prefab fields.
/// </summary>
public static class Prefabs
{
    /// <summary>
    /// These stay null until Build runs. Scene builders read them, so the same prefab object is
    /// shared by every scene that uses it.
    /// </summary>
    public static GameObject CharacterItem, PurchaseCharacter, ExitPopup, JumpEffect, LandingEffect, Gold;
    public static GameObject[] Traps;

    public static void Build()
    {
        GameObject audio = Make.Obj("AudioController");
        audio.AddComponent<AudioController>();
        // Each path must match, character for character, the string the loading script passes.
        Engine.RegisterPrefab("Prefab/Sound/AudioController", audio);

        Engine.RegisterPrefab("Prefab/UI/Dialog/UI_DialogAlert", DialogAlert());
        Engine.RegisterPrefab("Prefab/UI/Dialog/UI_DialogSelect", DialogSelect());

        GameObject waiting = Make.Obj("UI_Waiting");
        Make.Label(waiting.transform, "Label", "Please wait...");
        // This one is registered under a "Prefabs/" path, unlike the "Prefab/" paths around it.
        Engine.RegisterPrefab("Prefabs/UI/UI_Waiting", waiting);

        Engine.RegisterPrefab("Prefab/FX/FX_NewCharacter", Make.Effect("FX_NewCharacter", 1f));
        Engine.RegisterPrefab("Prefab/FX/FX_TwinkleGroup", Make.Effect("FX_TwinkleGroup", 1f));

        CharacterItem = Make.Obj("CharacterItem");
        UI_CharacterItem item = CharacterItem.AddComponent<UI_CharacterItem>();
        // The button sits on the item itself, so a click on "CharacterItem" calls OnClick_Select
        // on the same object's UI_CharacterItem.
        CharacterItem.AddComponent<UIButton>().target = item;
        CharacterItem.GetComponent<UIButton>().method = "OnClick_Select";
        item._image = Make.Child<UI2DSprite>(CharacterItem.transform, "Image");
        item._name = Make.Label(CharacterItem.transform, "Name");
        // The selection marker starts hidden.
        item._select = Make.Obj("Selected", CharacterItem.transform, false);

        PurchaseCharacter = PurchasePopup();

        ExitPopup = Make.Obj("UI_ExitPopup");
        UI_ExitPopup exit = ExitPopup.AddComponent<UI_ExitPopup>();
        Make.Label(ExitPopup.transform, "Message", "Exit the game?");
        // Both buttons call back into the popup's own UI_ExitPopup.
        Make.Button(ExitPopup.transform, "Btn_Exit", exit, "OnClick_Exit");
        Make.Button(ExitPopup.transform, "Btn_ExitClose", exit, "OnClick_Close");

        JumpEffect = Make.Effect("FX_Jump", 0.3f);
        LandingEffect = Make.Effect("FX_Landing", 0.3f);

        Gold = Make.Obj("Gold");
        Make.Box(Gold, 0.6f, 0.6f, true);
        // Gold is a 0.6×0.6 trigger. Its hit effect is a separate root object, not a child of the
        // gold.
        Gold.AddComponent<InGameGold>()._hitEffect = Make.Effect("FX_GoldHit", 0.5f);

        // Range(1, 13) yields 1 through 13, so Traps[0] is Trap_01 and Traps[12] is Trap_13.
        Traps = Enumerable.Range(1, 13).Select(Trap).ToArray();
    }

    private static GameObject DialogAlert()
    {
        GameObject root = Make.Obj("UI_DialogAlert");
        UI_DialogAlert alert = root.AddComponent<UI_DialogAlert>();
        alert._messageLabel = Make.Label(root.transform, "Message");
        alert._noButton = Make.Button(root.transform, "Btn_AlertOK", alert, "OnClose");
        // The OK label also gets UILocalize, like the Yes and No labels of the select dialog.
        Make.Label(alert._noButton.transform, "Label", "OK").gameObject.AddComponent<UILocalize>();
        return root;
    }

    private static GameObject DialogSelect()
    {
        GameObject root = Make.Obj("UI_DialogSelect");
        UI_DialogSelect select = root.AddComponent<UI_DialogSelect>();
        select._messageLabel = Make.Label(root.transform, "Message");
        select._yesButton = Make.Button(root.transform, "Btn_Yes", select, "OnClick_Yes");
        select._yesLabel = Make.Label(select._yesButton.transform, "Label", "Yes");
        select._yesLabel.gameObject.AddComponent<UILocalize>();
        select._noButton = Make.Button(root.transform, "Btn_No", select, "OnClick_No");
        select._noLabel = Make.Label(select._noButton.transform, "Label", "No");
        select._noLabel.gameObject.AddComponent<UILocalize>();
        return root;
    }

    private static GameObject PurchasePopup()
    {
        GameObject root = Make.Obj("UI_PurchaseCharacter");
        // The drop state plays once for 1 second. It sends OnDropSound at 0.3 seconds and
        // OnFinished_StartAnimation at 1 second, each as a time and method pair.
        root.AddComponent<Animator>().AddState("UI_PurchaseCharacter_Drop", 1f, false, (0.3f, "OnDropSound"), (1f, "OnFinished_StartAnimation"));
        UI_PurchaseCharacter popup = root.AddComponent<UI_PurchaseCharacter>();
        // The tap box starts inactive, so "click Btn_TapBox" fails until the popup activates it.
        popup._tapTrigger = Make.Button(root.transform, "Btn_TapBox", popup, "OnClick_Tap", false).gameObject;
        popup._newCharacterEffect = Make.Effect("FX_BoxOpen", 1f);
        popup._imageHighlight = Make.Obj("ImageHighlight", root.transform, false);
        popup._imageTransform = Make.Obj("BoxImage", root.transform).transform;
        popup._newCharacterImage = Make.Child<UI2DSprite>(root.transform, "NewCharacterImage");
        popup._uiCharacterName = Make.Label(root.transform, "NewCharacterName");
        popup._twinkle = Make.Obj("Twinkle", root.transform);
        popup._finger = Make.Obj("Finger", root.transform);
        return root;
    }

    /// <summary>
    /// A trap: its animation loops and sends the trap sounds; the child platform is what is landed on.
    /// </summary>
    private static GameObject Trap(int number)
    {
        // D2 pads the number: 3 gives "Trap_03" and 12 gives "Trap_12".
        GameObject root = Make.Obj(string.Format("Trap_{0:D2}", number));
        root.AddComponent<Animator>().AddState("Trap_Loop", 1f, true, (0.2f, "OnTrapSound_1"), (0.5f, "OnTrapSound_2"), (0.8f, "OnTrapSound_3"));
        Trap trap = root.AddComponent<Trap>();
        // Only traps 3 to 13 get a move sound name, and it is not padded: number 5 gives
        // "Trap_5_Move". Traps 1 and 2 keep the field's default.
        if (number > 2)
        {
            trap._trapSound_1 = "Trap_" + number + "_Move";
        }
        GameObject platform = Make.Obj("Platform", root.transform);
        // The platform is a solid 2×0.4 box carrying TrapCollider.
        Make.Box(platform, 2f, 0.4f);
        platform.AddComponent<TrapCollider>();
        return root;
    }
}
