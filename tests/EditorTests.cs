/*
 * Runs the overseas menu item and the clear item against a fresh project folder seeded with old
 * values. It then expects AndroidManifestConfig's package name and key in the manifest meta-data,
 * and its company, product and Android identifier in the settings. It also expects portrait
 * orientation, version 1.0 with code 1, the scripting backend untouched and saved prefs wiped.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class EditorTests : SceneTest
{
    [Fact]
    public void SDKToolWritesTheOverseasPackageSettingsAndClearsSavedData()
    {
        // Each run gets a new temporary folder as its working directory, because the paths below
        // are built from the current directory.
        Directory.SetCurrentDirectory(Directory.CreateTempSubdirectory().CreateSubdirectory("game").FullName);
        string manifest = Environment.CurrentDirectory + "\\Assets\\Plugins\\Android\\AndroidManifest.xml";
        string settings = Environment.CurrentDirectory + "\\ProjectSettings\\ProjectSettings.asset";
        string meta = "<meta-data android:name=\"{0}\" android:value=\"{1}\"/>";
        File.WriteAllLines(manifest, new[] { string.Format(meta, "Package_Name", "old"), string.Format(meta, "UMENG_APPKEY", "old"), "<activity android:screenOrientation=\"landscape\">" });
        // The scriptingBackend entry has its own Android: line, and the expected output keeps it
        // as 1, so only the identifier's Android line may change.
        File.WriteAllLines(settings, new[] { "  companyName: Old", "  productName: Old", "  applicationIdentifier:", "    Android: com.old", "  scriptingBackend:", "    Android: 1", "  bundleVersion: 0.9", "  AndroidBundleVersionCode: 7" });
        PlayerPrefs.SetInt("level", 3);

        SDKTool.setHaiwai();
        SDKTool.cleanData();

        Assert.Equal(new[] { string.Format(meta, "Package_Name", AndroidManifestConfig.packageName), string.Format(meta, "UMENG_APPKEY", AndroidManifestConfig.umengKey), "<activity android:screenOrientation=\"portrait\">" }, File.ReadAllLines(manifest));
        Assert.Equal(new[] { "  companyName: " + AndroidManifestConfig.companeName, "  productName: " + AndroidManifestConfig.productName, "  applicationIdentifier:", "    Android: " + AndroidManifestConfig.packageName, "  scriptingBackend:", "    Android: 1", "  bundleVersion: 1.0", "  AndroidBundleVersionCode: 1" }, File.ReadAllLines(settings));
        Assert.Equal(0, PlayerPrefs.GetInt("level"));
    }
}
