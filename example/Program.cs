// The start: plays the host's part for the game scripts. It makes the scene objects they find by
// name, puts the game's scripts on objects, then runs 30 frames a second of game time, reading
// commands from standard input (see the README).
using System;
using System.Globalization;
using UnityEngine;

static class Program
{
    private const int BALL_COUNT = 5;
    private static bool s_mouseHeld;
    private static Vector3 s_mousePosition;

    private static GameObject Make(string p_name, Vector3 p_position, string p_tag = "Untagged")
    {
        GameObject gameObject = new GameObject(p_name);
        gameObject.transform.position = p_position;
        gameObject.tag = p_tag;
        return gameObject;
    }

    private static void Box(string p_name, string p_tag, Vector3 p_position, Vector3 p_size, bool p_isTrigger)
    {
        BoxCollider box = Make(p_name, p_position, p_tag).AddComponent<BoxCollider>();
        box.size = p_size;
        box.isTrigger = p_isTrigger;
    }

    /// <summary>
    /// The court: the camera looks along +z from where the main menu puts it; the balls rest on the
    /// floor in front of it, and the hoop's two trigger layers hang where a full-strength throw
    /// comes down.
    /// </summary>
    private static void BuildScene()
    {
        Make("Main Camera", new Vector3(0, 1, -4.7f), "MainCamera").AddComponent<Camera>();
        Box("Floor", "Untagged", new Vector3(0, -0.5f, 0), new Vector3(10, 1, 14), false);
        Box("FloorSound", "Floor", new Vector3(0, 0.025f, 0.75f), new Vector3(10, 0.05f, 5), true);
        Box("FloorTrigger", "FloorTrigger", new Vector3(0, 0.15f, 0.75f), new Vector3(10, 0.3f, 5), true);
        Box("Board", "Board", new Vector3(0, 2, 0.05f), new Vector3(1.2f, 0.8f, 0.05f), true);
        Box("RingHit", "RingHit", new Vector3(0, 1.6f, -0.3f), new Vector3(0.3f, 0.1f, 0.3f), true);
        Box("RingHit2", "RingHit2", new Vector3(0, 1.4f, -0.3f), new Vector3(0.3f, 0.1f, 0.3f), true);
        Make("BoardHolder", new Vector3(0, 2, 0)).AddComponent<Animation>();
        Make("BoardRing", new Vector3(0, 1.5f, -0.3f)).AddComponent<Animation>();
        for (int i = 1; i <= BALL_COUNT; i++)
        {
            GameObject ball = Make("Ball" + i, RackPlace(i), "Ball" + i);
            ball.layer = 8;
            ball.AddComponent<SphereCollider>().radius = 0.1f;
            ball.AddComponent<Rigidbody>();
            ball.AddComponent<Renderer>();
            ball.AddComponent<BallPropScript>().ballNumber = i;
            ball.AddComponent<ShadowScript>();
        }
        foreach (string picture in new[] { "UiMainMenuBg", "UiImgStarting", "UiTimesUp", "UiPopupEffect" })
            Make(picture, Vector3.zero).AddComponent<Renderer>();
        GameObject.Find("UiTimesUp").AddComponent<Animation>();
        GameObject splash = Make("DORRITOR Splash Animation", Vector3.zero);
        splash.AddComponent<Renderer>();
        splash.AddComponent<DORRITORSplashAnimator>();

        // The game core's Update reads the back key before the GUI's does.
        GameObject core = Make("GameCore", Vector3.zero);
        core.AddComponent<TimerHandler>();
        core.AddComponent<GameCoreScript>();
        Make("GuiManager", Vector3.zero).AddComponent<GuiManager>();
        Make("AudioManager", Vector3.zero).AddComponent<AudioManager>();
        Make("BallController", Vector3.zero).AddComponent<BallControllerScript>();
    }

    private static Vector3 RackPlace(int p_ball)
    {
        return new Vector3(0.04f * (p_ball - 3), 0.1f, -2.4f);
    }

