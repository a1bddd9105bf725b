// Stand-in only: the part of Unity that runs a game, kept plain: the objects of the loaded level,
// the lifecycle calls (Awake, Start, Update and messages, on private methods too), coroutines,
// delayed Destroy, Instantiate and level loading. The host drives it frame by frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<(Object target, float time)> destroys = new List<(Object, float)>();
        static readonly Dictionary<int, (string name, Action build)> levels = new Dictionary<int, (string, Action)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal static int pendingLevel = -1;
        internal static AsyncOperation pendingOperation;
        static bool building;
        static int suspended, frame;

        /// <summary>Every object of the loaded level, prefabs and inactive ones included.</summary>
        public static IReadOnlyList<GameObject> Objects => objects;

        public static void RegisterLevel(int index, string name, Action build) => levels[index] = (name, build);

        /// <summary>Destroys the level's objects, builds the level and then wakes what is active.</summary>
        public static void Load(int index)
        {
            foreach (GameObject g in objects.ToList())
                DestroyNow(g);
            coroutines.Clear();
            destroys.Clear();
            Application.loadedLevel = index;
            Application.loadedLevelName = levels[index].name;
            building = true;
            try { levels[index].build(); }
            finally { building = false; }
            foreach (GameObject g in objects.Where(g => g.transform.parent is null).ToList())
                AwakeAll(g);
        }

        /// <summary>One frame: Start where due, Update, then the coroutines and timed destroys.</summary>
        public static void Frame(float seconds)
        {
            // Only Start and Update are called here. Unlike Unity, there is no FixedUpdate,
            // LateUpdate or physics step, so collisions and triggers arrive only as messages that
            // the host sends.
            frame++;
            Time.deltaTime = seconds * Time.timeScale;
            foreach (MonoBehaviour b in Behaviours().Where(b => !b.started))
                if (Runs(b))
                {
                    b.started = true;
                    Call(b, "Start", null);
                }
            foreach (MonoBehaviour b in Behaviours().Where(b => b.started))
                if (Runs(b))
                    Call(b, "Update", null);
            foreach (Coroutine c in coroutines.ToList())
            {
                if (c.owner.destroyed || !c.owner.gameObject.live)
                    coroutines.Remove(c);
                else if (c.frame != frame && (c.wait -= Time.deltaTime) <= 0)
                    Step(c);
            }
            for (int i = 0; i < destroys.Count; i++)
                destroys[i] = (destroys[i].target, destroys[i].time - Time.deltaTime);
        }

        /// <summary>What Unity does at the end of a frame: due destroys, then a requested level load.</summary>
        public static void EndOfFrame()
        {
            foreach (var d in destroys.Where(d => d.time <= 0).ToList())
            {
                destroys.Remove(d);
                DestroyNow(d.target);
            }
            if (pendingLevel < 0)
                return;
            int level = pendingLevel;
            AsyncOperation operation = pendingOperation;
            pendingLevel = -1;
            pendingOperation = null;
            Load(level);
            if (operation != null)
                operation.isDone = true;
        }

        /// <summary>Calls a method of any visibility by name; an exception is printed and the game goes on.</summary>
        public static object Call(Component target, string methodName, object value)
        {
            Type type = target.GetType();
            if (!methods.TryGetValue((type, methodName), out MethodInfo method))
            {
                for (Type t = type; t != null && method == null; t = t.BaseType)
                    method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length <= 1);
                methods[(type, methodName)] = method;
            }
            if (method == null)
                return null;
            try
            {
                return method.Invoke(target, method.GetParameters().Length == 0 ? null : new[] { value });
            }
            catch (TargetInvocationException e)
            {
                Print(e.InnerException);
                return null;
            }
        }

        internal static IEnumerable<GameObject> SceneObjects() => objects.Where(g => g.live);

        static List<MonoBehaviour> Behaviours() => SceneObjects().SelectMany(g => g.components).OfType<MonoBehaviour>().ToList();

        static bool Runs(MonoBehaviour b) => b.awoken && b.enabled && !b.destroyed && b.gameObject.live;

        static void Print(Exception e)
        {
            Console.WriteLine($"{e.GetType().Name}: {e.Message}");
            Console.WriteLine(e.StackTrace?.Split('\n')[0].Trim());
        }

        internal static void AwakeAll(GameObject g)
        {
            if (building || suspended > 0 || g.transform is null || !g.live)
                return;
            foreach (MonoBehaviour b in g.GetComponents<MonoBehaviour>())
                if (!b.awoken && !b.destroyed)
                {
                    b.awoken = true;
                    Call(b, "Awake", null);
                }
            foreach (Transform child in g.transform.children.ToList())
                AwakeAll(child.gameObject);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var c = new Coroutine { owner = owner, routine = routine, frame = frame };
            coroutines.Add(c);
            Step(c);
            return c;
        }

        // Runs a coroutine to its next yield: null waits a frame, WaitForSeconds counts down scaled time.
        static void Step(Coroutine c)
        {
            bool more;
            try { more = c.routine.MoveNext(); }
            catch (Exception e) { Print(e); more = false; }
            // Any yielded value other than WaitForSeconds waits just one frame here, a nested
            // coroutine included; Unity waits for a nested coroutine to finish.
            if (more)
                c.wait = c.routine.Current is WaitForSeconds w ? w.seconds : 0f;
            else
                coroutines.Remove(c);
        }

        internal static void Destroy(Object target, float time)
        {
            if (!(target is null))
                destroys.Add((target, time));
        }

        static void DestroyNow(Object target)
        {
            if (target.destroyed)
                return;
            // Unlike Unity, no OnDisable or OnDestroy is called on destroyed behaviours, either
            // here or when a level load clears the objects.
            target.destroyed = true;
            if (target is Component component)
            {
                component.gameObject.components.Remove(component);
                return;
            }
            var g = (GameObject)target;
            foreach (Transform child in g.transform.children.ToList())
                DestroyNow(child.gameObject);
            g.transform.parent?.children.Remove(g.transform);
            foreach (Component c in g.components)
                c.destroyed = true;
            objects.Remove(g);
        }

        // Clones the whole hierarchy; public fields are copied and references into it re-pointed.
        internal static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            suspended++;
            GameObject clone = CloneTree(source, null, map);
            // Only public fields are copied, and only Object arrays are re-pointed. Unity also
            // copies private fields marked SerializeField and re-points references inside lists.
            foreach (var pair in map.Where(p => p.Key is Component).ToList())
                for (Type t = pair.Key.GetType(); t != typeof(Component); t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
                        f.SetValue(pair.Value, Remap(f.GetValue(pair.Key), map));
            suspended--;
            clone.name = source.name + "(Clone)";
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            AwakeAll(clone);
            return map[original];
        }

        static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name, source.transform.GetType()) { tag = source.tag, layer = source.layer };
            copy.SetActive(source.activeSelf);
            copy.transform.SetParent(parent);
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (Component c in source.components.Where(c => !(c is Transform)))
                map[c] = copy.AddComponent(c.GetType());
            foreach (Transform child in source.transform.children)
                CloneTree(child.gameObject, copy.transform, map);
            return copy;
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o)
                return map.TryGetValue(o, out Object mapped) ? mapped : o;
            if (!(value is Object[] array))
                return value;
            var copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
            for (int i = 0; i < array.Length; i++)
                copy.SetValue(Remap(array[i], map), i);
            return copy;
        }
    }
}
