// A plain stand-in for Unity's UI and scene manager and for TextMeshPro: what a player would see
// is printed when it changes.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Image : Component
    {
        Sprite shown;
        bool isEnabled = true;

        public Sprite sprite
        {
            get => shown;
            set
            {
                if (value == shown) return;
                shown = value;
                Engine.Print($"{gameObject.name} shows {value?.name}");
            }
        }

        public bool enabled
        {
            get => isEnabled;
            set
            {
                if (value == isEnabled) return;
                isEnabled = value;
                Engine.Print($"{gameObject.name} {(value ? "enabled" : "disabled")}");
            }
        }
    }

    public class Button : Component
    {
        public class ButtonClickedEvent
        {
            readonly List<Action> listeners = new List<Action>();
            public void AddListener(Action call) => listeners.Add(call);
            public void Invoke() => listeners.ForEach(call => call());
        }

        /// <summary>
        /// Unlike Unity's Button, onClick here has no setter, and its event offers only AddListener
        /// and Invoke, with no RemoveListener or RemoveAllListeners.
        /// </summary>
        public ButtonClickedEvent onClick { get; } = new ButtonClickedEvent();
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    /// <summary>A load takes effect at the end of the frame.</summary>
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Engine.pendingScene = sceneName;
        public static Scene GetActiveScene() => new Scene { name = Engine.activeScene };
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.Component
    {
        string shown;

        public string text
        {
            get => shown;
            set
            {
                if (value == shown) return;
                shown = value;
                UnityEngine.Engine.Print($"{gameObject.name} reads \"{value}\"");
            }
        }
    }
}
