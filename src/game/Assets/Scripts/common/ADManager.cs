/*
 * Persistent singleton that connects game code to a Java class on Android. Banner, insert and
 * rewarded-video requests pass through three gates before CallStatic: ggtype, the purchased
 * 'pay_noad' flag and a cooldown. Results come back through the public onVideo* methods, which pay
 * out to the stored Action or ADCallback. Update drives the timers: a 15-second banner refresh, an
 * optional overseas auto-insert, the insert cooldown, and setTimeOut's delayed callbacks. Awake
 * must set isGuoNei before Start reads ggtype, since getGGType forces overseas builds to 3.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;


public class ADManager : MonoBehaviour
{

    /// <summary>
    /// Java class whose static methods receive the ad, toast and menu calls; a new AndroidJavaClass
    /// is built from it on each call.
    /// </summary>
    [HideInInspector]
    public string calssl = "com.game.common.UnityMainActivity";
    [Tooltip("勾选每次都会清除数据，单次清除可选择菜单里的SDKTool,清除")]
    public bool cleanData;//清除数据
    [Tooltip("是否开启自动弹插屏")]
    public bool hasInsert_Seconds = false;
    [Tooltip("自动弹插屏的间隔设置秒")]
    public int hasInsert_Seconds_time = 30;
    [Tooltip("广告策略，海外版会自动设置固定3")]
    public int ggtype = 0;
    [HideInInspector]
    public int startAdtime = 0;            //开游戏就自动弹出插屏广告 可以设置次数
    [Tooltip("国家地区，cn：国内，en：海外")]
    public gnhw Locale_area = gnhw.EN;           //国家地区，cn：国内，en：海外
    [HideInInspector]
    public bool isGuoNei = true;             //是否国内 true  false
    public enum gnhw
    {
        EN,
        CN
    }
    public static ADManager _instance;                  // 单实例
    /// <summary>
    /// Rewarded-video success callback; when non-null it takes priority over adcallback in
    /// onVideoComplete.
    /// </summary>
    System.Action action;
    /// <summary>
    /// Run on both video failure and video close.
    /// </summary>
    System.Action falsecb;
    /// <summary>
    /// Schedules acb to run once after `time` unscaled seconds, counted down in Update. Adding a
    /// delegate that is still pending throws, because Dictionary.Add rejects duplicate keys.
    /// </summary>
    public void setTimeOut(System.Action acb, float time)
    {

        times.Add(acb, time);
    }
    Dictionary<System.Action, float> times = new Dictionary<System.Action, float>();
    void Awake()
    {
        print("===awake==");
        // The first instance to wake becomes the singleton; later copies destroy their own object.
        if (_instance == null)
        {
            _instance = this;
        }
        else
        {
            Destroy(this.gameObject);
        }
        if (cleanData)
        {
            // Wipes every PlayerPrefs key, including pay_noad, which suppresses ads.
            PlayerPrefs.DeleteAll();
        }

        DontDestroyOnLoad(this.gameObject);
        // isGuoNei is set here, before Start, because getGGType reads it to decide whether to
        // override ggtype.
        if (Locale_area == gnhw.EN)//海外
        {
            isGuoNei = false;
        }
        else if (Locale_area == gnhw.CN)//国内
        {
            isGuoNei = true;
        }
    }
    float insertTimeCount;
    int insertTimeLimit;

    void Start()
    {
        print("===Start==");
        
        ggtype = getGGType();
        // Cooldown in seconds between inserts for each ad type; any other ggtype leaves it 0,
        // which means no cooldown. Example: with type 2 the limit is 20, so a second showInsert
        // within 20 s is refused.
        if (ggtype == 1)
        {
            insertTimeLimit = 60;

        }
        if (ggtype == 2)
        {
            insertTimeLimit = 20;

        }
        if (ggtype == 3)
        {
            insertTimeLimit = 1;

        }
    }



    

    /// <summary>
    /// Seconds since the last banner request, compared against bannertimejg (15).
    /// </summary>
    float bjgcount;
    float bannertimejg = 15;
    float insertcount;
    float inserttime = 60;
        
    // Update is called once per frame
    void Update()
    {

        // Unscaled time keeps these timers running even while Time.timeScale is 0.
        if (insertTimeCount > 0)
        {
            insertTimeCount -= Time.unscaledDeltaTime;
        }
        bjgcount += Time.unscaledDeltaTime;
        if (bjgcount >= bannertimejg)
        {
            bjgcount = 0;
            showBanner();
        }
        // Auto-insert runs only outside the domestic locale, and each trigger still passes through
        // showInsert's gates, including the cooldown.
        if (!isGuoNei && hasInsert_Seconds)
        {
            insertcount += Time.unscaledDeltaTime;
            if (insertcount >= hasInsert_Seconds_time)
            {
                insertcount = 0;
                showInsert();
            }
        }


        // Keys are copied first because entries are changed and removed during the loop. Example:
        // setTimeOut(cb, 0.5f) at 60 fps reaches zero after about 30 frames, then runs cb and
        // drops it.
        List<System.Action> tacb = new List<System.Action>(times.Keys);
        for (int i = 0; i < times.Count; i++)
        {

            times[tacb[i]] = times[tacb[i]] - Time.unscaledDeltaTime;
            if (times[tacb[i]] <= 0)
            {


                tacb[i]();

                times.Remove(tacb[i]);

            }
        }


    }

    System.Action acbb;
    float timet;

    /// <summary>
    /// Stores succcb for the matching success method below, then calls the Java static method of
    /// the same name.
    /// </summary>
    public void enterVivoGameCenter(System.Action succcb)
    {
        evgcsuccb = succcb;
        AndroidJavaClass aJavaClass = new AndroidJavaClass(calssl);
        aJavaClass.CallStatic("enterVivoGameCenter");
    }
    System.Action evgcsuccb;
    //进入成功
    public void enterVivoGameCenterSucccess()
    {
        if (evgcsuccb != null)
        {
            // The stored callback is not cleared, so a repeated success call runs it again.
            evgcsuccb();
        }

    }
   
    public void showInsert()                //显示ImageCode 插屏广告
    {

        // The gates run in order: purchased no-ads, ads off, then cooldown. Only a call that
        // passes all three restarts the cooldown.
        if (PlayerPrefs.GetInt("pay_noad") == 1)
        {
            print("==haspaynoad==");
            return;
        }

        if (ggtype == 0)
        {
            print("==ggtype == 0==");
            return;
        }
        if (insertTimeCount > 0)
        {
            print("==插屏间隔未到=="+ insertTimeCount);
            return;
        }

        insertTimeCount = insertTimeLimit;
        print("==showInsert==");
        AndroidJavaClass aJavaClass = new AndroidJavaClass(calssl);
        aJavaClass.CallStatic("showInsert");

    }

    public void showBanner()
    {
        if (ggtype == 0) {
            print("==ggtype=0=");
            return;
        }

        if (PlayerPrefs.GetInt("pay_noad") == 1)
        {
            print("==haspaynoad==");
            return;
        }

        print("==showBanner==");
        AndroidJavaClass aJavaClass = new AndroidJavaClass(calssl);
        aJavaClass.CallStatic("showBanner");

    }
    int ADIndex;
    ADCallback adcallback;
    public void showVideo(ADCallback adc, int index)                             //开启视频广告
    {
        // Clearing action routes completion to adcallback with ADIndex instead of to a leftover
        // Action.
        action = null;
        print("==showVideo==");
        ADIndex = index;
        adcallback = adc;
        // With ads off or no-ads purchased, the reward is granted immediately and no video plays.
        if (ggtype == 0)
        {
            print("==ggtype=0=");
            onVideoComplete();
            return;
        }

        if (PlayerPrefs.GetInt("pay_noad") == 1)
        {
            print("==haspaynoad==");
            onVideoComplete();
            return;
        }
        AndroidJavaClass aJavaClass = new AndroidJavaClass(calssl);
        aJavaClass.CallStatic("showVideo");
    }
    public void yszc()                             
    {

        print("==yszc==");
        AndroidJavaClass aJavaClass = new AndroidJavaClass(calssl);
        aJavaClass.CallStatic("yszc");

    }
    public void more()                            
    {

        print("==more==");
        AndroidJavaClass aJavaClass = new AndroidJavaClass(calssl);
        aJavaClass.CallStatic("more");

    }
    #region 激励视频
    public void showVideo(System.Action action1, System.Action falsecb = null)                             //开启视频广告 激励
    {
        // A non-null action1 makes onVideoComplete pay out here instead of to adcallback.
        action = action1;
        this.falsecb = falsecb;
        if (ggtype == 0)
        {
            onVideoComplete();
            return;
        }
        if (PlayerPrefs.GetInt("pay_noad") == 1)
        {
            print("==haspaynoad==");
            onVideoComplete();
            return;
        }

        print("==showVideo==");
        AndroidJavaClass aJavaClass = new AndroidJavaClass(calssl);
        aJavaClass.CallStatic("showVideo");
    }
    #endregion
    System.Action exitcb;
    /// <summary>
    /// Runs the callback last registered with reigstExitCb; if none is registered, nothing happens.
    /// </summary>
    public void unityExitGame()
    {
        print("==unityExitGame==");
        if (exitcb != null)
        {
            exitcb();
        }
    }
    public void reigstExitCb(System.Action ecb)
    {
        exitcb = ecb;
    }
    public void exitGame()                             //退出时触发广告
    {
       
        // The insert still goes through showInsert's gates, so it may not appear before the Java
        // exit call.
        showInsert();

        AndroidJavaClass aJavaClass = new AndroidJavaClass(calssl);
        aJavaClass.CallStatic("exitGame");

    }
    public int getGGType()
    {

        // Reads the ad type from the current activity's getGGtype through the player class, not
        // through calssl.
        using (var jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (var jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                ggtype = jo.Call<int>("getGGtype");
            }

        }
        // Overseas builds ignore the activity value and use 3, the type with the 1-second
        // cooldown.
        if (!isGuoNei)
        {
            ggtype = 3;
        }

        print("==ggtype==" + ggtype);
        return ggtype;


    }

    public void androidToast(string str)
    {
        AndroidJavaClass aJavaClass = new AndroidJavaClass(calssl);
        aJavaClass.CallStatic("androidToast", str);

    }

    int lianxfailedtime;//视频连续失败的次数
    //视频广告播放完成
    public void onVideoComplete()
    {
        print("===== Unity onVideoComplete ======");
        // Requires a scene object named ADManager; if none is found, no reward is paid and no tip
        // is shown.
        if (GameObject.Find("ADManager") == null) {
            print("===== Not Found ADManager =====");
            return;
        }
        if (action != null)
        {
            action();

        }
        else
        {
            if (adcallback != null)
            {
                adcallback.onVideoComplete(ADIndex);
            }
        }


        if (isGuoNei)
        {
            Tips.Instance.ShowTips("观看视频完成，获得奖励");
        }
        else
        {
            Tips.Instance.ShowTips("Reward for success");
        }
    }
    //视频广告播放失败
    public void onVideoFailed()
    {

        print("===== Unity onVideoFailed ======");
        // Both the index-based callback and the Action failure callback are notified, then a
        // localized tip is shown.
        if (adcallback != null) {
            adcallback.onVideoFailed(ADIndex);
        }
        if (falsecb != null)
        {
            falsecb();
        }
        if (isGuoNei)
        {
            Tips.Instance.ShowTips("视频未准备完成，请稍后再试");
        }
        else
        {
            Tips.Instance.ShowTips("No advertising for the time being");
        }
    }
    //视频广告播放关闭
    public void onVideoClose()
    {
        print("===== Unity onVideoClose =====");
        if (adcallback != null)
        {
            adcallback.onVideoClose(ADIndex);
        }
        if (falsecb != null)
        {
            falsecb();
        }
        if (isGuoNei)
        {
            Tips.Instance.ShowTips("未观看完整视频无法获得奖励");
        }
        else
        {
            Tips.Instance.ShowTips("No reward for not watching full video");
        }
    }
    public void onVideoShow()
    {
        print("==onVideoShow==");

        if (adcallback != null)
        {
            adcallback.onVideoShow(ADIndex);
        }
        // This message goes through the native toast, not Tips.
        if (isGuoNei)
        {
            androidToast("观看完整视频可获得奖励");
        }
        else
        {
            androidToast("Watch the full video for a reward");
        }
    }
}
