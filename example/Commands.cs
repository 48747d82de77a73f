// The engine's part for input: a typed command, one a line, runs frames or hands input to the scripts.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Commands
{
    public static void Run(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        try
        {
            switch (words[0])
            {
                case "wait": // wait S: run S seconds of game time
                    for (int i = (int)Math.Round(float.Parse(words[1]) / Time.deltaTime); i > 0 && !Application.quitCalled; i--)
                    {
                        Engine.Frame();
                    }
                    break;
                case "call": // call Type Method [n]: what a UI button does
                    Component target = Find(words[1], 0);
                    if (target.GetType().GetMethod(words[2]) == null)
                    {
                        throw new ArgumentException("no public method " + words[2]);
                    }
                    Engine.Call(target, words[2], words.Skip(3).Select(word => (object)int.Parse(word)).ToArray());
                    break;
                case "click": // click Type [i]: a mouse click on the i-th active object of that type
                    Engine.Call(Find(words[1], words.Length > 2 ? int.Parse(words[2]) : 0), "OnMouseDown");
                    break;
                case "drag": // drag Type Y1 Y2: press at screen height Y1 and drag to Y2
                    Component dragged = Find(words[1], 0);
                    Input.mousePosition = new Vector3(300, float.Parse(words[2]), 0);
                    Engine.Call(dragged, "OnMouseDown");
                    Input.mousePosition = new Vector3(300, float.Parse(words[3]), 0);
                    Engine.Call(dragged, "OnMouseDrag");
                    break;
                case "key": // key Escape: the key goes down for one frame
                    Engine.Press(Enum.Parse<KeyCode>(words[1]));
                    break;
                case "show":
                    Show();
                    break;
                default:
                    throw new ArgumentException("unknown command");
            }
        }
        catch (Exception e)
        {
            Console.WriteLine("error: " + line + ": " + e.Message);
        }
    }

    private static Component Find(string typeName, int index)
    {
        Type type = typeof(GameStatus).Assembly.GetType(typeName) ?? throw new ArgumentException("no script " + typeName);
        Object[] found = Object.FindObjectsOfType(type);
        if (index >= found.Length)
        {
            throw new ArgumentException("no active " + typeName + " " + index);
        }
        return (Component)found[index];
    }

    // prints the screen: each active object with its position, texts, slider and sprite
    private static void Show()
    {
        foreach (Object component in Object.FindObjectsOfType<Component>())
        {
            switch (component)
            {
                case Transform transform:
                    Console.WriteLine(transform.gameObject.name + " (" + transform.position.x + ", " + transform.position.y + ")");
                    break;
                case Text text:
                    Console.WriteLine("  text: " + text.text);
                    break;
                case Slider slider:
                    Console.WriteLine("  slider: " + slider.value);
                    break;
                case SpriteRenderer renderer:
                    Console.WriteLine("  sprite: " + renderer.sprite?.name + ", alpha " + renderer.color.a);
                    break;
            }
        }
    }
}
