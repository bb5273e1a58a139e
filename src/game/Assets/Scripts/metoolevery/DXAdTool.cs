/*
 * Scene-persistent front end that forwards ad, tip, dialog and menu requests to
 * ADManager._instance and Tips.Instance; Instance is reassigned by whichever copy wakes last.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;

public class DXAdTool : MonoBehaviour {
	public static DXAdTool Instance;
	private string nowLevel = "None";

	private void Awake()
	{
		Instance = this;
		DontDestroyOnLoad(this.gameObject);
	}
	
    public void ShowTips(string text)
	{
		Tips.Instance.ShowTips (text);
	}

	public void ShowInsertAD (float delay = 0.5f)
	{
		Debug.Log ($"===== 触发 插屏 =====");

		// Stopping all coroutines cancels any pending delayed insert, so rapid calls collapse into
		// a single insert after the last call's delay.
		StopAllCoroutines ();
		StartCoroutine ("showInsertAd", delay);
    }
	IEnumerator showInsertAd (float delay)
	{
		yield return new WaitForSeconds (delay);
		Debug.LogFormat ("===== {0}秒后显示插屏 =====", delay);
		ADManager._instance.showInsert ();
    }
	public void ShowBannerAd ()
	{
        ADManager._instance.showBanner();
    }

    // 隐私政策
    public void ShowYSZC ()
	{
		Debug.Log ($"===== 点击隐私政策 =====");
		ADManager._instance.yszc();
    }

	// 更多游戏
    public void ShowMoreGame ()															 
	{
		Debug.Log ($"===== 点击更多精彩 =====");
		ADManager._instance.more();
    }

	public void ShowVideo (Action succ, Action fail=null)
	{
		ADManager._instance.showVideo (succ, fail);
	}
	public void ShowVideoDia(string desc, Action succ)
	{
		Tips.Instance.setVideoDia(desc, succ);
	}
}
