// Stand-in only: the host's entry points, which play the engine's part (frames, coroutines,
// key presses). The real engine has no such class; a test or the example calls it.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static int scene;
        internal static double now;
        internal static int frame;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Routine> routines = new List<Routine>();
        internal static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> pressedNext = new HashSet<KeyCode>();

        internal class Routine
        {
            public readonly MonoBehaviour owner;
            public readonly IEnumerator body;
            public double wakeAt;
            public int yieldedIn;
            public Routine(MonoBehaviour owner, IEnumerator body) { this.owner = owner; this.body = body; }
        }

        /// <summary>Makes Input.GetKeyDown true for the key during the next frame only.</summary>
        public static void Press(KeyCode key) => pressedNext.Add(key);

        /// <summary>Runs frames of 1/60 s until that much time has passed.</summary>
        public static void Run(float seconds)
        {
            for (int i = (int)System.Math.Ceiling(seconds * 60 - 0.001); i > 0; i--) Frame(1f / 60);
        }

        /// <summary>Start for behaviours not yet started, Update, coroutines, then LateUpdate.</summary>
        public static void Frame(float deltaTime)
        {
            frame++;
            now += deltaTime;
            Time.deltaTime = deltaTime;
            pressed.UnionWith(pressedNext);
            pressedNext.Clear();

            foreach (MonoBehaviour b in Behaviours())
                if (b.gameObject.Live && !b.started)
                {
                    b.started = true;
                    Call(b, "Start");
                }
            foreach (MonoBehaviour b in Behaviours())
                if (b.gameObject.Live) Call(b, "Update");
            foreach (Routine r in routines.ToArray())
                if (routines.Contains(r) && r.yieldedIn < frame && now + 1e-6 >= r.wakeAt)
                {
                    routines.Remove(r);
                    Step(r);
                }
            foreach (MonoBehaviour b in Behaviours())
                if (b.gameObject.Live) Call(b, "LateUpdate");
            pressed.Clear();
        }

        static MonoBehaviour[] Behaviours() =>
            objects.SelectMany(go => go.components).OfType<MonoBehaviour>().ToArray();

        /// <summary>Calls a method found by name, private ones too; one that returns IEnumerator runs as a coroutine.</summary>
        internal static void Call(MonoBehaviour b, string methodName, params object[] args)
        {
            MethodInfo method = b.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method == null) return;
            object result = method.Invoke(b, BindingFlags.DoNotWrapExceptions, null, method.GetParameters().Length == 0 ? null : args, null);
            if (result is IEnumerator routine) b.StartCoroutine(routine);
        }

        /// <summary>Runs a coroutine up to its next yield and keeps it waiting while its object stays active.</summary>
        internal static void Step(Routine r)
        {
            if (!r.body.MoveNext()) return;
            r.yieldedIn = frame;
            r.wakeAt = r.body.Current is WaitForSeconds wait ? now + wait.seconds : now;
            if (r.owner.gameObject.Live) routines.Add(r);
        }
    }
}
