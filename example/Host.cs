// The host's part of Unity: starts the scenes, runs frames at 30 a second and turns typed commands
// into touches, keys and button clicks.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public static class Host
{
    public const float FrameTime = 1f / 30;
    static readonly Vector2 centre = new Vector2(Screen.width / 2, Screen.height / 2);

    /// <summary>A fresh start of the game: scene 0 with the save folder and random seed given.</summary>
    public static void Start(string saveFolder, int seed)
    {
        Engine.Reset();
        SoundManager.s_Instance = null;
        ParticleManager.s_Instance = null;
        Application.persistentDataPath = saveFolder;
        UnityEngine.Random.InitState(seed);
        Scenes.Register();
        Engine.LoadScene(0);
    }

    public static void Wait(float seconds)
    {
        for (int i = 0; i < Math.Round(seconds / FrameTime) && !Engine.quit; i++) Engine.Frame(FrameTime);
    }

    static void Frames(params Action[] inputs)
    {
        foreach (Action input in inputs)
        {
            if (Engine.quit) return;
            input();
            Engine.Frame(FrameTime);
        }
    }

    /// <summary>One finger down at the centre, moved 300 px that way, lifted: one frame each.</summary>
    public static void Swipe(string direction)
    {
        Vector2 end = centre;
        if (direction == "left") end.x -= 300;
        else if (direction == "right") end.x += 300;
        else if (direction == "up") end.y += 300;
        else if (direction == "down") end.y -= 300;
        else throw new ArgumentException("swipe left, right, up or down");
        Frames(() => Input.SetTouch(TouchPhase.Began, centre), () => Input.SetTouch(TouchPhase.Moved, end), () => Input.SetTouch(TouchPhase.Ended, end));
    }

    public static void Tap()
    {
        Frames(() => Input.SetTouch(TouchPhase.Began, centre), () => Input.SetTouch(TouchPhase.Ended, centre));
    }

    public static void Escape()
    {
        Frames(() => Input.SetKey(KeyCode.Escape));
    }

    /// <summary>The scene's component of a type of the game, inactive ones too.</summary>
    public static T Find<T>() where T : Component
    {
        return UnityEngine.Object.FindObjectsOfType<T>(true).FirstOrDefault();
    }

    /// <summary>Calls a public method of the scene's component, as its button's OnClick would, then runs a frame.</summary>
    public static void Click(string target, int? argument = null)
    {
        string[] parts = target.Split('.');
        Type type = typeof(GameSaves).Assembly.GetType(parts[0]) ?? throw new ArgumentException("no type " + parts[0]);
        Component component = (Component)UnityEngine.Object.FindObjectsOfType(type, true).FirstOrDefault() ?? throw new ArgumentException("no " + parts[0] + " in the scene");
        MethodInfo method = type.GetMethod(parts[1]) ?? throw new ArgumentException("no method " + target);
        // The buttons of these also hide their panel.
        if (target == "MainMenu_Controller.StartPlaying") ((MainMenu_Controller)component).m_MainMenu.SetActive(false);
        if (target == "GameMenu_Controller.SaveMeButton") ((GameMenu_Controller)component)._savePanel.SetActive(false);
        try
        {
            method.Invoke(component, method.GetParameters().Length == 0 ? null : new object[] { argument ?? 0 });
        }
        catch (TargetInvocationException e)
        {
            Debug.LogError(e.InnerException.ToString());
        }
        Frames(() => { });
    }

    /// <summary>Each active Text and Image, then the GUI labels of the last frame.</summary>
    public static string Show()
    {
        StringBuilder text = new StringBuilder();
        foreach (Text t in UnityEngine.Object.FindObjectsOfType<Text>(false)) text.AppendLine(t.name + ": " + t.text);
        foreach (Image i in UnityEngine.Object.FindObjectsOfType<Image>(false)) text.AppendLine(i.name + ": " + i.fillAmount.ToString("0.00"));
        foreach (string label in GUI.labels) text.AppendLine("label: " + label);
        return text.ToString();
    }

    /// <summary>The object of that name, an active one where there is one.</summary>
    public static Transform Named(string name)
    {
        return UnityEngine.Object.FindObjectsOfType<Transform>(true).Where(t => t.name == name).OrderBy(t => !t.gameObject.activeInHierarchy).FirstOrDefault();
    }

    public static string Where(string name)
    {
        Transform t = Named(name);
        if (t == null) return name + ": not in the scene";
        Animator animator = t.GetComponent<Animator>();
        return name + " at " + t.position + ", active " + t.gameObject.activeInHierarchy + (animator == null ? "" : ", animator " + animator.state);
    }

    /// <summary>Reads commands until the input ends or the game quits.</summary>
    public static void Run(TextReader input, TextWriter output)
    {
        string line;
        while (!Engine.quit && (line = input.ReadLine()) != null)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) continue;
            try
            {
                switch (words[0])
                {
                    case "wait": Wait(float.Parse(words[1], System.Globalization.CultureInfo.InvariantCulture)); break;
                    case "swipe": Swipe(words[1]); break;
                    case "tap": Tap(); break;
                    case "key": Escape(); break;
                    case "click": Click(words[1], words.Length > 2 ? int.Parse(words[2]) : (int?)null); break;
                    case "show": output.Write(Show()); break;
                    case "where": output.WriteLine(Where(words[1])); break;
                    default: output.WriteLine("commands: wait S, swipe left|right|up|down, tap, key escape, click Type.Method [n], show, where NAME"); break;
                }
            }
            catch (Exception e) when (e is ArgumentException || e is FormatException || e is IndexOutOfRangeException)
            {
                output.WriteLine(e.Message);
            }
        }
    }
}
