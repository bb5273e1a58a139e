/*
 * Static build values (landscape flag, names, package and key) that AndroidManifestScript copies
 * in its field initializers; the chinese_-prefixed fields hold a second set.
 */
using UnityEngine;


public class AndroidManifestConfig{
	public static bool islandscape = false;//是否横屏显示
    public static string companeName = "aaaaaaaaaaa";
    public static string productName = "aaaaaaaaaaa";
    public static string packageName = "aaaaaaaaaaa";
    public static string umengKey = "aaaaaaaaaaa";

	public static string chinese_productName="糖饼大挑战";
	public static string chinese_packageName="com.misatra.tbdtz";
	public static string chinese_umengKey="aaaaaaaaaaa";
}
