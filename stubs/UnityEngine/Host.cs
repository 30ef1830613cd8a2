// Stand-in for the Unity engine (UnityEngine): the calls that only the host makes - the player loop, the
// build settings, input, what the art pipeline would provide, and a reset between tests.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Host
    {
        public const float FrameTime = 1f / 60f;

        /// <summary>Where log lines go (the console by default; null for none).</summary>
        public static TextWriter log = Console.Out;

        static readonly Dictionary<GameObject, Vector2> pointer = new Dictionary<GameObject, Vector2>();
        static Dictionary<FieldInfo, object> gameStatics;

        /// <summary>Every game object there is, in the order made.</summary>
        public static List<GameObject> Objects() { return Engine.all.ToList(); }

        public static void RegisterScene(string name, Action build) { SceneManager.registered[name] = build; }

        /// <summary>Loads a scene at once, as the player does with the first scene.</summary>
        public static void LoadScene(string name)
        {
            SceneManager.LoadScene(name);
            SceneManager.Process();
        }

        public static void RunFrame()
        {
            Time.frameCount++;
            Time._unscaledTime += FrameTime;
            Time._deltaTime = FrameTime * Time.timeScale;
            Time._time += Time._deltaTime;

            Engine.RunStarts();
            while (Time._fixedTime + Time.fixedDeltaTime <= Time._time + 1e-5f)
            {
                Time._fixedTime += Time.fixedDeltaTime;
                Time.inFixedStep = true;
                try
                {
                    Engine.Broadcast("FixedUpdate");
                    Physics.HostStep(Time.fixedDeltaTime);
                }
                finally { Time.inFixedStep = false; }
            }
            Engine.RunStarts();
            Engine.Broadcast("Update");
            Engine.StepCoroutines();
            DG.Tweening.TweenRunner.HostTick(Time._deltaTime, FrameTime);
            Engine.Broadcast("LateUpdate");
            Engine.ProcessDestroyed();
            SceneManager.Process();
            Input.down.Clear();
        }

        /// <summary>Runs the game for that many game-clock-independent seconds at 60 frames a second.</summary>
        public static void Run(float seconds)
        {
            int frames = Mathf.Max(1, (int)Math.Round(seconds / FrameTime));
            for (int i = 0; i < frames; i++) RunFrame();
        }

        public static void SetKey(KeyCode key, bool held)
        {
            if (held) Input.held.Add(key); else Input.held.Remove(key);
        }

        /// <summary>A key pressed for the next frame.</summary>
        public static void PressKey(KeyCode key) { Input.down.Add(key); }

        public static void SetAxis(string name, float value) { Input.axes[name] = value; }

        public static void SetWebPlayer(bool isWebPlayer, string srcValue, string absoluteURL)
        {
            Application.isWebPlayer = isWebPlayer;
            Application.srcValue = srcValue;
            Application.absoluteURL = absoluteURL;
        }

        public static void MakeShaderAvailable(string name) { Shader.HostMakeAvailable(name); }

        /// <summary>An animation event: after the trigger is set, the method is sent to the animator's object.</summary>
        public static void AddClipEvent(Animator animator, string trigger, float delay, string method)
        {
            animator.HostAddTriggerEvent(trigger, delay, method);
        }

        /// <summary>An animation event repeated while the bool is true.</summary>
        public static void AddLoopEvent(Animator animator, string boolName, float interval, string method)
        {
            animator.HostAddBoolEvent(boolName, interval, method);
        }

        /// <summary>Keeps PlayerPrefs in this file (loaded now, written on each change).</summary>
        public static void UsePrefsFile(string path) { PlayerPrefs.Load(path); }

        static PointerEventData Data(GameObject target, Vector2 position)
        {
            return new PointerEventData { position = position, pressPosition = position };
        }

        static Vector2 PointerAt(GameObject target)
        {
            return pointer.TryGetValue(target, out Vector2 p) ? p : (Vector2)target.transform.position;
        }

        public static void Press(GameObject target)
        {
            Vector2 p = (Vector2)target.transform.position;
            pointer[target] = p;
            ExecuteEvents.Execute(target, Data(target, p), ExecuteEvents.pointerDownHandler);
        }

        public static void Release(GameObject target)
        {
            Vector2 p = PointerAt(target);
            pointer.Remove(target);
            ExecuteEvents.Execute(target, Data(target, p), ExecuteEvents.pointerUpHandler);
        }

        /// <summary>Down, up and click in one go, as a tap.</summary>
        public static void Click(GameObject target)
        {
            Press(target);
            Vector2 p = PointerAt(target);
            Release(target);
            ExecuteEvents.Execute(target, Data(target, p), ExecuteEvents.pointerClickHandler);
        }

        /// <summary>A drag by (dx, dy) pixels over a few frames. A pointer that was not already pressed
        /// is pressed for the drag and released at its end (release, then end of drag, as Unity orders them).</summary>
        public static void Drag(GameObject target, float dx, float dy)
        {
            bool held = pointer.ContainsKey(target);
            if (!held) Press(target);
            Vector2 start = PointerAt(target);
            ExecuteEvents.Execute(target, Data(target, start), ExecuteEvents.beginDragHandler);
            const int steps = 6;
            Vector2 p = start;
            for (int i = 1; i <= steps; i++)
            {
                p = start + new Vector2(dx, dy) * ((float)i / steps);
                pointer[target] = p;
                PointerEventData data = Data(target, p);
                data.delta = new Vector2(dx, dy) / steps;
                ExecuteEvents.Execute(target, data, ExecuteEvents.dragHandler);
                RunFrame();
            }
            if (!held) Release(target);
            ExecuteEvents.Execute(target, Data(target, p), ExecuteEvents.endDragHandler);
        }

        /// <summary>Back to a new engine: no objects, scenes, input, prefs or time, and the game's static
        /// fields as they were first seen.</summary>
        public static void Reset()
        {
            Engine.Clear();
            SceneManager.Reset();
            Time.Reset();
            Input.Reset();
            PlayerPrefs.Load(null);
            Application.Reset();
            Random.InitState(0);
            Screen.width = 1280;
            Screen.height = 720;
            Cursor.lockState = CursorLockMode.None;
            pointer.Clear();
            Physics.HostReset();
            Shader.HostReset();
            DG.Tweening.TweenRunner.HostReset();
            UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.HostReset();
            IronSourceAgent.HostReset();
            RestoreGameStatics();
        }

        static void RestoreGameStatics()
        {
            if (gameStatics == null)
            {
                gameStatics = new Dictionary<FieldInfo, object>();
                Assembly game = AppDomain.CurrentDomain.GetAssemblies().FirstOrDefault(a => a.GetName().Name == "Assembly-CSharp");
                if (game == null) { gameStatics = null; return; }
                foreach (Type t in game.GetTypes().Where(t => !t.ContainsGenericParameters))
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (!f.IsLiteral && !f.IsInitOnly) gameStatics[f] = f.GetValue(null);
            }
            foreach (KeyValuePair<FieldInfo, object> pair in gameStatics) pair.Key.SetValue(null, pair.Value);
        }
    }
}
