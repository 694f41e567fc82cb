using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using RalraRix;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;
using Object = UnityEngine.Object;

public class PublicCallTests
{
    /// <summary>
    /// Every test here starts from a fresh save with the lobby loaded.
    /// </summary>
    private static Session Lobby()
    {
        var game = new Session();
        game.ToLobby();
        return game;
    }

    [Fact]
    public void J11_AlertAndSelectDialogsRunTheirCallbacks()
    {
        var game = Lobby();
        var calls = new List<string>();
        // Each callback appends to calls, so the final order closed, yes, no shows that each
        // dialog ran only the callback of the button pressed.
        UI_Dialog.CreateAlert("Hello there", () => calls.Add("closed"));
        Assert.Contains("Message \"Hello there\"", game.Run("show"));
        game.Run("click Btn_AlertOK");
        UI_Dialog.CreateSelect("Sure?", () => calls.Add("yes"), () => calls.Add("no"));
        game.Run("click Btn_Yes");
        UI_Dialog.CreateSelect("Really?", () => calls.Add("yes"), () => calls.Add("no"));
        Assert.Contains("Message \"Really?\"", game.Run("show"));
        string after = game.Run("click Btn_No", "show");
        Assert.Equal(new[] { "closed", "yes", "no" }, calls);
        Assert.DoesNotContain("UI_Dialog", after);
    }

    /// <summary>
    /// Property names match the table's header row and their types match its type row, which is how
    /// LoadTable fills them in the checks below.
    /// </summary>
    public class Unit
    {
        public int id { get; set; }
        public string name { get; set; }
        public double score { get; set; }
        public float ratio { get; set; }
    }

    /// <summary>
    /// Tables are encrypted with this key before CSVReader reads them, so the reads below succeed
    /// only when it matches the key the reader decrypts with.
    /// </summary>
    private const string Key = "REPLACE_WITH_32_CHAR_AES_KEY____";

    /// <summary>
    /// Writes the encrypted text to Resources/TestTables/name.txt under the test's base folder and
    /// returns the path relative to Resources without the extension, the form CSVReader.Read takes.
    /// </summary>
    private static string WriteTable(string name, string csv)
    {
        string folder = Path.Combine(AppContext.BaseDirectory, "Resources", "TestTables");
        Directory.CreateDirectory(folder);
        File.WriteAllText(Path.Combine(folder, name + ".txt"), AES.AESEncrypt256(csv, Key));
        return "TestTables/" + name;
    }

    [Fact]
    public void J13_CsvReaderReadsTypedCellsAndQuotedCommas()
    {
        // First row names the columns, second gives their types, then data; the blank line is
        // skipped, the quoted cell stays one cell with its quotes, and the last row leaves score
        // and ratio empty, giving three rows.
        string path = WriteTable("Units", "id,name,score,ratio\nint,string,double,float\n1,\"Bob, the first\",2.5,0.5\n\n2,Ann,3,1.5\n3,Cy,,\n");
        List<Dictionary<string, object>> rows = CSVReader.Read(path);
        Assert.Equal(3, rows.Count);
        Assert.Equal(1, rows[0]["id"]);
        Assert.Equal("\"Bob, the first\"", rows[0]["name"]);
        Assert.Equal(2.5, rows[0]["score"]);
        // Ann's score is written as 3 but the type row says double, so it reads as 3.0.
        Assert.Equal(3.0, rows[1]["score"]);

        var units = new List<Unit>();
        CSVReader.LoadTable(path, units);
        Assert.Equal(new[] { "\"Bob, the first\"", "Ann", "Cy" }, units.Select(u => u.name));
        Assert.Equal(1.5f, units[1].ratio);
        // Cy's empty score cell leaves the property at its default 0.0.
        Assert.Equal(0.0, units[2].score);

        // A device whose locale writes decimals with a comma reads the table's points all the same.
        CultureInfo culture = CultureInfo.CurrentCulture;
        // The invariant culture is cloned because its own NumberFormat is read-only; with comma
        // decimals and dot grouping, "2.5" read in the current culture would not give 2.5.
        var comma = (CultureInfo)CultureInfo.InvariantCulture.Clone();
        comma.NumberFormat.NumberDecimalSeparator = ",";
        comma.NumberFormat.NumberGroupSeparator = ".";
        CultureInfo.CurrentCulture = comma;
        try
        {
            rows = CSVReader.Read(path);
            Assert.Equal(2.5, rows[0]["score"]);
            // The ratio column is typed float, so the cell reads as 0.5f; the finally block puts
            // the culture back so later tests parse normally.
            Assert.Equal(0.5f, rows[0]["ratio"]);
        }
        finally
        {
            CultureInfo.CurrentCulture = culture;
        }
    }

