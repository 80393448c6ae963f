// Stand-in for the Unity engine's player loop, not the real one: the host's entry (the example, the tests)
// builds a scene in code and runs it frame by frame. Written from the calls in src/, example/ and tests/.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>The scene's GameObjects; a new GameObject(name) joins it.</summary>
        public static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly HashSet<GameObject> doomed = new HashSet<GameObject>();
        static readonly HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();
        static readonly List<Routine> routines = new List<Routine>();
        static HashSet<(BoxCollider2D, BoxCollider2D)> touching = new HashSet<(BoxCollider2D, BoxCollider2D)>();
        static int frame;

        sealed class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator steps;
            public int frame;
            public float wake = -1;
        }

        /// <summary>A GameObject kept out of the scene, to be instantiated.</summary>
        public static GameObject Prefab(string name) => new GameObject(name, false);

        /// <summary>Fills a field by name, public or [SerializeField] private, as a scene does.</summary>
        public static void Set(Component component, string field, object value)
        {
            FieldInfo f = component.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (f == null || !f.IsPublic && !f.IsDefined(typeof(SerializeField)))
                throw new MissingFieldException(component.GetType().Name, field);
            f.SetValue(component, value);
        }

        /// <summary>Runs one frame: time, Start, physics and triggers, Update, coroutines, then destruction.</summary>
        public static void Frame(float seconds)
        {
            frame++;
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;

            foreach (MonoBehaviour b in All<MonoBehaviour>())
                if (Runs(b) && started.Add(b) && b.Send("Start") is IEnumerator start)
                    Run(b, start);

            // Bodies move by velocity × deltaTime once a frame here, with no fixed physics step,
            // gravity or collision response, unlike Unity's 2D physics.
            foreach (Rigidbody2D body in All<Rigidbody2D>().Where(r => r.gameObject.activeSelf))
                body.transform.position += (Vector3)(body.velocity * Time.deltaTime);

            // Any two enabled boxes on different active objects that overlap raise trigger
            // messages here, with no Rigidbody2D or isTrigger needed as in Unity, and sizes ignore
            // scale, rotation and offset.
            List<BoxCollider2D> boxes = All<BoxCollider2D>().Where(c => c.enabled && c.gameObject.activeSelf).ToList();
            var now = new HashSet<(BoxCollider2D, BoxCollider2D)>();
            for (int i = 0; i < boxes.Count; i++)
                for (int j = i + 1; j < boxes.Count; j++)
                    if (boxes[i].gameObject != boxes[j].gameObject && Overlap(boxes[i], boxes[j]))
                        now.Add((boxes[i], boxes[j]));
            foreach (var pair in now.Where(p => !touching.Contains(p)).ToList())
                Trigger("OnTriggerEnter2D", pair);
            foreach (var pair in touching.Where(p => !now.Contains(p)).ToList())
                Trigger("OnTriggerExit2D", pair);
            touching = now;

            foreach (MonoBehaviour b in All<MonoBehaviour>())
                if (Runs(b))
                    b.Send("Update");

            // Coroutines stop here only when the owner leaves the scene, not when its object is
            // deactivated, which stops them in Unity.
            foreach (Routine r in routines.ToList())
                if (r.owner.gameObject.inScene && (r.wake < 0 ? frame > r.frame : Time.time >= r.wake) && !Step(r))
                    routines.Remove(r);

            // Destroyed objects get no OnDestroy here, unlike Unity.
            foreach (GameObject g in doomed)
                Leave(g);
            doomed.Clear();
            routines.RemoveAll(r => !r.owner.gameObject.inScene);
            Input.EndFrame();
        }

        static List<T> All<T>() => objects.SelectMany(o => o.components.OfType<T>()).ToList();

        static bool Runs(MonoBehaviour b) => b.enabled && b.gameObject.activeSelf && b.gameObject.inScene;

        static bool Overlap(BoxCollider2D a, BoxCollider2D b)
        {
            Vector3 d = a.transform.position - b.transform.position;
            return Math.Abs(d.x) < (a.size.x + b.size.x) / 2 && Math.Abs(d.y) < (a.size.y + b.size.y) / 2;
        }

        static void Trigger(string message, (BoxCollider2D a, BoxCollider2D b) pair)
        {
            foreach (var (self, other) in new[] { (pair.a, pair.b), (pair.b, pair.a) })
                foreach (MonoBehaviour b in self.gameObject.components.OfType<MonoBehaviour>().ToList())
                    if (b.gameObject.inScene)
                        b.Send(message, other);
        }

        /// <summary>Runs a coroutine to its first yield: null waits a frame, WaitForSeconds that much scaled time.</summary>
        internal static void Run(MonoBehaviour owner, IEnumerator steps)
        {
            var r = new Routine { owner = owner, steps = steps };
            if (Step(r))
                routines.Add(r);
        }

        static bool Step(Routine r)
        {
            if (!r.steps.MoveNext())
                return false;
            r.frame = frame;
            r.wake = r.steps.Current is WaitForSeconds wait ? Time.time + wait.seconds : -1;
            return true;
        }

        static void Leave(GameObject g)
        {
            g.inScene = false;
            objects.Remove(g);
            foreach (Transform child in g.transform.children)
                Leave(child.gameObject);
        }

        internal static void Unload()
        {
            foreach (GameObject g in objects)
                g.inScene = false;
            objects.Clear();
            doomed.Clear();
            started.Clear();
            routines.Clear();
            touching.Clear();
        }

        /// <summary>
        /// Copies the object, its children and every field of their components; fields that point into the
        /// original's hierarchy point into the copy's. The copy joins the scene and its behaviours get Awake.
        /// </summary>
        internal static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject copy = Copy(original, map);
            foreach (Component c in map.Values.OfType<Component>())
                for (Type t = c.GetType(); t != null; t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (f.GetValue(c) is object value && map.TryGetValue(value, out object mapped))
                            f.SetValue(c, mapped);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            List<GameObject> made = map.Values.OfType<GameObject>().ToList();
            foreach (GameObject g in made)
            {
                g.inScene = true;
                objects.Add(g);
            }
            foreach (MonoBehaviour b in made.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList())
                b.Send("Awake");
            return copy;
        }

        static GameObject Copy(GameObject original, Dictionary<object, object> map)
        {
            var g = new GameObject(original.name, false) { tag = original.tag };
            g.SetActive(original.activeSelf);
            map[original] = g;
            map[original.transform] = g.transform;
            g.transform.localPosition = original.transform.localPosition;
            g.transform.localRotation = original.transform.localRotation;
            foreach (Component c in original.components.Where(c => c != original.transform))
            {
                var clone = (Component)c.Clone();
                map[c] = clone;
                g.components.Add(clone);
            }
            foreach (Transform child in original.transform.children)
            {
                Transform t = Copy(child.gameObject, map).transform;
                t.parent = g.transform;
                g.transform.children.Add(t);
            }
            return g;
        }
    }
}
