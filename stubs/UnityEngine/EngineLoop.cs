// A plain stand-in for Unity's engine (UnityEngine), not the engine: the host's part, which runs frames and sets input.
using System;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class EngineLoop
    {
        // One frame of 1/60 s in Unity's order.
        public static void Step()
        {
            Time.frameCount++;
            // Each frame advances time by exactly 1/60 s, scaled by timeScale, and not by the
            // measured frame time as in Unity.
            Time.now += Time.timeScale / 60.0;
            Time.unscaled += 1.0 / 60.0;
            Component.RunStarts();
            if (Time.timeScale > 0f)
            {
                // This runs once per frame whenever timeScale is above zero, whereas Unity runs as
                // many fixed steps as fit the elapsed time, sometimes none.
                Component.RunEach("FixedUpdate");
                Physics2D.Simulate(Time.deltaTime);
            }
            Component.RunEach("Update");
            Coroutine.Tick(false);
            Coroutine.RunInvokes();
            Component.RunEach("LateUpdate");
            Coroutine.Tick(true);
            Object.DestroyDue();
            SceneManager.LoadPending();
            Input.EndFrame();
        }

        public static void Run(float seconds)
        {
            for (int i = (int)Math.Round(seconds * 60f); i > 0; i--) Step();
        }

        // Empties everything for the next test without running game code.
        public static void Reset()
        {
            foreach (var g in Object.objects) g.destroyed = true;
            foreach (var c in Object.components) c.destroyed = true;
            Object.objects.Clear();
            Object.components.Clear();
            Object.doomed.Clear();
            Coroutine.all.Clear();
            Coroutine.invokes.Clear();
            Physics2D.Reset();
            Time.now = Time.unscaled = 0;
            Time.frameCount = 0;
            Time.timeScale = 1f;
            Input.axes.Clear();
            Input.buttons.Clear();
            Input.keys.Clear();
            Input.EndFrame();
            Input.touches = 0;
            PlayerPrefs.DeleteAll();
            SceneManager.names.Clear();
            SceneManager.names.Add("Main");
            SceneManager.active = 0;
            SceneManager.pending = null;
            Application.targetFrameRate = -1;
            QualitySettings.vSyncCount = 1;
            QualitySettings.level = 0;
            AudioListener.volume = 1f;
            Random.InitState(0);
        }

        public static void SetAxis(string name, float value) => Input.axes[name] = value;
        public static void PressButton(string name) { if (Input.buttons.Add(name)) Input.buttonsDown.Add(name); }
        public static void ReleaseButton(string name) { if (Input.buttons.Remove(name)) Input.buttonsUp.Add(name); }
        public static void PressKey(KeyCode key) { if (Input.keys.Add(key)) Input.keysDown.Add(key); }
        public static void ReleaseKey(KeyCode key) { if (Input.keys.Remove(key)) Input.keysUp.Add(key); }
        public static void SetTouchCount(int count) => Input.touches = count;
    }
}