    [Fact]
    public void J13_EachBlockOfRowsIsItsOwnTable()
    {
        // Rows split into three tables with 2, 1 and 2 rows: (1,1,a) and (1,2,b) share stage 1,
        // (2,1,c) starts a new one on the stage change, and the blank line ends it before (3,1,d)
        // and (3,2,e).
        string path = WriteTable("Stages", "stage,id,name\nint,int,string\n1,1,a\n1,2,b\n2,1,c\n\n3,1,d\n3,2,e\n");
        List<Dictionary<string, Dictionary<string, object>>> tables = CSVReader.ReadMulti(path);
        Assert.Equal(new[] { 2, 1, 2 }, tables.Select(t => t.Count));
        // Inside a table, rows are keyed by their id as a string, so "2" finds row e.
        Assert.Equal("e", tables[2]["2"]["name"]);

        var multi = new List<List<Unit>>();
        CSVReader.LoadMultiTable(path, multi);
        // LoadMultiTable splits the same way, giving one list of units per table.
        Assert.Equal(new[] { "1,2", "1", "1,2" }, multi.Select(t => string.Join(",", t.Select(u => u.id))));
    }

    [Fact]
    public void J14_EffectsArePooledOrDestroyedByThemselves()
    {
        var game = Lobby();
        // The prefab sits under an inactive parent, so FindObjectOfType, which skips inactive
        // objects, finds only the copy CreateEffect makes; that copy is named without a "(Clone)"
        // suffix.
        var prefab = new GameObject("FX_Pooled", typeof(AutoHide));
        prefab.transform.parent = new GameObject("Prefabs").transform;
        prefab.transform.parent.gameObject.SetActive(false);
        EffectManager.Instance.CreateEffect(prefab, Vector3.up);
        AutoHide first = Object.FindObjectOfType<AutoHide>();
        Assert.Equal("FX_Pooled", first.name);
        // OnAutoHide deactivates the effect, and the next CreateEffect reuses that same object at
        // the new position, y = -1.
        first.OnAutoHide();
        Assert.False(first.gameObject.activeSelf);
        EffectManager.Instance.CreateEffect(prefab, Vector3.down);
        Assert.Same(first, Object.FindObjectOfType<AutoHide>());
        Assert.Equal(-1f, first.transform.position.y);

        // An effect made from a Resources path is still there after 1.9 seconds and gone by 2.1,
        // so it removes itself in between.
        EffectManager.Instance.CreateEffect("Prefab/FX/FX_TwinkleGroup", Vector3.zero);
        Assert.Contains(" FX_TwinkleGroup\n", game.Run("wait 1.9", "show"));
        Assert.DoesNotContain(" FX_TwinkleGroup\n", game.Run("wait 0.2", "show"));

        bool ran = false;
        var destroyed = new GameObject("Done", typeof(AutoDestroy));
        // _postEvent runs when the object is destroyed; after a frame the callback has run and
        // Unity's == null reports the object destroyed.
        destroyed.GetComponent<AutoDestroy>()._postEvent = () => ran = true;
        destroyed.GetComponent<AutoDestroy>().OnAutoDestroy();
        game.Run("wait 0.1");
        Assert.True(ran);
        Assert.True(destroyed == null);
    }

    [Fact]
    public void J15_AdMobBannerInterstitialAndReward()
    {
        var game = Lobby();
        // A save without no-ads shows the banner at startup.
        Assert.Contains("[Ads] banner shown", game.Log);
        AdMobManager.Instance.ShowInterstitialAd();
        AdMobManager.Instance.ShowInterstitialAd();
        // Each interstitial logs one close, so two calls give two entries.
        Assert.Equal(2, game.Log.Split("HandleAdClosed event received").Length - 1);
        bool? rewarded = null;
        AdMobManager.Instance.ShowRewardAd(success => rewarded = success);
        Assert.True(rewarded);
        // Once the reward result is delivered the stored callback is cleared.
        Assert.Null(AdMobManager.Instance._rewardAdCallback);

        GameGlobal.Instance._userInfo.ownedNoAds = 1;
        GameGlobal.Instance.SaveUserInfo();
        // With ownedNoAds saved as 1, a restart skips the banner.
        var restarted = new Session(fresh: false);
        Assert.DoesNotContain("[Ads] banner shown", restarted.Log);
    }

