// Stand-in for Unity's Android bridge (not the Android app): each call on a Java object is printed as
// "[Android] method args" and kept in AndroidJavaObject.calls. The app, its ad and tracking SDKs and the
// red-packet server behind it are not rebuilt.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        public static readonly List<string> calls = new List<string>();
        protected readonly string className;

        public AndroidJavaObject(string className) { this.className = className; }

        public void Call(string methodName, params object[] args)
        {
            string line = (methodName + " " + string.Join(" ", args)).Trim();
            calls.Add(line);
            Console.WriteLine("[Android] " + line);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }

        public T GetStatic<T>(string fieldName) where T : AndroidJavaObject =>
            (T)new AndroidJavaObject(className + "." + fieldName);
    }
}
