// Stand-in for Unity's Android bridge and for the Android app that hosts Unity. With no host
// (Engine.SetHost(null)) every Call throws, as off Android. With a host each call is printed as
// "activity: METHOD ARGS" and answered from the host's entry for METHOD, if it has one:
// {"METHOD": {"reply": "onHomeResult", "json": {...}}} hands the json, as a string, to that method
// of the AndroidJavaProxy among the arguments; {"object": "LoadIng", ...} sends it as a message to
// the active object of that name, as UnityPlayer.UnitySendMessage does.
using System;
using System.Linq;
using Stubs;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        /// <summary>Any static field gives the one activity.</summary>
        public T GetStatic<T>(string fieldName) where T : AndroidJavaObject, new()
        {
            return new T();
        }

        public void Call(string methodName, params object[] args)
        {
            if (Engine.Host == null)
            {
                throw new Exception("no Android host for " + methodName);
            }
            Console.WriteLine("activity: " + methodName + " " + string.Join(" ", args.Select(a => a is AndroidJavaProxy ? a.GetType().Name : a)));
            if (!Engine.Host.ContainsKey(methodName))
            {
                return;
            }
            LitJson.JsonData entry = Engine.Host[methodName];
            LitJson.JsonData json = entry["json"];
            string text = json == null ? null : json.IsString ? (string)json : json.ToJson();
            AndroidJavaProxy proxy = args.OfType<AndroidJavaProxy>().FirstOrDefault();
            if (proxy != null)
            {
                proxy.Invoke((string)entry["reply"], new object[] { text });
            }
            else
            {
                GameObject.Find((string)entry["object"])?.SendMessage((string)entry["reply"], text);
            }
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className)
        {
        }
    }

    /// <summary>The host calls the Java interface's methods; they reach the C# methods of the same name.</summary>
    public class AndroidJavaProxy
    {
        public AndroidJavaProxy(string javaInterface)
        {
        }

        public virtual AndroidJavaObject Invoke(string methodName, object[] args)
        {
            Engine.Call(this, methodName, args);
            return null;
        }
    }
}
