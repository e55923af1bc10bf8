// A plain stand-in for the Unity engine: the UI components and the scene manager that the scripts use.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class RectTransform
    {
        public Vector2 anchoredPosition;
    }

    public class Image : Behaviour
    {
        public Material material;
        public RectTransform rectTransform = new RectTransform();
    }

    public class Text : Behaviour
    {
        public string text = "";
    }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>The stand-in's build settings: scenes registered under a name, each built by the host.</summary>
    public static class SceneManager
    {
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();

        public static void Register(string name, Action build) => scenes[name] = build;

        /// <summary>Clears the current scene and builds the one registered under that name; an unknown name throws.</summary>
        public static void LoadScene(string name)
        {
            var build = scenes[name];
            Engine.Clear();
            build();
        }
    }
}
