// The stand-in's own host side, not Unity API: what the Unity editor and player do around the scripts.
// The example and the tests use it to register what scenes hold, run frames and set input; nothing in src does.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Host
    {
        // Exceptions thrown by scripts' messages and coroutines: Unity logs them and goes on, and so does the host.
        public static IReadOnlyList<Exception> Exceptions => Runtime.Exceptions;

        // An empty world: no objects, scenes, input or time; events unhooked.
        public static void Reset()
        {
            foreach (GameObject go in Runtime.Objects.ToList())
            {
                go.destroyed = true;
                foreach (Component c in go.components) c.destroyed = true;
            }
            Runtime.Reset();
            Scenes.Reset();
            Physics.Reset();
            SceneManager.ClearEvents();
            InputAction.All.Clear();
            Mouse.current = new Mouse();
            Input.held.Clear(); Input.EndFrame();
            Time.time = 0; Time.frameCount = 0; Time.fixedTimeAccumulated = 0;
            Application.quitRequested = false;
            Application.OpenedUrls.Clear();
        }

        // Runs build, whose objects wake (Awake, OnEnable) only once it returns, as a scene's do once its fields are set.
        public static void Build(Action build)
        {
            Runtime.buildDepth++;
            try { build(); }
            finally { Runtime.EndBuild(); }
        }

        public static void RegisterScene(string name, Action build) => Scenes.Builders[name] = build;

        // An animation clip as its asset holds it: a name and a length in seconds.
        public static AnimationClip Clip(string name, float length) => new AnimationClip { name = name, length = length };

        public static void Frame()
        {
            Runtime.Frame();
            Input.EndFrame();
        }

        public static void RunFrames(int count) { for (int i = 0; i < count; i++) Frame(); }
        public static void RunSeconds(float seconds) => RunFrames(Mathf.CeilToInt(seconds / Time.deltaTime));

        // Runs frames until done() holds; false if it did not within maxFrames.
        public static bool RunUntil(Func<bool> done, int maxFrames)
        {
            for (int i = 0; i < maxFrames; i++) { if (done()) return true; Frame(); }
            return done();
        }

        public static void SetMousePosition(Vector2 position)
        {
            Mouse.current.delta.value = position - Mouse.current.position.value;
            Mouse.current.position.value = position;
        }

        public static void Scroll(float amount)
        {
            Input.scroll = amount;
            Mouse.current.scroll.value = new Vector2(0, amount);
        }

        // Presses a control path ("<Mouse>/leftButton", "<Keyboard>/2"): its actions start and perform.
        public static void Press(string path, object value = null)
        {
            int button = MouseButton(path);
            if (button >= 0) { Input.held.Add(button); Input.down.Add(button); }
            foreach (InputAction a in InputAction.All.Where(a => a.binding == path).ToList()) a.Press(value ?? 1f);
        }

        public static void Release(string path)
        {
            int button = MouseButton(path);
            if (button >= 0) { Input.held.Remove(button); Input.up.Add(button); }
            foreach (InputAction a in InputAction.All.Where(a => a.binding == path).ToList()) a.Release();
        }

        static int MouseButton(string path) => path == "<Mouse>/leftButton" ? 0 : path == "<Mouse>/rightButton" ? 1 : -1;
    }
}
