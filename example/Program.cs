// The start: plays Unity's part, and no more, for the game's scripts on the stand-in in stubs/.
// It builds one scene the way Unity loads one, then reads lines until input ends:
//   a number                 plays the player loop for that many seconds
//   <object> <method> [text] sends that message to the object (a button's click, the Android side's UnitySendMessage)
//   <object> SetActive true|false
//   menu <path>              runs that SDKTool menu item, as Unity's editor would
// Arguments: the ADManager's Locale_area (EN or CN) and the Android side's ad strategy (getGGtype).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEditor;
using UnityEngine;
using UnityEngine.UI;

Dictionary<string, GameObject> objects = new Dictionary<string, GameObject>();

// A root is made inactive, so that its scripts wake only once their fields are set.
GameObject Make(string name, GameObject parent = null)
{
    GameObject g = new GameObject(name);
    if (parent != null) g.transform.parent = parent.transform;
    else g.SetActive(false);
    // A later object of the same name replaces the earlier one here, so commands by name reach the
    // last one made.
    return objects[name] = g;
}

AndroidSide.ggtype = args.Length > 1 ? int.Parse(args[1]) : 3;
// Enum.Parse is case-sensitive and throws on anything but a gnhw name; EN is used when no argument
// is given.
Make("ADManager").AddComponent<ADManager>().Locale_area = Enum.Parse<ADManager.gnhw>(args.Length > 0 ? args[0] : "EN");

Tips tips = Make("Tips").AddComponent<Tips>();
tips.tips = Make("tip", tips.gameObject);
tips.text1 = Make("text1", tips.tips).AddComponent<Text>();
tips.text2 = Make("text2", tips.tips).AddComponent<Text>();
GameObject dialog = Make("dialog", tips.gameObject);
// These two fields are not public, so they are set by reflection and must keep these names.
typeof(Tips).GetField("diaGameObject", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(tips, dialog);
typeof(Tips).GetField("textDesc", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(tips, Make("desc", dialog).AddComponent<Text>());

Make("DXAdTool").AddComponent<DXAdTool>();

GameObject canvas = Make("Canvas");
canvas.AddComponent<LanguageManager>();
Make("yszcAndMoreGame", canvas).AddComponent<yszcAndMoreGame>();
Make("ADGGType", canvas).AddComponent<ADGGType>();
Make("loading", canvas).AddComponent<loadingEnable>();
Make("chinese_show", canvas).AddComponent<Chinese_show>();
Make("english_show", canvas).AddComponent<Chinese_show>().chinaShow = Chinese_show.showType.english_show;
GameObject label = Make("label", canvas);
label.AddComponent<Text>().text = "Start";
label.AddComponent<ItemTransalte>().transstr = "开始";
// The panel is turned off under a still inactive root, so its script does not wake when the Canvas
// does.
Make("panel", canvas).AddComponent<InertEnable>().gameObject.SetActive(false);

Make("health").AddComponent<health>();

GameObject game = Make("Gamemanager");
game.AddComponent<Gamemanager>().DummyList = new List<GameObject> { Make("dummy1", game), Make("dummy2", game) };
GameObject soldier = Make("soldier", game);
soldier.AddComponent<soilder>();
soldier.AddComponent<AudioSource>();
Make("bullet", soldier).AddComponent<ParticleSystem>();

foreach (GameObject root in objects.Values.Where(g => g.transform.parent == null).ToList()) root.SetActive(true);

string line;
while ((line = Console.ReadLine()) != null)
{
    // At most three words; the third holds the rest of the line as the message's text.
    string[] words = line.Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
    if (words.Length == 0) continue;
    Console.WriteLine("> " + line);
    // Invariant culture, so 0.5 reads the same under any locale; a leading number always means
    // play.
    if (float.TryParse(words[0], CultureInfo.InvariantCulture, out float seconds)) StandIn.Play(seconds);
    else if (words[0] == "menu") typeof(SDKTool).GetMethods().First(m => m.GetCustomAttribute<MenuItem>()?.menuItem == words[1]).Invoke(null, null);
    else if (words[1] == "SetActive") objects[words[0]].SetActive(words[2] == "true");
    else if (words.Length > 2) objects[words[0]].SendMessage(words[1], words[2]);
    else objects[words[0]].SendMessage(words[1]);
}
