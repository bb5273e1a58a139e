/*
 * Publishes the last instance to wake through a static field, and at Start, when the export box is
 * ticked, passes its own object to FileManager to export the interface's texts. It also tells
 * other code whether the system language is Chinese.
 */
using UnityEngine;

public class LanguageManager : MonoBehaviour {
    public static LanguageManager _instance;
    [Tooltip("界面是否用中文制作")]
    public bool isChinese;
    [Tooltip("翻译后使用的字体")]
    public Font font;
    [Tooltip("勾选后导出界面文字到 E:/languageconfig.txt")]
    public bool printTextArrr;

    void Awake () {
        _instance = this;
    }

    void Start () {
        if (printTextArrr)
        {
            FileManager.addRootText(gameObject);
            FileManager.partText(gameObject);
        }
    }

    //1：中文，0：其他
    public static int getLanguageType () {
        SystemLanguage language = Application.systemLanguage;
        // Any of the three Chinese variants gives 1; every other language, unknown included, gives
        // 0.
        if (language == SystemLanguage.Chinese || language == SystemLanguage.ChineseSimplified || language == SystemLanguage.ChineseTraditional)
        {
            return 1;
        }
        return 0;
    }
}
