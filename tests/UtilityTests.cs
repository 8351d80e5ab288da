using System.Collections.Generic;
using Obfuscator.Demo;
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.UI;
using Xunit;

public class UtilityTests
{
    [Fact]
    public void Utilities_TimelineListAutoLoadFadeAndSaveSlots()
    {
        Play.Start();
        var go = new GameObject("list");
        go.AddComponent<PlayableDirector>().playOnAwake = false;
        var list = go.AddComponent<TimeLineListPlayer>();
        list._playList = new PlayableAsset[] { new TimelineAsset(0.5), new TimelineAsset(0.5) };
        bool done = false;
        list.Play(() => done = true);
        Play.Wait(0.7f);
        Assert.True(list.IsPlay());
        Play.Wait(0.6f);
        Assert.True(done);
        Assert.False(list.IsPlay());

        var root = new GameObject("root");
        root.SetActive(false);
        var child = new GameObject("child");
        child.transform.SetParent(root.transform);
        child.SetActive(false);
        var health = child.AddComponent<vp_DamageHandler>();
        health.MaxHealth = 7;
        root.AddComponent<AutoLoadChildNode>();
        root.SetActive(true);
        Assert.False(child.activeSelf);
        Assert.Equal(7, health.CurrentHealth);

        var text = new GameObject("text").AddComponent<Text>();
        var fade = new FadeColorUtil { _fadeSpeed = 2 };
        fade.Setup(text.transform);
        Play.Wait(0.1f);
        for (int i = 0; i < 7; i++) fade.Update();
        Assert.True(text.color.a < 1);
        Assert.False(fade.IsFadeEnd());
        for (int i = 0; i < 9; i++) fade.Update();
        Assert.True(fade.IsFadeEnd());

        Singleton<SaveData>.Ins.SaveLoad(IO_MODE.Save);
        Singleton<AppConfig>.Ins.SaveLoad(IO_MODE.Save);
        Singleton<AppConfig>.Ins.SaveLoad(IO_MODE.Load);
        Assert.NotNull(BayatGames.SaveGameFree.SaveGame.Load<AppConfig>("0000AppConfig"));
    }

    [Fact]
    public void ObfuscatorDemos_CoroutinesRunOut_TheGuiLoadsAndQuits()
    {
        Play.Start();
        var log = new System.IO.StringWriter();
        var console = System.Console.Out;
        System.Console.SetOut(log);
        try
        {
            new GameObject("demo").AddComponent<DemoMonoBehaviour>();
            new GameObject("net").AddComponent<DemoNetworkBehaviour>();
            Play.Wait(1);
        }
        finally
        {
            System.Console.SetOut(console);
        }
        Assert.DoesNotContain("Error", log.ToString());
        var gui = new GameObject("gui").AddComponent<DemoGui>();
        Engine.QuitRequested = false;
        gui.EndGame_OnClick();
        Assert.True(Engine.QuitRequested);
        Engine.QuitRequested = false;
        gui.GameStart_OnClick();
        Play.Wait(0.1f);
        Assert.True(app.Ins != null);
    }
}
