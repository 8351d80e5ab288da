using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.UI;
using Xunit;

public class UtilityTests
{
    [Fact]
    public void Utilities_TimelineListPlaysInTurn_FadeRunsOut()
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

        var text = new GameObject("text").AddComponent<Text>();
        var fade = new FadeColorUtil { _fadeSpeed = 2 };
        fade.Setup(text.transform);
        Play.Wait(0.1f);
        for (int i = 0; i < 7; i++) fade.Update();
        Assert.True(text.color.a < 1);
        Assert.False(fade.IsFadeEnd());
        for (int i = 0; i < 9; i++) fade.Update();
        Assert.True(fade.IsFadeEnd());
    }
}
