/*
 * Collects distinct non-numeric UI Text strings from a prefab hierarchy into the static addht.
 * Each new string is appended as a line to a fixed text file, but only while
 * LanguageManager._instance exists with printTextArrr set.
 */
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;


public class FileManager : MonoBehaviour
{
    public static Dictionary<string, string> addht = new Dictionary<string, string>();

    //第一版 添加根部的text
    public static void addRootText(GameObject gopart) {

        // Deleting the file makes later partText calls start a fresh list.
        string fpath = "E:/languageconfig.txt";
        if (File.Exists(fpath))
        {
            File.Delete(fpath);
        }
    }
    //储存预制物内部包含的字串
    public static void partText(GameObject gopart)
    {
        // Passing true includes inactive children in the scan.
        foreach (Transform t in gopart.transform.GetComponentsInChildren<Transform>(true))
        {
            Text t1 = t.GetComponent<Text>();
            if (t1)
            {
                string textname =t1.text;
                // addht is static, so each string is recorded once per session even across several
                // prefabs. Example: the text "Start" is written as {"1.0","","Start"},
                if (!addht.ContainsKey(textname) && !IsNumeric(textname))
                {
                    addht.Add(textname, "");
                    string t2 = "{\"1.0\",\"\",\"" + textname + "\"},";
                    WriteFile("E:/languageconfig.txt", t2);
                }
            }

        }

    }
    public static void WriteFile(string Path, string Strings)
	{

        if (!LanguageManager._instance || !LanguageManager._instance.printTextArrr)
        {
            return;
        }
		if (!File.Exists(Path))
		{
			FileStream fs = File.Create(Path);
			fs.Close();
			fs.Dispose();
		}

		StreamWriter sw = new StreamWriter(Path, true, System.Text.Encoding.UTF8);
		sw.WriteLine(Strings);
		sw.Close();
		sw.Dispose();
	}

    /// <summary>
    /// Matches an optional sign, digits, an optional dot and digits. An empty string also matches,
    /// so empty texts are skipped; "12.5" is skipped and "Lv.2" is kept.
    /// </summary>
    public static bool IsNumeric(string value)
    {
        return Regex.IsMatch(value, @"^[+-]?\d*[.]?\d*$");
    }

}
