using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Builds a scene on the Unity stand-in the way Unity loads one: each object made inactive, its fields set, then activated.
public abstract class SceneTest
{
    protected SceneTest()
    {
        StandIn.Clear();
        PlayerPrefs.DeleteAll();
        AndroidSide.calls.Clear();
        AndroidSide.ggtype = 0;
    }

    /// <summary>
    /// Fields are set while the object is inactive, then it is activated. This way Awake and
    /// OnEnable see them already filled, as with serialized fields. The parent is attached first so
    /// lookups through the parent also work there.
    /// </summary>
    protected static T Make<T>(string name, Action<T> set = null, Component parent = null) where T : Component, new()
    {
        GameObject g = new GameObject(name);
        g.SetActive(false);
        if (parent) g.transform.parent = parent.transform;
        T component = g.AddComponent<T>();
        set?.Invoke(component);
        g.SetActive(true);
        return component;
    }

    /// <summary>
    /// Tips keeps these two fields private, so reflection sets them by name; renaming them breaks
    /// this helper.
    /// </summary>
    protected static Tips MakeTips() => Make<Tips>("Tips", t =>
    {
        t.tips = new GameObject("tip");
        t.text1 = new GameObject("text1").AddComponent<Text>();
        t.text2 = new GameObject("text2").AddComponent<Text>();
        typeof(Tips).GetField("diaGameObject", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(t, new GameObject("dialog"));
        typeof(Tips).GetField("textDesc", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(t, new GameObject("desc").AddComponent<Text>());
    });

    // The Tips dialog and ADManager, with the ad strategy that the Android side answers, after the first frame.
    protected static ADManager MakeAD(int ggtype, ADManager.gnhw area = ADManager.gnhw.EN, Action<ADManager> set = null)
    {
        // Set before ADManager exists, so its startup query to the Android side gets this value.
        AndroidSide.ggtype = ggtype;
        MakeTips();
        ADManager ad = Make<ADManager>("ADManager", a => { a.Locale_area = area; set?.Invoke(a); });
        // One short frame lets Start run.
        StandIn.Play(0.02f);
        return ad;
    }

    // The Android side's UnitySendMessage to the object named "ADManager".
    protected static void Answer(string method) => GameObject.Find("ADManager").SendMessage(method, "");

    protected static int Calls(string call) => AndroidSide.calls.Count(c => c == call);

    /// <summary>
    /// Reads the Tips singleton, so MakeTips (or MakeAD) must run first.
    /// </summary>
    protected static string Tip => Tips.Instance.text1.text;
}