    [Fact]
    public void J16_NoAdsOnlyWhenTheStorePays()
    {
        var game = Lobby();
        // The store does not pay yet, so the flag stays 0.
        IAPManager.Instance.BuyNoAds();
        Assert.Equal(0, GameGlobal.Instance._userInfo.ownedNoAds);

        // With the store paying, the purchase passes, the banner is hidden and the flag is saved.
        StoreStandIn.Paying = true;
        IAPManager.Instance.BuyNoAds();
        Assert.Contains("ProcessPurchase: PASS. Product: 'noads'", game.Log);
        Assert.Contains("[Ads] banner hidden", game.Log);
        Assert.Equal(1, Custom.Utils.LoadData<UserInfo>("UserInfo.json").ownedNoAds);

        // On the iPhone platform Restore runs instead of reporting an unsupported platform, and
        // here it reports nothing to restore.
        Application.platform = RuntimePlatform.IPhonePlayer;
        IAPManager.Instance.RestorePurchases();
        Assert.Contains("Message \"There are no items to restore your purhcase.\"", game.Run("show"));
    }

    [Fact]
    public void J19_UtilsHelpersAndSignIn()
    {
        var game = Lobby();
        // 3725 seconds is 1 hour, 2 minutes and 5 seconds, giving 01:02:05; the MMSS form drops
        // the hours and gives 02:05.
        Assert.Equal("01:02:05", Custom.Utils.GetTimeFromSeconds_HHMMSS(3725));
        Assert.Equal("02:05", Custom.Utils.GetTimeFromSeconds_MMSS(3725));
        // 0x80 is 128, so the green is 128/255; in the three-digit bracket form each digit is
        // doubled, so 9 becomes 0x99, 153/255 = 0.6.
        Assert.Equal(new Color(1f, 128 / 255f, 0f).ToString(), Custom.Utils.HexToColor("#ff8000").ToString());
        Assert.Equal(new Color(1f, 0.6f, 0f).ToString(), Custom.Utils.HexToColor("[f90]").ToString());
        // A space becomes %20 and & becomes %26.
        Assert.Equal("a%20b%26c", Custom.Utils.ReplaceEscapeURL("a b&c"));
        Custom.Utils.OpenMail();
        Assert.Contains("[OpenURL] mailto:email@gmail.com?subject=subject&body=content", game.Log);

        // With the Local platform active, the Game Center login authenticates; Initialize then
        // makes PlayGamesPlatform the active platform, and its login authenticates too.
        Social.Active = new UnityEngine.SocialPlatforms.Local();
        AppleGameCenterManager.Instance.Login();
        Assert.True(Social.localUser.authenticated);
        GooglePlayGameManager.Instance.Initialize();
        GooglePlayGameManager.Instance.Login();
        Assert.Same(GooglePlayGames.PlayGamesPlatform.Instance, Social.Active);
        Assert.True(Social.localUser.authenticated);
    }

    [Fact]
    public void J20_WaitingUiIsMadeOnceAndLocalizeFillsItsKey()
    {
        var game = Lobby();
        UIRoot_Lobby root = Object.FindObjectOfType<UIRoot_Lobby>();
        // Showing and then hiding before a frame leaves no waiting view, and showing again yields
        // exactly one.
        root.ShowWaitingUI(true);
        root.ShowWaitingUI(false);
        Assert.DoesNotContain("UI_Waiting", game.Run("show"));
        root.ShowWaitingUI(true);
        Assert.Single(game.Run("show").Split("UI_Waiting(Clone)").Skip(1));

        var label = new GameObject("Title", typeof(UILabel));
        label.GetComponent<UILabel>().text = "TITLE_KEY";
        ExtLocalize localize = label.AddComponent<ExtLocalize>();
        // After a frame the localiser has taken the label's text as its key, and the label keeps
        // that text.
        game.Run("wait 0.1");
        Assert.Equal("TITLE_KEY", localize.key);
        Assert.Equal("TITLE_KEY", label.GetComponent<UILabel>().text);
    }
}
