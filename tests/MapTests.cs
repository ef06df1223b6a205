/*
 * Drives the mission map, build index 3, by building twelve numbered level buttons, a flare
 * marker, the briefing Text and a loading panel, then letting LevelController run one frame before
 * calling its handlers or advancing time. The tests check which buttons it unlocks from
 * PlayerPrefs, the briefing it types out, the loading progress it shows and the scene each way
 * back loads.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The mission map, scene 3, through LevelController.</summary>
public class MapTests : SceneTest
{
    LevelController map;

    void OpenMap()
    {
        Host.Start(Game, 3);
        Obj("MissionBG");
        Obj("UnlockLevels");
        for (int i = 1; i <= 12; i++)
        {
            GameObject button = Obj(i.ToString());
            // Button i sits at (100·i, −50·i), so the flare's position names the button it marks;
            // all start disabled, so only the controller's unlocking enables them.
            button.AddComponent<RectTransform>().anchoredPosition = new Vector2(100 * i, -50 * i);
            button.AddComponent<Button>().interactable = false;
        }
        Obj("Flare").AddComponent<RectTransform>();
        Add<Text>("Description").gameObject.AddComponent<AudioSource>();
        GameObject loading = Obj("Loading");
        Add<Image>("LoadingFiller", loading);
        Add<Text>("Percentage", loading);
        map = Add<LevelController>("Map");
        map.missionAnim = Add<Animator>("Mission");
        map.score = Add<Text>("Score");
        map.currentLevel = Add<Text>("Level");
        Host.Frame(0.05f);
    }

    static Text Description { get { return GameObject.Find("Description").GetComponent<Text>(); } }

    [Fact]
    public void MapUnlocksUpToTheCurrentLevelAndMarksIt()
    {
        PlayerPrefs.SetInt("Score", 900);
        PlayerPrefs.SetInt("CurrentLevel", 3);
        OpenMap();
        // CurrentLevel 3 unlocks buttons up to 4 and puts the flare on button 4 at (400, −200);
        // the level label shows 4 as well.
        for (int i = 2; i <= 12; i++) Assert.Equal(i <= 4, GameObject.Find(i.ToString()).GetComponent<Button>().interactable);
        Vector2 flare = GameObject.Find("Flare").GetComponent<RectTransform>().anchoredPosition;
        Assert.Equal((400f, -200f), (flare.x, flare.y));
        Assert.Equal("$900", map.score.text);
        Assert.Equal("4", map.currentLevel.text);
        Assert.Null(GameObject.Find("MissionBG"));
        Assert.Null(GameObject.Find("Loading"));
    }

    [Fact]
    public void BriefingTypesTheMissionAfterTheFadeAndTryOtherStopsIt()
    {
        PlayerPrefs.SetString("Name", "rex");
        OpenMap();
        GameObject unlock = GameObject.Find("UnlockLevels");
        unlock.SetActive(false);
        map.LoadLevel(2);
        Assert.Equal(1, map.missionAnim.GetInteger("Move"));
        Assert.Equal(2, LevelController.levelSelected);
        Assert.True(unlock.activeSelf);
        // The briefing stays empty for at least 1.9 s and is complete 40 s later, with the stored
        // name in capitals.
        Play(1.9f);
        Assert.Equal("", Description.text);
        Play(40f);
        Assert.Equal("REX, TERRORISTS HAVE TAKEN CONTROL OF THE BLOCK, INFILTRATE AND GET THE PEOPLE OUT THEIR CUSTODY TO SAFETY.", Description.text);
        Assert.NotNull(GameObject.Find("MissionBG"));

        Description.text = "";
        map.LoadLevel(0);
        Play(3f);
        // The text was emptied by hand before LoadLevel(0), so an empty text one second after
        // TryOther shows that the typing stopped.
        map.TryOther();
        Assert.Equal(-1, map.missionAnim.GetInteger("Move"));
        Play(1f);
        Assert.Equal("", Description.text);
        Assert.Null(GameObject.Find("MissionBG"));

        PlayerPrefs.SetInt("LevelUnlocked", 1);
        // With LevelUnlocked at 1, selecting index 11 leaves UnlockLevels hidden.
        map.LoadLevel(11);
        Assert.False(unlock.activeSelf);
    }

    [Fact]
    public void LetsPlayLoadsTheLevelWithProgress()
    {
        OpenMap();
        map.LetsPlay();
        Assert.NotNull(GameObject.Find("Loading"));
        Assert.Equal(2, map.missionAnim.GetInteger("Move"));
        Assert.True(ADManager.showInterstitial);
        Host.Frame(0.05f);
        Text percentage = GameObject.Find("Percentage").GetComponent<Text>();
        Image bar = GameObject.Find("LoadingFiller").GetComponent<Image>();
        Host.Frame(0.05f);
        // Two frames after LetsPlay the loading shows progress 0.9, both as "90% Done." and as the
        // bar's fill, and scene 4 is active.
        Assert.Equal("90% Done.", percentage.text);
        Assert.Equal(0.9f, bar.fillAmount);
        Assert.Equal(4, Scene);
    }

    [Fact]
    public void BackAndEscapeReturnToTheStore()
    {
        OpenMap();
        map.Back();
        Host.Frame(0.05f);
        Assert.Equal(2, Scene);
        OpenMap();
        Host.PressKey(KeyCode.Escape);
        Host.Frame(0.05f);
        Assert.Equal(2, Scene);
    }
}
