/*
 * Loads the scene whose build index is the 'level' PlayerPrefs value (default 1) in the background
 * and holds activation for 2 seconds, so this screen stays up at least that long.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class health : MonoBehaviour {
	
	AsyncOperation async;
	int lvl;
	void Start () {
		StartCoroutine("LoadGame");
	}
    IEnumerator LoadGame()
	{
	
	   lvl = PlayerPrefs.GetInt("level",1);
       async = SceneManager.LoadSceneAsync(lvl);//异步加载 XScene（场景资源）
       async.allowSceneActivation = false;//禁止跳转场景
       yield return new WaitForSeconds(2);  
	   async.allowSceneActivation = true;//允许场景切换
	}
	
}
