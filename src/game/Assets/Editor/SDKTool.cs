/*
 * Registers three editor menu items: one wipes every saved preference, and two feed either the
 * overseas or the domestic package name, Umeng key and product name from AndroidManifestScript's
 * single instance into its manifest and project-settings writers.
 */
using UnityEngine;
using UnityEditor;

public class SDKTool
{
	//清除存档数据
	[MenuItem("SDKTool/清除")]
	public static void cleanData()
	{
		PlayerPrefs.DeleteAll();
	}

	//海外版的包名、友盟key、游戏名和公司名
	[MenuItem("SDKTool/海外")]
	public static void setHaiwai()
	{
		AndroidManifestScript script = AndroidManifestScript.getInstance();
		script.init_pkg_value(script.packageName, script.umengKey);
		script.init_settings_value(script.productName, script.companeName, script.packageName);
	}

	//国内版的包名、友盟key、游戏名和公司名
	[MenuItem("SDKTool/国内")]
	public static void setGuonei()
	{
		AndroidManifestScript script = AndroidManifestScript.getInstance();
		script.init_pkg_value(script.chinese_packageName, script.chinese_umengKey);
		// The company name is the same for both editions; only the package name, key and product
		// name switch.
		script.init_settings_value(script.chinese_productName, script.companeName, script.chinese_packageName);
	}
}
