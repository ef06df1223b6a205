/*
 * Checks the environment select and store scenes through the SceneTest host. Each test starts the
 * host at a build index and creates the objects the script expects, either assigned to its fields
 * or left for it to find by name. It then plays a frame so the script's setup runs, calls its
 * handlers and checks PlayerPrefs, UI text, tints, active panels and the active scene. PlayerPrefs
 * carries the score and purchases between calls, and the store field is valid only after
 * OpenStore.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

/// <summary>Environment select (scene 1) and the store (scene 2).</summary>
public class StoreTests : SceneTest
{
    /// <summary>
    /// Chosen is the tint of the selected environment, Orange that of the selected weapon, and
    /// White that of every unselected one.
    /// </summary>
    static readonly Color32 Chosen = new Color32(255, 232, 135, 255), Orange = new Color32(188, 120, 0, 255), White = new Color32(255, 255, 255, 255);
    /// <summary>
    /// These are the six buy button names. Each button gets a child Text, so its OWNED label can be
    /// read with GetComponentInChildren.
    /// </summary>
    static readonly string[] Buys = { "BuyAK47", "BuyShotgun", "BuySniper", "BuyBullets", "BuyArmour", "BuyGrenade" };
    GunStore store;

    /// <summary>
    /// Markers start inactive, so a test can see which one the controller turns on. Play(0.1f)
    /// plays round(0.1 / 0.05) = 2 frames before the caller asserts.
    /// </summary>
    static EnviromentController OpenEnvironment()
    {
        // Index 1 of Game is "Environment".
        Host.Start(Game, 1);
        var env = Add<EnviromentController>("Environment");
        env.Score = Add<Text>("Score");
        env.currentLevel = Add<Text>("Level");
        (env.forest, env.desert, env.snow) = (Add<Image>("Forest"), Add<Image>("Desert"), Add<Image>("Snow"));
        (env.FT, env.DT, env.ST) = (Add<Image>("FT"), Add<Image>("DT"), Add<Image>("ST"));
        foreach (Image marker in new[] { env.FT, env.DT, env.ST }) marker.gameObject.SetActive(false);
        Play(0.1f);
        return env;
    }

    [Fact]
    public void EnvironmentSelectMarksTheChoiceAndShowsItsLevel()
    {
        // The values are set before the scene plays, so the controller reads them at startup. Each
        // level text is the stored value plus one: CurrentLevelD 4 shows "5", CurrentLevelS 6
        // shows "7", and forest has no key, so 0 shows "1". EnvSelected 1 marks desert.
        PlayerPrefs.SetInt("Score", 800);
        PlayerPrefs.SetInt("EnvSelected", 1);
        PlayerPrefs.SetInt("CurrentLevelD", 4);
        PlayerPrefs.SetInt("CurrentLevelS", 6);
        EnviromentController env = OpenEnvironment();
        Assert.Equal("$800", env.Score.text);
        Assert.Equal("5", env.currentLevel.text);
        Assert.Equal(Chosen, env.desert.color);
        Assert.True(env.DT.gameObject.activeSelf);

        // Switching to snow stores 2 and moves both the Chosen tint and the visible marker away
        // from desert.
        env.SnowSelected();
        Assert.Equal(2, PlayerPrefs.GetInt("EnvSelected"));
        Assert.Equal("7", env.currentLevel.text);
        Assert.Equal(Chosen, env.snow.color);
        Assert.Equal(White, env.desert.color);
        Assert.True(env.ST.gameObject.activeSelf && !env.DT.gameObject.activeSelf);
        env.ForestSelected();
        Assert.Equal(0, PlayerPrefs.GetInt("EnvSelected"));
        Assert.Equal("1", env.currentLevel.text);
        Assert.True(env.FT.gameObject.activeSelf && !env.ST.gameObject.activeSelf);
        env.DesertSelected();
        Assert.Equal(1, PlayerPrefs.GetInt("EnvSelected"));

        // The scene change is seen only after a frame. Next goes to 2, Store.
        env.Next();
        Host.Frame(0.05f);
        Assert.Equal(2, Scene);
        // OpenEnvironment restarts at scene 1, because Next left Store active. Previous then goes
        // to 0, Menu.
        OpenEnvironment().Previous();
        Host.Frame(0.05f);
        Assert.Equal(0, Scene);
    }

    /// <summary>
    /// levelTxt, txtScore, the buy buttons and the gun images go into no field, so the store must
    /// find them by these exact names. CurrentLevel 3 is shown as "4".
    /// </summary>
    void OpenStore(int score = 0)
    {
        Host.Start(Game, 2);
        PlayerPrefs.SetInt("Score", score);
        PlayerPrefs.SetInt("CurrentLevel", 3);
        Add<Text>("levelTxt");
        Add<Text>("txtScore");
        foreach (string buy in Buys) Add<Text>("Text", Add<Button>(buy).gameObject);
        foreach (string gun in new[] { "AK47", "SHOTGUN", "SNIPER" }) Add<Image>(gun);
        store = Add<GunStore>("Store");
        (store.Accuracy, store.Damege, store.FireRate, store.FireRange, store.ZoomRange) = (Add<Image>("A"), Add<Image>("D"), Add<Image>("R"), Add<Image>("F"), Add<Image>("Z"));
        store.CongraPanel = Obj("CongraPanel");
        store.WarningPanel = Obj("WarningPanel");
        // The warning text is a child of WarningPanel, so it is reached only by name.
        Add<Text>("txtCurrentScore", store.WarningPanel);
        store.itemPanel = Obj("ItemPanel");
        (store.adCongr, store.noADAvailble, store.skippedADPanel) = (Obj("adCongr"), Obj("noADAvailble"), Obj("skippedADPanel"));
        // The ad panels start hidden, so each test sees the one the ad outcome turns on.
        foreach (GameObject panel in new[] { store.adCongr, store.noADAvailble, store.skippedADPanel }) panel.SetActive(false);
        Host.Frame(0.05f);
    }

    /// <summary>
    /// The order Accuracy, Damege, FireRate, FireRange, ZoomRange matches the expected arrays
    /// below.
    /// </summary>
    static float[] Bars(GunStore s) { return new[] { s.Accuracy.fillAmount, s.Damege.fillAmount, s.FireRate.fillAmount, s.FireRange.fillAmount, s.ZoomRange.fillAmount }; }
    static Color32 Tint(string gun) { return GameObject.Find(gun).GetComponent<Image>().color; }

    [Fact]
    public void StatsFollowTheSelectedWeaponAndTheDropdownSwitchesTabs()
    {
        OpenStore();
        Assert.Equal("4", GameObject.Find("levelTxt").GetComponent<Text>().text);
        Assert.False(store.CongraPanel.activeSelf || store.WarningPanel.activeSelf || store.itemPanel.activeSelf);
        // With no choice made, AK47 is selected and tinted Orange.
        Assert.Equal(new[] { 0.5f, 0.75f, 0.75f, 0.7f, 0.33f }, Bars(store));
        Assert.Equal(Orange, Tint("AK47"));
        store.SNIPERSelected();
        Assert.Equal(new[] { 1f, 1f, 0.01f, 1f, 0.95f }, Bars(store));
        Assert.Equal(Orange, Tint("SNIPER"));
        Assert.Equal(White, Tint("AK47"));
        store.SHOTGUNSelected();
        Assert.Equal(new[] { 0.4f, 0.6f, 0.35f, 0.4f, 0.17f }, Bars(store));
        Assert.Equal(White, Tint("SNIPER"));

        // The dropdown is built after the store and needs its own frame before its first check.
        var dd = Add<Dropdown>("Dropdown").gameObject.AddComponent<DDController>();
        (dd.weapons, dd.items, dd.weaponProperties, dd.scoreMessage) = (Obj("Weapons"), Obj("Items"), Obj("Properties"), Obj("ScoreMessage"));
        Host.Frame(0.05f);
        Assert.False(dd.items.activeSelf);
        // Option 1 shows items and the score message and hides the weapon views; option 0 reverses
        // this.
        dd.GetComponent<Dropdown>().value = 1;
        dd.OptionChanged();
        Assert.True(dd.items.activeSelf && dd.scoreMessage.activeSelf);
        Assert.False(dd.weapons.activeSelf || dd.weaponProperties.activeSelf);
        dd.GetComponent<Dropdown>().value = 0;
        dd.OptionChanged();
        Assert.True(dd.weapons.activeSelf && dd.weaponProperties.activeSelf);
        Assert.False(dd.items.activeSelf || dd.scoreMessage.activeSelf);
    }

    [Fact]
    public void EachBuyTakesThePriceAndMarksTheItemOwned()
    {
        // AK47 costs 1500 (10000 → 8500). The other five together cost 7500, which leaves 1000.
        OpenStore(10000);
        store.buyAK47();
        Assert.Equal(8500, PlayerPrefs.GetInt("Score"));
        Assert.True(store.CongraPanel.activeSelf);
        store.CongDone();
        Assert.False(store.CongraPanel.activeSelf);
        store.buyShotGun();
        store.buySniper();
        store.buyBullets();
        store.buyArmour();
        store.buyGrenade();
        store.CongraPanelDone();
        Assert.False(store.CongraPanel.activeSelf);
        Assert.Equal(1000, PlayerPrefs.GetInt("Score"));
        foreach (string key in new[] { "AK47", "Shotgun", "Sniper", "AmmoPurchased", "ArmourPurchased", "GrenadePurchased" }) Assert.Equal(1, PlayerPrefs.GetInt(key));

        // The frame lets the store refresh the score label and mark every bought item OWNED and
        // not interactable.
        Host.Frame(0.05f);
        Assert.Equal("$1000", GameObject.Find("txtScore").GetComponent<Text>().text);
        foreach (string buy in Buys)
        {
            Button button = GameObject.Find(buy).GetComponent<Button>();
            Assert.Equal("OWNED", button.GetComponentInChildren<Text>().text);
            Assert.False(button.interactable);
        }
        Assert.False(store.WarningPanel.activeSelf);
    }

    [Fact]
    public void BuyingWithoutEnoughCoinsTakesNothingAndWarns()
    {
        // 2400 does not cover the sniper, so the score and the Sniper key stay unchanged and the
        // warning shows the balance in red markup.
        OpenStore(2400);
        store.buySniper();
        Assert.Equal(2400, PlayerPrefs.GetInt("Score"));
        Assert.Equal(0, PlayerPrefs.GetInt("Sniper"));
        Assert.False(store.CongraPanel.activeSelf);
        Assert.Equal("YOU HAVE <color=red>$2400</color> COINS", GameObject.Find("txtCurrentScore").GetComponent<Text>().text);
        store.WarnCancel();
        Assert.False(store.WarningPanel.activeSelf);
        Host.Frame(0.05f);
        // The item is not owned, so its button stays interactable after a frame.
        Assert.True(GameObject.Find("BuySniper").GetComponent<Button>().interactable);
    }

    [Fact]
    public void VideoCoinsFollowTheOutcome()
    {
        // With no video ready, the store shows the no-ad panel and adds nothing.
        OpenStore(100);
        store.Get500Coins();
        Assert.True(store.noADAvailble.activeSelf);
        store.NoADOK();
        Assert.False(store.noADAvailble.activeSelf);

        // A skipped video adds no coins: the score is still 100 when the finished video raises it
        // to 600.
        Advertisement.readyVideo = ShowResult.Skipped;
        store.Get500Coins();
        Assert.True(store.skippedADPanel.activeSelf);
        store.SkippedAD();
        Assert.False(store.skippedADPanel.activeSelf);

        Advertisement.readyVideo = ShowResult.Finished;
        store.Get500Coins();
        Assert.Equal(600, PlayerPrefs.GetInt("Score"));
        Assert.True(store.adCongr.activeSelf);
        store.CongrDone();
        Assert.False(store.adCongr.activeSelf);

        Advertisement.readyVideo = null;
        // An available Heyzap ad that was not watched adds nothing; once watched is set, it adds
        // 500 (600 → 1100).
        Heyzap.HZIncentivizedAd.available = true;
        store.Get500Coins();
        Assert.Equal(600, PlayerPrefs.GetInt("Score"));
        Heyzap.HZIncentivizedAd.watched = true;
        store.Get500Coins();
        Assert.Equal(1100, PlayerPrefs.GetInt("Score"));
        store.MoreGames();
        Assert.EndsWith("developer?id=Example+Studio", Application.openedURL);
    }

    [Fact]
    public void BackEscapeAndProceedLoadTheNeighbouringScenes()
    {
        // OpenStore restarts at scene 2 before each check. Back and Escape both go to 1,
        // Environment, and ProceedNext goes to 3, Map.
        OpenStore();
        store.Back();
        Host.Frame(0.05f);
        Assert.Equal(1, Scene);
        OpenStore();
        Host.PressKey(KeyCode.Escape);
        Host.Frame(0.05f);
        Assert.Equal(1, Scene);
        OpenStore();
        store.ProceedNext();
        Host.Frame(0.05f);
        Assert.Equal(3, Scene);
    }
}
