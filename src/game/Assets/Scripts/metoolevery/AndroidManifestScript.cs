/*
 * Rewrites the project's AndroidManifest.xml and ProjectSettings.asset in place. A lazily created
 * singleton copies AndroidManifestConfig values. init_pkg_value patches manifest attribute values
 * and screen orientation, and init_settings_value patches settings keys. Both read all lines, edit
 * the lines that contain the key, and write the whole file back; a missing file is skipped without
 * error.
 */
using UnityEngine;
using System;
using System.IO;
using System.Text.RegularExpressions;

public class AndroidManifestScript
{
	public bool islandscape =AndroidManifestConfig.islandscape;
	public string companeName = AndroidManifestConfig.companeName;
	public string productName = AndroidManifestConfig.productName;
	public string packageName = AndroidManifestConfig.packageName;
	public string umengKey = AndroidManifestConfig.umengKey;

	public string chinese_productName = AndroidManifestConfig.chinese_productName;
	public string chinese_packageName = AndroidManifestConfig.chinese_packageName;
	public string chinese_umengKey = AndroidManifestConfig.chinese_umengKey;
	static AndroidManifestScript _instance;
	/// <summary>
	/// Built from the process working directory with backslash separators, so these point into the
	/// project only when that directory is the project root.
	/// </summary>
	string manifestPath = Environment.CurrentDirectory + "\\Assets\\Plugins\\Android\\AndroidManifest.xml";
	string settingsPath = Environment.CurrentDirectory + "\\ProjectSettings\\ProjectSettings.asset";
	public static AndroidManifestScript getInstance()
	{
		if (_instance == null)
		{
			_instance = new AndroidManifestScript();
		}
		return _instance;
	}
	public void Start()
	{
	}

	public void init_pkg_value(string packageName, string umengKey)
	{



		// Every line containing the key has the text between android:value=" and the next quote
		// replaced.
		ReplaceValue(manifestPath,"Package_Name","android:value=\"","\"",packageName);
		ReplaceValue(manifestPath, "UMENG_APPKEY", "android:value=\"","\"",umengKey);

		// Here the opening and closing markers are both a quote, so the first quoted value after
		// android:screenOrientation is swapped for landscape or portrait.
		if (islandscape)
		{
			ReplaceValue( manifestPath, "android:screenOrientation", "\"", "\"", "landscape");

		}
		else {
			ReplaceValue(  manifestPath, "android:screenOrientation", "\"", "\"", "portrait");

		}


	}

	public void init_settings_value(string gamename,string company,string packageName)
	{
		
		
		ReplaceSettingValue(settingsPath, "companyName", ": ", company);
		ReplaceSettingValue(settingsPath, "productName", ": ", gamename);
		// The leading spaces and colon narrow the match; ReplaceSettingValue then accepts this
		// line only when the previous line contains applicationIdentifier.
		ReplaceSettingValue(settingsPath, "    Android:", ": ", packageName);
		// Version name and code are reset to 1.0 and 1 on every run.
		ReplaceSettingValue(settingsPath, "bundleVersion", ": ", "1.0");
		ReplaceSettingValue(settingsPath, "AndroidBundleVersionCode", ": ", "1");
		

	}
	
	
	public void ReplaceValue(string fpath,string bjStr,string bfStr,string afStr,string rpconent)
	{
		//1.读取所有内容。
		//1.1从后面查找第一次的indexof，找到之前的内容1
		//1.2从indexof开始向后查找截取长度，得到截取后的字符段。
		//1.3从这个段内容里找af字符，找到之前的内容2。以及后面的内容3。
		//把内容3插入进去，最终输出内容1+内容2+content+内容3..
		MonoBehaviour.print(rpconent);
		// Matching is by substring, so every line that contains bjStr is rewritten, not only the
		// first.
		if (File.Exists(fpath))
		{
			string[] temp = File.ReadAllLines(fpath);
			for (int i = 0; i < temp.Length; i++)
			{
				if (temp[i].Contains(bjStr))
				{
					temp[i]=replace(temp[i], bjStr, bfStr, afStr, rpconent);
					
				}
			}
			File.WriteAllLines(fpath, temp);
		}
	}
	public void ReplaceSettingValue(string fpath, string bjStr, string fgf, string rpconent)
	{
		//1.读取所有内容。
		//2.找到相关内容，分割出左右两边所有内容
		//3.右侧内容替换掉rpcontent输出
		MonoBehaviour.print(rpconent);

		string lastParams = "";
		if (File.Exists(fpath))
		{
			string[] temp = File.ReadAllLines(fpath);
			for (int i = 0; i < temp.Length; i++)
			{
				if (temp[i].Contains(bjStr))
				{
					// fgf is used as a regex pattern, case-insensitive; temps[1] is the text after
					// the first separator. Example: "  productName: Old" splits into "
					// productName" and "Old", and the line becomes "  productName: New".
					string[] temps=Regex.Split(temp[i],fgf, RegexOptions.IgnoreCase);
					if (temps.Length > 1)
                    {
						// The Android entry is edited only under applicationIdentifier, so other
						// keys with an Android sub-entry stay untouched.
						if (temps[0].Equals("    Android") && lastParams.Contains("applicationIdentifier"))
						{
							temp[i] = temp[i].Replace(temps[1], rpconent);
						}else if (!temps[0].Equals("    Android"))
						{
							temp[i] = temp[i].Replace(temps[1], rpconent);
						}
							
					}
				}
				// Records the current line after any edit, for the applicationIdentifier check on
				// the next line.
				lastParams = temp[i];
			}
			File.WriteAllLines(fpath, temp);
		}
	}

	/// <summary>
	/// Keeps everything up to and including bfStr (searched from bjStr onward), inserts rpconent,
	/// and resumes at the first afStr after it. Example: for android:name="UMENG_APPKEY"
	/// android:value="old"/&gt; with new value k, the result ends android:value="k"/&gt;. bfStr
	/// must follow bjStr, and afStr must follow bfStr, on the same line.
	/// </summary>
	public string replace(string totalStr, string bjStr, string bfStr, string afStr, string rpconent)
	{
		int indexof = totalStr.IndexOf(bjStr);
		string before1 = totalStr.Substring(0, indexof);
		
		string before2 = totalStr.Substring(indexof, totalStr.Length - indexof);
		int indexofbf = before2.IndexOf(bfStr);
		string before3 = before2.Substring(0, indexofbf + bfStr.Length);
		string after = before2.Substring(indexofbf + bfStr.Length, before2.Length - (indexofbf + bfStr.Length));

		int indexofaf = after.IndexOf(afStr);
		string after2 = after.Substring(indexofaf, after.Length - indexofaf);
		return before1 + before3 + rpconent + after2;
	}
}
