using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class AdTests : SceneTest
{
    /// <summary>
    /// Records each event with its index as text, so one sequence assertion checks both the order
    /// of events and the index given to showVideo.
    /// </summary>
    class Callback : ADCallback
    {
        public readonly List<string> heard = new List<string>();
        public void onVideoComplete(int index) => heard.Add("complete " + index);
        public void onVideoFailed(int index) => heard.Add("failed " + index);
        public void onVideoClose(int index) => heard.Add("close " + index);
        public void onVideoShow(int index) => heard.Add("show " + index);
    }

    [Fact]
    public void StartKeepsOneManagerAndTakesTheStrategy()
    {
        ADManager ad = MakeAD(2, ADManager.gnhw.CN);
        ADManager second = Make<ADManager>("ADManager");
        StandIn.Play(0.1f);
        Assert.True(second == null);
        Assert.Same(ad, ADManager._instance);
        Assert.True(ad.isGuoNei);
        Assert.Equal(2, ad.ggtype);

        // After the scene is cleared, a manager with cleanData set must wipe saved prefs, so a
        // level saved as 3 reads back as the default 0.
        StandIn.Clear();
        PlayerPrefs.SetInt("level", 3);
        ADManager overseas = MakeAD(1, set: a => a.cleanData = true);
        Assert.False(overseas.isGuoNei);
        Assert.Equal(3, overseas.ggtype);
        Assert.Equal(0, PlayerPrefs.GetInt("level"));
    }

    [Fact]
    public void InterstitialsComeByThemselvesAndAfterTheirDelay()
    {
        // With timed interstitials at 5 seconds, none may come by 4.9 s and one must have come by
        // 5.1 s.
        MakeAD(3, set: a => { a.hasInsert_Seconds = true; a.hasInsert_Seconds_time = 5; });
        StandIn.Play(4.9f);
        Assert.Equal(0, Calls("showInsert"));
        StandIn.Play(0.2f);
        Assert.Equal(1, Calls("showInsert"));

        // ShowInsertAD(2) asks for one more after 2 seconds: the count is still one at 1.9 s and
        // two at 2.1 s.
        Make<DXAdTool>("DXAdTool").ShowInsertAD(2);
        StandIn.Play(1.9f);
        Assert.Equal(1, Calls("showInsert"));
        StandIn.Play(0.2f);
        Assert.Equal(2, Calls("showInsert"));
    }

    [Fact]
    public void InterstitialWaitsForTheStrategysInterval()
    {
        // Under strategy 2, a request 19 s after the first is refused, and one made 20.1 s after
        // it goes through, so the required gap lies between those two times.
        ADManager ad = MakeAD(2, ADManager.gnhw.CN);
        ad.showInsert();
        StandIn.Play(19);
        ad.showInsert();
        Assert.Equal(1, Calls("showInsert"));
        StandIn.Play(1.1f);
        ad.showInsert();
        Assert.Equal(2, Calls("showInsert"));
    }

    [Fact]
    public void BannerIsAskedForEvery15Seconds()
    {
        // The first banner request may not come by 14.9 s but must have come by 15.1 s.
        MakeAD(1, ADManager.gnhw.CN);
        StandIn.Play(14.9f);
        Assert.Equal(0, Calls("showBanner"));
        StandIn.Play(0.2f);
        Assert.Equal(1, Calls("showBanner"));
    }

    [Theory]
    [InlineData(0, 0)]
    [InlineData(1, 1)]
    public void StrategyZeroOrNoAdsBoughtShowsNoAdAndRewardsAtOnce(int ggtype, int payNoad)
    {
        // pay_noad is set after the manager has started, so the manager has to read it when each
        // ad is asked for. Either way, the video must reward at once, and nothing but the first
        // getGGtype query may reach the Android side, even past the banner's 15 seconds.
        ADManager ad = MakeAD(ggtype, ADManager.gnhw.CN);
        PlayerPrefs.SetInt("pay_noad", payNoad);
        bool rewarded = false;
        ad.showInsert();
        ad.showVideo(() => rewarded = true);
        StandIn.Play(15.1f);
        Assert.True(rewarded);
        Assert.Equal(new[] { "getGGtype" }, AndroidSide.calls);
    }

    [Fact]
    public void VideoRewardsWhenTheAndroidSideCompletesIt()
    {
        // The reward has to wait for completion rather than show. The EN manager toasts the
        // English hint once, and the tip shows the English success text.
        ADManager ad = MakeAD(3);
        bool rewarded = false;
        ad.showVideo(() => rewarded = true);
        Answer("onVideoShow");
        Assert.False(rewarded);
        Answer("onVideoComplete");
        Assert.True(rewarded);
        Assert.Equal(1, Calls("showVideo"));
        Assert.Equal(1, Calls("androidToast Watch the full video for a reward"));
        Assert.Equal("Reward for success", Tip);

        // The interface form must hand the given index, 7, back with each event, in the order the
        // answers came.
        Callback callback = new Callback();
        ad.showVideo(callback, 7);
        Answer("onVideoShow");
        Answer("onVideoComplete");
        Assert.Equal(new[] { "show 7", "complete 7" }, callback.heard);
    }

    [Fact]
    public void FailedOrClosedVideoGivesNoRewardAndSaysWhy()
    {
        // Under CN, showing toasts the Chinese hint, failing shows the not-ready tip and closing
        // shows the no-reward tip, and each event reaches the callback with index 2.
        ADManager ad = MakeAD(1, ADManager.gnhw.CN);
        Callback callback = new Callback();
        ad.showVideo(callback, 2);
        Answer("onVideoShow");
        Assert.Equal(1, Calls("androidToast 观看完整视频可获得奖励"));
        Answer("onVideoFailed");
        Assert.Equal("视频未准备完成，请稍后再试", Tip);
        Answer("onVideoClose");
        Assert.Equal(new[] { "show 2", "failed 2", "close 2" }, callback.heard);
        Assert.Equal("未观看完整视频无法获得奖励", Tip);

        // With the delegate form, a close and a failure each run the failure action, so fails
        // reaches 2. A completion that comes afterwards still shows the reward tip.
        int fails = 0;
        bool rewarded = false;
        ad.showVideo(() => rewarded = true, () => fails++);
        Answer("onVideoClose");
        Answer("onVideoFailed");
        Assert.Equal(2, fails);
        Assert.Equal("视频未准备完成，请稍后再试", Tip);
        Answer("onVideoComplete");
        Assert.Equal("观看视频完成，获得奖励", Tip);

        rewarded = false;
        ad.gameObject.name = "AD";
        ad.onVideoComplete();
        Assert.False(rewarded);
    }

    [Fact]
    public void VideoOfferDialogRewardsOnlyAfterYesAndTheVideo()
    {
        // The dialog shows the given text. Yes must request a video but leave the dialog open
        // until completion, which rewards once and closes it. No must close it without a reward.
        MakeAD(3);
        DXAdTool tool = Make<DXAdTool>("DXAdTool");
        int rewards = 0;
        tool.ShowVideoDia("100 coins?", () => rewards++);
        GameObject dialog = GameObject.Find("dialog");
        Assert.Equal("100 coins?", GameObject.Find("desc").GetComponent<UnityEngine.UI.Text>().text);
        Tips.Instance.onClickBtnYes();
        Assert.Equal(1, Calls("showVideo"));
        Assert.True(dialog.activeSelf);
        Answer("onVideoComplete");
        Assert.Equal(1, rewards);
        Assert.False(dialog.activeSelf);

        tool.ShowVideoDia("again?", () => rewards++);
        Tips.Instance.onClickBtnNo();
        Assert.False(dialog.activeSelf);
        Assert.Equal(1, rewards);
    }

    [Fact]
    public void PrivacyPolicyAndMoreGamesReachTheAndroidSide()
    {
        // Each button's message must reach the Android side exactly once.
        MakeAD(3);
        Make<DXAdTool>("DXAdTool");
        yszcAndMoreGame buttons = Make<yszcAndMoreGame>("buttons");
        buttons.gameObject.SendMessage("onClickYSZC");
        buttons.gameObject.SendMessage("onClickMore");
        Assert.Equal(1, Calls("yszc"));
        Assert.Equal(1, Calls("more"));

        // Unity attaches a script to an object only from a file named after its class
        string assets = Path.Combine(AppContext.BaseDirectory, "../../../../src/game/Assets");
        // Every MonoBehaviour type in the game's assembly must match exactly one file of its name,
        // found at any depth under Assets. The path climbs four levels from the test output folder
        // to get there.
        foreach (Type script in typeof(ADManager).Assembly.GetTypes().Where(t => t.IsSubclassOf(typeof(MonoBehaviour))))
            Assert.Single(Directory.GetFiles(assets, script.Name + ".cs", SearchOption.AllDirectories));
    }

    [Fact]
    public void ExitTriesAnInterstitialThenRunsTheExitCallback()
    {
        // Exit must request an interstitial and then the Android exit, as the last two recorded
        // calls. The registered callback must wait for the unityExitGame answer.
        ADManager ad = MakeAD(3);
        bool exited = false;
        ad.reigstExitCb(() => exited = true);
        ad.exitGame();
        Assert.Equal(new[] { "showInsert", "exitGame" }, AndroidSide.calls.GetRange(AndroidSide.calls.Count - 2, 2));
        Assert.False(exited);
        Answer("unityExitGame");
        Assert.True(exited);
    }

    [Fact]
    public void VivoGameCenterRunsItsCallbackOnSuccess()
    {
        // The callback must run only on the success answer, never on the request itself.
        ADManager ad = MakeAD(3);
        bool entered = false;
        ad.enterVivoGameCenter(() => entered = true);
        Assert.Equal(1, Calls("enterVivoGameCenter"));
        Assert.False(entered);
        Answer("enterVivoGameCenterSucccess");
        Assert.True(entered);
    }

    [Fact]
    public void SetTimeOutRunsOnceAfterItsDelay()
    {
        // After 0.9 s the one-second timer must not have fired, and after 2.9 s in all it must
        // have fired exactly once.
        ADManager ad = MakeAD(3);
        int runs = 0;
        ad.setTimeOut(() => runs++, 1);
        StandIn.Play(0.9f);
        Assert.Equal(0, runs);
        StandIn.Play(2);
        Assert.Equal(1, runs);
    }

    [Fact]
    public void ToastAndTipsThroughTheFacade()
    {
        ADManager ad = MakeAD(3);
        DXAdTool tool = Make<DXAdTool>("DXAdTool");
        ad.androidToast("hello");
        tool.ShowTips("tip");
        tool.ShowBannerAd();
        tool.ShowVideo(() => { });
        Assert.Equal(new[] { "androidToast hello", "showBanner", "showVideo" }, AndroidSide.calls.GetRange(AndroidSide.calls.Count - 3, 3));
        Assert.Equal("tip", Tip);
    }

    [Fact]
    public void TipGrowsHoldsShrinksAndHides()
    {
        // A tip's text is set at once, the tip is at full scale by 0.3 s and hidden by 1.8 s.
        // Calling ShowTips again 1.3 s into an earlier tip reads 1/12 scale straight away. One
        // second later the new tip still shows, so the earlier tip's hide time does not cut it
        // short.
        Tips tips = MakeTips();
        tips.ShowTips("hi");
        Assert.Equal("hi", tips.text2.text);
        StandIn.Play(0.3f);
        Assert.Equal(1, tips.tips.transform.localScale.x, 3);
        StandIn.Play(1.5f);
        Assert.False(tips.tips.activeSelf);

        tips.ShowTips("again");
        StandIn.Play(1.3f);
        tips.ShowTips("new");
        Assert.Equal(1 / 12f, tips.tips.transform.localScale.x, 3);
        StandIn.Play(1);
        Assert.True(tips.tips.activeSelf);
    }
}
