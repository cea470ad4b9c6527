// Stand-in for the Unity engine's UI, event and scene modules, as far as the game's scripts call them.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public class UnityEvent
    {
        List<Action> calls = new List<Action>();

        public void AddListener(Action call) => calls.Add(call);

        public void Invoke()
        {
            foreach (Action call in calls.ToList()) call();
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component { public string text; }

    /// <summary>The host invokes onClick for a click.</summary>
    public class Button : Component
    {
        public bool interactable = true;
        public UnityEvent onClick = new UnityEvent();
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Every object of the scene goes, then the builder registered under that name builds it again.</summary>
        public static void LoadScene(string sceneName)
        {
            foreach (GameObject o in Engine.scene.ToList()) Engine.Remove(o);
            Engine.routines.Clear();
            Engine.destroys.Clear();
            Engine.builders[sceneName]();
        }
    }
}