    private static void Frame(bool p_escape = false)
    {
        Input.SetFrame(p_escape, s_mouseHeld, s_mousePosition);
        Engine.RunFrame();
        // Stands in for the court's slope: a ball that has landed past the rack rolls back to its place.
        for (int i = 1; i <= BALL_COUNT; i++)
        {
            Rigidbody ball = GameObject.Find("Ball" + i).rigidbody;
            if (!ball.isKinematic && ball.velocity.magnitude == 0 && ball.transform.position.z > RackPlace(i).z)
                ball.transform.position = RackPlace(i);
        }
    }

    private static Vector3 Point(string[] p_words)
    {
        return new Vector3(float.Parse(p_words[1], CultureInfo.InvariantCulture), float.Parse(p_words[2], CultureInfo.InvariantCulture), 0);
    }

    /// <summary>Prints the active scene pictures, the visible balls' screen points and the shown UI.</summary>
    private static void Show()
    {
        Console.WriteLine("screen at " + Time.time.ToString("0.00", CultureInfo.InvariantCulture) + "s");
        foreach (GameObject gameObject in Engine.ActiveObjects())
        {
            if (gameObject.renderer == null || !gameObject.renderer.enabled)
                continue;
            if (gameObject.rigidbody != null)
            {
                Vector3 point = Camera.main.WorldToScreenPoint(gameObject.transform.position);
                if (point.z > 0 && point.x >= 0 && point.x <= Screen.width && point.y >= 0 && point.y <= Screen.height)
                    Console.WriteLine("ball " + gameObject.name + " " + Math.Round(point.x) + " " + Math.Round(point.y));
            }
            else
            {
                Texture texture = gameObject.renderer.material.mainTexture;
                Console.WriteLine("picture " + gameObject.name + " " + (texture ? texture.name : "-"));
            }
        }
        UIManager ui = UIManager.GetInstance();
        foreach (string path in ui.controls.Keys)
        {
            if (!ui.IsShown(path.Split('/')[0]))
                continue;
            UIControl control = ui.controls[path];
            string text = path;
            if (control is UILabel)
                text += " label \"" + ((UILabel)control).Value.Replace("\n", "|") + "\"";
            else if (control is UIImage)
                text += " image " + (((UIImage)control).Value ? ((UIImage)control).Value.name : "-");
            else
                text += " button " + (((UIButton)control).Display ? ((UIButton)control).Display.name : "-");
            Console.WriteLine(text + (control.visible ? "" : " (hidden)") + (control.enabled ? "" : " (disabled)"));
        }
    }

    private static void Run(string[] p_words)
    {
        switch (p_words[0])
        {
            case "wait":
                int frames = (int)Math.Round(float.Parse(p_words[1], CultureInfo.InvariantCulture) / Engine.FRAME_TIME);
                for (int i = 0; i < frames && !Engine.quitRequested; i++)
                    Frame();
                break;
            case "click":
                if (!UIManager.GetInstance().Click(p_words[1]))
                    Console.WriteLine("click refused: " + p_words[1]);
                Frame();
                break;
            case "key":
                Frame(p_words.Length > 1 && p_words[1] == "escape");
                break;
            case "press":
                s_mouseHeld = true;
                s_mousePosition = Point(p_words);
                Frame();
                break;
            case "move":
                s_mousePosition = Point(p_words);
                Frame();
                break;
            case "release":
                s_mouseHeld = false;
                Frame();
                break;
            case "background":
                Engine.Broadcast("OnApplicationPause", true);
                Engine.Broadcast("OnApplicationFocus", false);
                Frame();
                break;
            case "show":
                Show();
                break;
            default:
                Console.WriteLine("unknown command: " + string.Join(" ", p_words));
                break;
        }
    }

    private static void Main()
    {
        BuildScene();
        string line;
        while (!Engine.quitRequested && (line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            if (line.Length == 0 || line.StartsWith("#"))
                continue;
            Console.WriteLine("> " + line);
            if (line == "quit")
                break;
            Run(line.Split(' ', StringSplitOptions.RemoveEmptyEntries));
        }
        Engine.Broadcast("OnApplicationQuit");
    }
}
