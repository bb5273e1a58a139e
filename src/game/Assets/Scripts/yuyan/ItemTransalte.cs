/*
 * In Start, replaces its Text, Image or RawImage content with transstr or trancsprite, but only
 * when the language type and LanguageManager._instance.isChinese disagree: type 1 with isChinese
 * false, or any other type with isChinese true. Text also takes LanguageManager's font if one is
 * set and differs.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemTransalte : MonoBehaviour {
	//开始语言翻译
	public string transstr;
	public Sprite trancsprite;

	// Use this for initialization
	void Start () {
        if (LanguageManager.getLanguageType() != 1 && !LanguageManager._instance.isChinese)
        {
            return;
        }
        if (LanguageManager.getLanguageType() == 1 && LanguageManager._instance.isChinese)
        {
            return;
        }
		if (gameObject.GetComponent<Text>())
        {
            Text tt = gameObject.GetComponent<Text>();
            if (tt.font != LanguageManager._instance.font && LanguageManager._instance.font) {

                tt.font = LanguageManager._instance.font;
            }
			gameObject.GetComponent<Text>().text = transstr;
		}
		if (gameObject.GetComponent<Image>())
		{
			if (trancsprite)
			gameObject.GetComponent<Image>().sprite = trancsprite;
		}
		if (gameObject.GetComponent<RawImage>())
        {
			if (trancsprite)
			gameObject.GetComponent<RawImage>().texture =trancsprite.texture;
		}
	}
	

}
