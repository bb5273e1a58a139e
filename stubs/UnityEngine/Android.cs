// Stand-in for the Android side, which cannot be had here: the game's Java activity with its ad SDK
// (com.game.common.UnityMainActivity, com.unity3d.player.UnityPlayer.currentActivity) is an ad service,
// not rebuilt. It records and prints each call, and answers getGGtype with the ad strategy that the
// scene's host sets. It never sets pay_noad.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    // Stand-in's own addition: the ad strategy that the host sets, and the calls that reached the Android side.
    public static class AndroidSide
    {
        public static int ggtype;
        public static readonly List<string> calls = new List<string>();

        internal static void Record(string className, string methodName, object[] args)
        {
            string call = args.Length == 0 ? methodName : methodName + " " + string.Join(" ", args);
            calls.Add(call);
            Console.WriteLine("[Android] " + className + "." + call);
        }
    }

    public class AndroidJavaObject : IDisposable
    {
        readonly string className;

        public AndroidJavaObject(string className)
        {
            this.className = className;
        }

        public T Call<T>(string methodName, params object[] args)
        {
            AndroidSide.Record(className, methodName, args);
            // Every call but getGGtype answers default here, unlike Unity, which returns the Java
            // method's result.
            return methodName == "getGGtype" ? (T)(object)AndroidSide.ggtype : default(T);
        }

        public void CallStatic(string methodName, params object[] args)
        {
            AndroidSide.Record(className, methodName, args);
        }

        public T GetStatic<T>(string fieldName)
        {
            return (T)(object)new AndroidJavaObject(className + "." + fieldName);
        }

        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
