using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// the engine is one per process
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// starts the program as the start does, with a save folder of its own, and types commands into it
public static class Game
{
    public static string SaveFile => Path.Combine(Application.persistentDataPath, "GameData.sh");

    // the title scene, on a first start
    public static void Open()
    {
        Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
        Application.quitCalled = false;
        Scenes.Open();
    }

    // a new game, loaded
    public static GameStatus Start()
    {
        Open();
        Play("call SceneLoader StartGame", "wait 6");
        return Object.FindObjectOfType<GameStatus>();
    }

    public static void Play(params string[] lines)
    {
        foreach (string line in lines)
        {
            Commands.Run(line);
        }
    }

    public static GameObject Active(string name)
    {
        return Object.FindObjectsOfType<Transform>().Select(t => t.gameObject).FirstOrDefault(o => o.name == name);
    }

    // the texts of an active object, one after another
    public static string TextOf(string name)
    {
        return string.Join(" | ", Object.FindObjectsOfType<Text>().Where(t => t.gameObject.name == name).Select(t => t.text));
    }
}
