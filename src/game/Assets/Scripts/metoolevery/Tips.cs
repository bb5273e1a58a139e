/*
 * Singleton popup helper. ShowTips sets both texts and runs a coroutine that grows the tip from
 * scale 0 to 1, holds it for durTime seconds, shrinks it back, then hides it. It also hosts a
 * video-offer dialog whose Yes button requests a rewarded video through ADManager and runs the
 * stored callback on success.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;


public class Tips : MonoBehaviour {

	public static Tips Instance;
	public GameObject tips;
	public Text text1;
    public Text text2;
  
	float scaleStep;

	[Header("提示持续时间")]public float durTime=1f;
	[Header("提示变化所花时间*100")]public float changeTime=12;
	[SerializeField] GameObject diaGameObject;
	[SerializeField] Text textDesc;
	// Use this for initialization
	void Awake () {
		Instance = this;
		DontDestroyOnLoad (this.gameObject);
		tips.SetActive (false);
		diaGameObject.SetActive(false);
	}

	public void ShowTips (string text)
	{
		text1.text = text;
		text2.text = text;
		// Example: changeTime 12 gives a step of 1/12, so 12 steps of at least 0.01 s each bring
		// the scale to 1, within float rounding.
		scaleStep = 1f / changeTime;
		tips.SetActive (true);
		// A new tip restarts the animation from scale zero instead of stacking onto the running
		// one.
		StopAllCoroutines ();
		StartCoroutine ("show");
	}

	IEnumerator show ()
	{
		tips.transform.localScale = Vector3.zero;
		for (int i = 0; i < changeTime; i++) 
		{
			tips.transform.localScale += Vector3.one * scaleStep;
			yield return new WaitForSeconds (0.01f);
		}
         
		yield return new WaitForSeconds(durTime);
		
		for (int i = 0; i < changeTime; i++) {
            tips.transform.localScale -= Vector3.one * scaleStep;
            yield return new WaitForSeconds (0.01f);
        }
		tips.SetActive(false);
    }
	System.Action videoCallback;
	public void setVideoDia(string desc, Action succ)
	{
		diaGameObject.SetActive(true);
		textDesc.text = desc;
		videoCallback = succ;
	}



	public void onClickBtnYes()
	{
		// The dialog closes and the stored callback runs only on video success; failure leaves the
		// dialog open.
		ADManager._instance.showVideo(() =>
		{
			diaGameObject.SetActive(false);
			videoCallback();
		},null);

	}
	public void onClickBtnNo()
	{
         diaGameObject.SetActive(false);
		videoCallback = null;
	}
}
