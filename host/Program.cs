// Stands in for Unity's player: it loads the scenes that Scenes builds, starting with MainMenu, and
// plays them from typed input, one command a line, printing what the stand-in shows. A number given
// as its argument seeds Random, so that a run can be played again the same way.
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    const string Usage = "usage: wait S | press W|A|S|D|Space | click | mouse X Y | down | up";

    public static void Main(string[] args)
    {
        if (args.Length > 0)
        {
            UnityEngine.Random.InitState(int.Parse(args[0]));
        }
        Scenes.Register();
        Engine.Start("MainMenu");
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Execute(line);
        }
    }

    public static void Execute(string line)
    {
        string[] word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (word.Length == 0)
        {
            return;
        }
        Engine.Print("> " + line.Trim());
        if (word.Length == 2 && word[0] == "wait" && Number(word[1], out float seconds))
        {
            Engine.Run(seconds);
        }
        else if (word.Length == 2 && word[0] == "press" && Enum.TryParse(word[1], out KeyCode key) && key.ToString() == word[1])
        {
            Input.Press(key);
        }
        else if (word.Length == 3 && word[0] == "mouse" && Number(word[1], out float x) && Number(word[2], out float y))
        {
            Input.mousePosition = new Vector3(x, y, 0);
        }
        else if (line.Trim() == "down")
        {
            Input.MouseDown();
        }
        else if (line.Trim() == "up")
        {
            Input.MouseUp();
        }
        else if (line.Trim() == "click")
        {
            Click();
        }
        else
        {
            Engine.Print(Usage);
        }
    }

    static void Click()
    {
        Button button = UnityEngine.Object.FindObjectOfType<Button>();
        if (button == null)
        {
            Engine.Print("no button to click");
            return;
        }
        Engine.Print($"{button.gameObject.name} clicked");
        button.onClick.Invoke();
    }

    static bool Number(string text, out float value) => float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
}
