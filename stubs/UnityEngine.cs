// Stand-in for the Unity engine (UnityEngine, UnityEngine.SceneManagement): only the members that
// src/, the example and the tests call, acting as Unity does. Frames and scenes run in Engine.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Stubs;

namespace UnityEngine
{
    public class Object
    {
        public string name { get; set; }

        /// <summary>As in Unity the object goes at the end of the frame.</summary>
        public static void Destroy(Object obj)
        {
            // Only a GameObject is queued. Destroying a component does nothing in this stub,
            // unlike Unity, which removes that component at the end of the frame.
            if (obj is GameObject o)
            {
                Engine.Destroyed.Add(o);
            }
        }
    }

    public enum SendMessageOptions
    {
        RequireReceiver,
        DontRequireReceiver
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        private bool removed;
        public Transform transform { get; }
        public string tag { get; set; } = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && !removed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.Roots.Add(this);
        }

        /// <summary>The active object of that name, or null.</summary>
        public static GameObject Find(string name)
        {
            return Engine.Objects().FirstOrDefault(o => o.name == name && o.activeInHierarchy);
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T AddComponent<T>() where T : Component
        {
            T c = Activator.CreateInstance<T>();
            c.gameObject = this;
            components.Add(c);
            if (c is MonoBehaviour b && !Engine.Building && activeInHierarchy)
            {
                b.Wake();
            }
            return c;
        }

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            activeSelf = value;
            if (Engine.Building || was == activeInHierarchy)
            {
                return;
            }
            if (value)
            {
                Enable();
            }
            else
            {
                Disable();
            }
        }

        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            bool received = false;
            foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToArray())
            {
                received |= Engine.Call(b, methodName, value);
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
            {
                Debug.Log("SendMessage " + methodName + " has no receiver!");
            }
        }

        // Awake on first activation, then OnEnable, for this object and its active children.
        internal void Enable()
        {
            foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToArray())
            {
                b.Wake();
            }
            foreach (Transform child in transform)
            {
                if (child.gameObject.activeSelf)
                {
                    child.gameObject.Enable();
                }
            }
        }

        // OnDisable, and the object's coroutines stop, as in Unity.
        internal void Disable()
        {
            foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToArray())
            {
                Engine.Call(b, "OnDisable");
                Engine.Coroutines.ForEach(c => c.done |= c.owner == b);
            }
            foreach (Transform child in transform)
            {
                if (child.gameObject.activeSelf)
                {
                    child.gameObject.Disable();
                }
            }
        }

        // Destroyed: disabled if it was active, then taken out of the scene.
        internal void Remove()
        {
            if (activeInHierarchy)
            {
                Disable();
            }
            removed = true;
            transform.SetParent(null);
            Engine.Roots.Remove(this);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Transform : Component, IEnumerable
    {
        private readonly List<Transform> children = new List<Transform>();
        public Transform parent { get; private set; }

        public void SetParent(Transform newParent)
        {
            parent?.children.Remove(this);
            // The object leaves Roots for any new parent, null included, so SetParent(null) drops
            // it from Objects() and Find in this stub. In Unity it would become a root.
            Engine.Roots.Remove(gameObject);
            parent = newParent;
            newParent?.children.Add(this);
        }

        public IEnumerator GetEnumerator()
        {
            return children.ToList().GetEnumerator();
        }

        /// <summary>SendMessage to this object and every active child below it.</summary>
        public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options)
        {
            // The options argument is ignored and every object gets DontRequireReceiver, so no
            // missing-receiver log appears in this stub, unlike Unity, which honours
            // RequireReceiver.
            foreach (GameObject o in Engine.Tree(gameObject).Where(o => o.activeInHierarchy))
            {
                o.SendMessage(methodName, parameter, SendMessageOptions.DontRequireReceiver);
            }
        }
    }

    public class Behaviour : Component
    {
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awake;
        internal bool started;

        internal void Wake()
        {
            if (!awake)
            {
                awake = true;
                Engine.Call(this, "Awake");
            }
            Engine.Call(this, "OnEnable");
        }

        /// <summary>Runs the routine to its first yield now; the frames resume it.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine c = new Coroutine { owner = this, routine = routine };
            Engine.Coroutines.Add(c);
            c.Step();
            return c;
        }

        /// <summary>Stopped from inside itself, the routine ends at its next yield.</summary>
        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null)
            {
                routine.done = true;
            }
        }
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal bool done;
        internal int resumeFrame;

        internal void Step()
        {
            bool more = routine.MoveNext();
            done |= !more;
            WaitForSecondsRealtime wait = routine.Current as WaitForSecondsRealtime;
            // Any other yielded value, including a nested IEnumerator or Coroutine, resumes after
            // one frame in this stub, unlike Unity, which waits for it to finish. Realtime waits
            // are rounded to whole frames.
            resumeFrame = Engine.Frames + (wait == null ? 1 : Math.Max(1, (int)Math.Round(wait.seconds / Engine.Step)));
        }
    }

    public class WaitForSecondsRealtime
    {
        internal readonly float seconds;

        public WaitForSecondsRealtime(float time)
        {
            seconds = time;
        }
    }

    public class AsyncOperation
    {
        internal string scene;
        public float progress { get; internal set; }
        public bool isDone { get; internal set; }
        public bool allowSceneActivation { get; set; } = true;
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.Error.WriteLine(message);
        }
    }

    /// <summary>Kept in memory for the run.</summary>
    public static class PlayerPrefs
    {
        public static int GetInt(string key, int defaultValue)
        {
            return Engine.Prefs.TryGetValue(key, out object v) ? (int)v : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Engine.Prefs[key] = value;
        }

        public static string GetString(string key)
        {
            return Engine.Prefs.TryGetValue(key, out object v) ? (string)v : "";
        }

        public static void SetString(string key, string value)
        {
            Engine.Prefs[key] = value;
        }
    }

    public static class JsonUtility
    {
        public static T FromJson<T>(string json)
        {
            return LitJson.JsonMapper.ToObject<T>(json);
        }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
    }

    /// <summary>A blank placeholder that has only its name.</summary>
    public class Sprite : Object
    {
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = new Color(1, 1, 1, 1);
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
        }

        public void Pause()
        {
            isPlaying = false;
        }
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha { get; set; } = 1;
        public bool blocksRaycasts { get; set; } = true;
    }

    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }

        /// <summary>A PNG gives its size from its header. False for anything else.</summary>
        public bool LoadImage(byte[] bytes)
        {
            byte[] png = { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A };
            if (bytes.Length < 24 || !bytes.Take(8).SequenceEqual(png))
            {
                return false;
            }
            // Only the size is read and no pixels are kept. Unity also decodes the pixel data and
            // accepts JPG, which this stub refuses with false.
            width = (bytes[16] << 24) | (bytes[17] << 16) | (bytes[18] << 8) | bytes[19];
            height = (bytes[20] << 24) | (bytes[21] << 16) | (bytes[22] << 8) | bytes[23];
            return true;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Progress rises each frame to 0.9; with allowSceneActivation the scene is switched at the end of that frame.</summary>
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            Engine.Loading = new AsyncOperation { scene = sceneName };
            return Engine.Loading;
        }
    }
}
