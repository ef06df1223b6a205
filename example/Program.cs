// The host's part of a start: builds scene 0, the main menu, with the objects StartScene finds
// and the fields its scene fills, plays about a second of frames, and prints what the menu shows.
using System;
using UnityEngine;
using UnityEngine.UI;

static class Program
{
    static GameObject Panel(string name)
    {
        var go = new GameObject(name);
        go.AddComponent<Animator>();
        return go;
    }

    static void Main()
    {
        Host.Start(new[] { "Menu", "Environment", "Store", "Map", "Level" });
        new GameObject("SoundManager").AddComponent<AudioSource>();
        new GameObject("RemoveADS");
        var menu = new GameObject("Menu").AddComponent<StartScene>();
        menu.musicSlider = new GameObject("MusicSlider").AddComponent<Slider>();
        menu.soundSlider = new GameObject("SoundSlider").AddComponent<Slider>();
        menu.buttonsBar = Panel("ButtonsBar");
        menu.otherButtons = Panel("OtherButtons");
        menu.upperBar = Panel("UpperBar");
        menu.playerInfo = Panel("PlayerInfo");
        menu.congraPanel = Panel("CongraPanel");
        menu.skippedADPanel = Panel("SkippedADPanel");
        menu.giftBtn = Panel("GiftBtn");
        menu.helpPanel = Panel("HelpPanel");
        menu.noadsLoadedPanel = Panel("NoADsLoadedPanel");
        menu.exitPanel = Panel("ExitPanel");
        menu.settingPanel = Panel("SettingPanel");
        menu.score = new GameObject("Score").AddComponent<Text>();
        menu.currentLevel = new GameObject("CurrentLevel").AddComponent<Text>();

        for (int i = 0; i < 60; i++) Host.Frame(1f / 60f);

        Console.WriteLine("Score: " + menu.score.text);
        Console.WriteLine("Level: " + menu.currentLevel.text);
        Console.WriteLine("Name panel: " + (menu.playerInfo.activeSelf ? "shown" : "hidden"));
    }
}
