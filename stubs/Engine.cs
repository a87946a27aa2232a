// A plain stand-in for the Unity engine's host side: the running scene and its frames, for a host program
// (example/) that builds the scenes, presses the mouse and runs the frames in place of Unity.
using System;
using System.Collections;
using System.Linq;
using System.Collections.Generic;

[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Tests")]

namespace UnityEngine
{
    public static class Engine
    {
        // Builds the scene of that name when SceneManager loads it.
        public static Action<string> sceneLoaded;
        // The mouse button that is down in the next frame, -1 for none.
        public static int pressedButton = -1;
        // Set by Application.Quit.
        public static bool quit;

        internal static List<GameObject> scene = new List<GameObject>();
        internal static List<Object> dying = new List<Object>();
        static List<(MonoBehaviour owner, IEnumerator routine, int frame, double wake)> routines = new();
        static List<(Collider, Collider)> overlaps = new();
        static double time;
        static int frame;

        // Puts objects that are built into the running scene, then wakes them.
        public static void Load(params GameObject[] objects)
        {
            scene.AddRange(objects);
            foreach (var b in objects.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList()) b.Call("Awake");
        }

        public static void Step()
        {
            // deltaTime is a fixed 1/60 s times timeScale, unlike Unity, where it follows the real
            // frame time.
            Time.deltaTime = Time.timeScale / 60f;
            time += Time.deltaTime;
            frame++;
            var behaviours = Live<MonoBehaviour>();
            foreach (var b in behaviours.Where(b => !b.started)) { b.started = true; b.Call("Start"); }
            // FixedUpdate runs once per frame here, unlike Unity, which runs it on its own fixed
            // timestep.
            foreach (var b in behaviours) if (!b.destroyed) b.Call("FixedUpdate");
            Triggers();
            foreach (var b in behaviours) if (!b.destroyed) b.Call("Update");
            foreach (var c in routines.ToList())
                if (c.owner.destroyed) routines.Remove(c);
                else if (c.frame < frame && time >= c.wake) { routines.Remove(c); Run(c.owner, c.routine); }
            foreach (var o in dying.ToList()) End(o);
            dying.Clear();
            pressedButton = -1;
        }

        // Ends every object, those kept on loading too, and resets the time, for a new game.
        public static void Reset()
        {
            foreach (var g in scene.ToList()) End(g);
            routines.Clear();
            overlaps.Clear();
            dying.Clear();
            Time.timeScale = 1;
            time = 0;
            quit = false;
        }

        internal static void Run(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine.MoveNext())
                routines.Add((owner, routine, frame, time + (routine.Current is WaitForSeconds w ? w.seconds : 0)));
        }

        internal static void End(Object o)
        {
            o.destroyed = true;
            if (o is GameObject g)
            {
                scene.Remove(g);
                g.components.ForEach(c => c.destroyed = true);
            }
            else ((Component)o).gameObject.components.Remove((Component)o);
        }

        // The components of type T on the active objects of the running scene.
        internal static List<T> Live<T>() => scene.Where(g => g.activeSelf).SelectMany(g => g.components.OfType<T>()).ToList();

        static void Triggers()
        {
            var colliders = Live<Collider>();
            var now = new List<(Collider a, Collider b)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                    if (colliders[i].gameObject != colliders[j].gameObject && colliders[i].Overlaps(colliders[j]))
                        now.Add((colliders[i], colliders[j]));
            foreach (var (a, b) in now.Except(overlaps)) Tell("OnTriggerEnter", a, b);
            foreach (var (a, b) in overlaps.Except(now)) if (!a.destroyed && !b.destroyed) Tell("OnTriggerExit", a, b);
            overlaps = now;
        }

        static void Tell(string message, Collider a, Collider b)
        {
            a.gameObject.SendMessage(message, b);
            b.gameObject.SendMessage(message, a);
        }
    }
}
