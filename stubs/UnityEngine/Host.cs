// Stand-in for the Unity engine: the part of Unity's player that loads a scene and runs its frames.
// Unity has no public form of this; the start and the tests call it to play the game.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Runs the loaded scene: Awake and Start, FixedUpdate every fixed 0.02 s step, Update every
    /// frame, Invoke and coroutines in game time, then the end-of-frame destroys and scene load.
    /// </summary>
    public static class Host
    {
        /// <summary>
        /// The fixed step of FixedUpdate, as Unity's default.
        /// </summary>
        public const float FixedStep = 0.02f;

        internal static readonly List<GameObject> Objects = new List<GameObject>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly List<Pending> pending = new List<Pending>();
        static readonly List<GameObject> destroyed = new List<GameObject>();
        static readonly List<Action> nextFrame = new List<Action>();
        static string sceneToLoad;
        static double time, fixedTime;

        /// <summary>
        /// True while a scene is being built: its objects wake only once all of them exist.
        /// </summary>
        internal static bool Loading;

        class Pending
        {
            public MonoBehaviour Owner;
            public double Due;
            public string Method;
            public IEnumerator Routine;
        }

        /// <summary>
        /// Registers the code that builds a scene, for SceneManager.LoadScene.
        /// </summary>
        public static void AddScene(string name, Action build)
        {
            scenes[name] = build;
        }

        /// <summary>
        /// Takes a built object and its children out of the scene, as a prefab asset.
        /// </summary>
        public static GameObject MakePrefab(GameObject root)
        {
            foreach (GameObject gameObject in root.Tree())
            {
                gameObject.InScene = false;
                Objects.Remove(gameObject);
            }
            return root;
        }

        /// <summary>
        /// Runs an action at the start of the next frame, as a plug-in's callback from a load.
        /// </summary>
        public static void NextFrame(Action action)
        {
            nextFrame.Add(action);
        }

        /// <summary>
        /// Runs one frame of the given length.
        /// </summary>
        public static void RunFrame(float seconds)
        {
            Action[] actions = nextFrame.ToArray();
            nextFrame.Clear();
            foreach (Action action in actions)
            {
                action();
            }

            StartPending();
            time += seconds;
            while (fixedTime + FixedStep <= time + 1e-6)
            {
                fixedTime += FixedStep;
                Time.time = (float)fixedTime;
                Time.deltaTime = FixedStep;
                Send("FixedUpdate");
            }
            Time.time = (float)time;
            Time.deltaTime = seconds;
            StartPending();
            Send("Update");
            RunPending();

            foreach (GameObject gameObject in destroyed)
            {
                gameObject.transform.parent?.Children.Remove(gameObject.transform);
                foreach (GameObject part in gameObject.Tree())
                {
                    part.Destroyed = true;
                    Objects.Remove(part);
                }
            }
            destroyed.Clear();
            if (sceneToLoad != null)
            {
                string name = sceneToLoad;
                sceneToLoad = null;
                Load(name);
            }
        }

        internal static void LoadScene(string name)
        {
            sceneToLoad = name;
        }

        static void Load(string name)
        {
            foreach (GameObject gameObject in Objects)
            {
                gameObject.Destroyed = true;
            }
            Objects.Clear();
            pending.Clear();
            destroyed.Clear();
            Loading = true;
            scenes[name]();
            Loading = false;
            foreach (GameObject gameObject in Objects.Where(o => o.transform.parent == null).ToArray())
            {
                Wake(gameObject);
            }
        }

        /// <summary>
        /// Calls Awake once on each script of an active object and its active children.
        /// </summary>
        internal static void Wake(GameObject gameObject)
        {
            if (Loading || !gameObject.InScene || !gameObject.activeInHierarchy)
            {
                return;
            }
            foreach (MonoBehaviour behaviour in gameObject.Components.OfType<MonoBehaviour>().ToArray())
            {
                if (!behaviour.Awoken)
                {
                    behaviour.Awoken = true;
                    Call(behaviour, "Awake");
                }
            }
            foreach (Transform child in gameObject.transform.Children.ToArray())
            {
                Wake(child.gameObject);
            }
        }

        internal static void Destroy(GameObject gameObject)
        {
            if (!destroyed.Contains(gameObject))
            {
                destroyed.Add(gameObject);
            }
        }

        internal static void Invoke(MonoBehaviour owner, string methodName, float seconds)
        {
            pending.Add(new Pending { Owner = owner, Method = methodName, Due = time + seconds });
        }

        internal static void CancelInvoke(MonoBehaviour owner, string methodName)
        {
            pending.RemoveAll(p => p.Owner == owner && p.Method == methodName);
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Step(new Pending { Owner = owner, Routine = routine });
        }

        static void Step(Pending coroutine)
        {
            if (coroutine.Routine.MoveNext())
            {
                WaitForSeconds wait = coroutine.Routine.Current as WaitForSeconds;
                coroutine.Due = time + (wait == null ? 0 : wait.Seconds);
                pending.Add(coroutine);
            }
        }

        static void RunPending()
        {
            foreach (Pending due in pending.Where(p => p.Due <= time + 1e-6).OrderBy(p => p.Due).ToArray())
            {
                pending.Remove(due);
                GameObject owner = due.Owner.gameObject;
                if (owner.Destroyed)
                {
                    continue;
                }
                if (due.Method != null)
                {
                    Call(due.Owner, due.Method);
                }
                else if (owner.activeInHierarchy)
                {
                    Step(due);
                }
            }
        }

        static MonoBehaviour[] Running()
        {
            return Objects.SelectMany(o => o.Components.OfType<MonoBehaviour>()).ToArray();
        }

        static void StartPending()
        {
            foreach (MonoBehaviour behaviour in Running())
            {
                if (!behaviour.Started && behaviour.enabled && behaviour.gameObject.activeInHierarchy)
                {
                    behaviour.Started = true;
                    Call(behaviour, "Start");
                }
            }
        }

        static void Send(string methodName)
        {
            foreach (MonoBehaviour behaviour in Running())
            {
                if (behaviour.Started && behaviour.enabled && behaviour.gameObject.activeInHierarchy)
                {
                    Call(behaviour, methodName);
                }
            }
        }

        /// <summary>
        /// Calls a script's message by name, private ones too; as in Unity, an exception is logged
        /// and the other scripts go on.
        /// </summary>
        internal static void Call(Component target, string methodName, object value = null)
        {
            MethodInfo method = target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length <= 1);
            if (method == null)
            {
                return;
            }
            try
            {
                method.Invoke(target, method.GetParameters().Length == 0 ? null : new[] { value });
            }
            catch (TargetInvocationException e)
            {
                Console.Error.WriteLine(e.InnerException);
            }
        }

        /// <summary>
        /// Copies an object with its children and components, their field values included; fields
        /// that point inside the copied object point at the copy.
        /// </summary>
        internal static GameObject Copy(GameObject original)
        {
            Dictionary<object, object> copies = new Dictionary<object, object>();
            GameObject copy = CopyTree(original, null, copies);
            foreach (KeyValuePair<object, object> pair in copies.Where(p => p.Key is Component && !(p.Key is Transform)))
            {
                for (Type type = pair.Key.GetType(); type != typeof(Component); type = type.BaseType)
                {
                    foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        object value = field.GetValue(pair.Key);
                        if (!field.IsDefined(typeof(NonSerializedAttribute), false))
                        {
                            field.SetValue(pair.Value, value != null && copies.ContainsKey(value) ? copies[value] : value);
                        }
                    }
                }
            }
            return copy;
        }

        static GameObject CopyTree(GameObject original, Transform parent, Dictionary<object, object> copies)
        {
            GameObject copy = new GameObject(original.name, original.transform.GetType());
            copy.tag = original.tag;
            copy.Active = original.activeSelf;
            copies[original] = copy;
            copy.transform.Attach(parent);
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localRotation = original.transform.localRotation;
            copy.transform.localScale = original.transform.localScale;
            foreach (Component component in original.Components.Where(c => !(c is Transform)))
            {
                copies[component] = copy.Attach(component.GetType());
            }
            foreach (Transform child in original.transform.Children)
            {
                CopyTree(child.gameObject, copy.transform, copies);
            }
            return copy;
        }
    }
}
