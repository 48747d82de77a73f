// A stand-in for the Unity engine, not the engine: time, input, the application, logging, the camera,
// sprites and the attributes and yield instructions that the scripts use.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        // frames are of a fixed length
        public static float deltaTime => 0.02f;
    }

    public static class Application
    {
        // the stand-in's record that Quit was called; the start ends the run on it
        public static bool quitCalled;
        private static string dataPath;

        public static string persistentDataPath
        {
            get => dataPath ??= Directory.CreateDirectory(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "IdleGame")).FullName;
            set => dataPath = value;
        }

        public static void Quit()
        {
            quitCalled = true;
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
    }

    public enum KeyCode
    {
        Escape
    }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        public static Vector3 mousePosition { get; set; }

        public static bool GetKeyDown(KeyCode key)
        {
            return keysDown.Contains(key);
        }
    }

    // orthographic, over a fixed screen of 600 x 1000 pixels at 100 pixels a unit, centred on the camera
    public class Camera : Component
    {
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            return new Vector3(transform.position.x + (position.x - 300) / 100, transform.position.y + (position.y - 500) / 100, position.z);
        }
    }

    // a blank placeholder: a name, no art
    public class Sprite : Object
    {
        public string name;
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class Canvas : Component
    {
    }

    public class SerializeField : Attribute
    {
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class WaitForEndOfFrame
    {
    }
}
