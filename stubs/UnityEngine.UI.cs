// Stand-in for the Unity engine's UI, scene loading and TextMeshPro, which can't be had here: only
// the members that the game's scripts and the host in example/ call.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace UnityEngine.UI
{
    public class Button : Component
    {
        public bool interactable = true;
        // What the inspector wires to the button; the host calls it when the button is pressed.
        public Action onClick;
    }

    public class Image : Component
    {
        public Sprite sprite;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // The running scene's objects.
        public static readonly List<GameObject> objects = new List<GameObject>();
        // Builds scene i of the build order into objects; set by the host.
        public static Action<int> sceneLoader;

        // Drops the scene's objects and builds scene i; static fields stay.
        public static void LoadScene(int sceneBuildIndex)
        {
            objects.Clear();
            sceneLoader(sceneBuildIndex);
        }
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : Component
    {
        public string text = "";
    }
}
