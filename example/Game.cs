// The start: it does the engine's part for the game's scripts. It builds the game's scene, runs its
// frames at 60 a second of simulated time, and turns typed commands into touches, button presses and
// the physics engine's messages.
using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// All state is static, and Load must run before Run, because Click invokes mainScript methods on
/// the game field that Load fills and every command steps the scene Load builds.
/// </summary>
public static class Game
{
    /// <summary>
    /// One frame of simulated time; wait, tap and swipe turn seconds into frames by rounding
    /// seconds × 60, so "wait 2.5" runs 150 frames.
    /// </summary>
    private const float Frame = 1f / 60f;
    /// <summary>
    /// The screen roots made under Canvas, in the order Show lists the active ones.
    /// </summary>
    private static readonly string[] Screens = { "MainMenu", "ModeSelect", "EnterName", "About", "BallSelect", "Stats", "InGame", "Pause", "GameOver", "MessageBox", "Help", "Settings", "HighScores" };
    private static mainScript game;

    /// <summary>Builds the scene, as the engine loads it, and starts its scripts.</summary>
    public static void Load()
    {
        Engine.Reset();
        // A 720 × 1280 portrait screen, so in the command pixels 360 640 is its centre.
        Screen.width = 720;
        Screen.height = 1280;
        Screen.dpi = 0f;
        foreach (string screen in Screens)
        {
            Make("Canvas/" + screen);
        }
        const string card = "Canvas/InGame/ScorecardParent/";
        // 21 score cells fit two throws for each of nine frames and three for the tenth; the
        // smaller sets (totals, pins, names, balls) are made while k is still below their counts.
        for (int k = 0; k < 21; k++)
        {
            Make(card + "Scorecard/Score" + k, typeof(Text));
            if (k < 10)
            {
                Make(card + "Scorecard/Total" + k, typeof(Text));
                Make(card + "PinsDisplay/Front" + k);
                // Roll finds these pins as pin0 to pin9 by name.
                Make("pin" + k, typeof(Rigidbody), typeof(Collider), typeof(pinScript)).tag = "pinTag";
            }
            if (k < 4)
            {
                Make(card + "NamesGroup/NameBtn" + k + "/Text", typeof(Text));
                // Name fields count from 1, so "type 1" reaches NamePlayer1; the balls likewise
                // run from ball1 to ball8.
                Make("Canvas/EnterName/NamePlayer" + (k + 1), typeof(InputField));
            }
            if (k < 8)
            {
                Make("ballSelectionParent/ballSelection/ball" + (k + 1), typeof(Renderer));
            }
        }
        foreach (string path in new[] { "Canvas/InGame/CurTurnDisplay/Name", "Canvas/InGame/BottomBlinkingText", "Canvas/BallSelect/OkBtn/Text", "Canvas/BallSelect/SetTitle", "Canvas/GameOver/Texts", "Canvas/HighScores/Texts", "Canvas/Stats/Texts", "Canvas/MessageBox/Text", "Canvas/MessageBox/OkBtn/Text", "Canvas/MessageBox/CancelBtn/Text", "Canvas/MessageBox/YesBtn/Text" })
        {
            Make(path, typeof(Text));
        }
        // This finds the Text made in the loop above and adds nothing; the OK label is set here
        // because messageBoxScript.OnEnable sets only the cancel and yes labels.
        Make("Canvas/MessageBox/OkBtn/Text").GetComponent<Text>().text = "OK";
        foreach (string path in new[] { "Canvas/HighScores/GameCenterBtn", "Canvas/GameOver/ParticlesParent", "Canvas/GameOver/ButtonsPlace/Buttons", "Canvas/BannerAdPlace", "Canvas/IAPLoading", "Canvas/BG", "Canvas/Settings/RestorePurchasesBtn", "Canvas/InGame/ScorecardParent/Arrow", "Canvas/BallSelect/ArrowsParent/LeftArrow", "Canvas/BallSelect/ArrowsParent/RightArrow", "Canvas/BallSelect/HelpHand", "ballSelectionParent/ballsLocked", "ballSelectionParent/ballSelected", "ballShadow/ballShadowGutter", "cameraUI/menuParticle", "levelParent" })
        {
            Make(path);
        }
        Make("Canvas/Settings/MusicSlider", typeof(Slider));
        Make("Canvas/InGame/TermDisplay", typeof(Text), typeof(termScript));
        // Every MessageBox child that messageBoxScript.Awake looks up has been made above.
        Make("Canvas/MessageBox", typeof(messageBoxScript));
        Make("Canvas/Stats", typeof(statsScript));
        Make("camera", typeof(Camera));
        Make("ballRollingSoundObj", typeof(AudioSource)).GetComponent<AudioSource>().clip = new AudioClip("ballRolling", 60f);
        foreach (string trigger in new[] { "endTrigger", "gutterballTrigger", "fallTrigger" })
        {
            Make(trigger, typeof(Collider));
        }
        Make("ball/ballMesh", typeof(Renderer));
        // Click invokes mainScript's methods on this instance.
        game = Make("ball", typeof(Rigidbody), typeof(AudioSource), typeof(mainScript)).GetComponent<mainScript>();
        // Clips runs after the script is added and before Engine.Load, so the clip fields are
        // filled when the scripts start.
        Clips(game);
        Clips(Make("music", typeof(AudioSource), typeof(musicPlayer)).GetComponent<musicPlayer>());
        Engine.Load();
    }

    /// <summary>The object at path, made with its parents where missing, with the given components.</summary>
    private static GameObject Make(string path, params Type[] components)
    {
        // An existing object is reused, and only the components are added to it; two calls with
        // the same type add that component twice.
        GameObject obj = GameObject.Find(path);
        if (obj == null)
        {
            int slash = path.LastIndexOf('/');
            // Parents are made by recursion: for "Canvas/Stats" with nothing made yet, "Canvas" is
            // made first as a root (no slash), and then "Stats" under its transform.
            obj = new GameObject(path.Substring(slash + 1), slash < 0 ? null : Make(path.Substring(0, slash)).transform);
        }
        foreach (Type type in components)
        {
            // Calls the generic AddComponent<T> with T as each given type.
            typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(type).Invoke(obj, null);
        }
        return obj;
    }

    /// <summary>Blank placeholder sounds, a minute long, in each clip field: two in each list.</summary>
    private static void Clips(Component script)
    {
        // GetFields() returns public fields only, so non-public clip fields keep their values.
        foreach (FieldInfo field in script.GetType().GetFields())
        {
            if (field.FieldType == typeof(AudioClip))
            {
                field.SetValue(script, new AudioClip(field.Name, 60f));
            }
            else if (field.FieldType == typeof(AudioClip[]))
            {
                // Each array field gets two one-minute clips named after it, so musicTracks
                // becomes musicTracks1 and musicTracks2.
                field.SetValue(script, new[] { new AudioClip(field.Name + "1", 60f), new AudioClip(field.Name + "2", 60f) });
            }
        }
    }

    /// <summary>Runs each command line until the input ends or the game quits.</summary>
    public static void Run(TextReader input)
    {
        string line;
        // Quit is checked before each read, so once a command quits the game the lines after it
        // are never read.
        while (!Application.quit && (line = input.ReadLine()) != null)
        {
            // Blank lines and lines starting with "#" after their indent are skipped.
            if (line.Trim() != string.Empty && !line.TrimStart().StartsWith("#"))
            {
                Execute(line.Trim());
            }
        }
    }

    private static void Execute(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // numbers[k] is words[k] parsed with the invariant culture, with 0 for a word that is not
        // a number, so numbers[1] is always the first argument.
        float[] numbers = Array.ConvertAll(words, w => float.TryParse(w, NumberStyles.Float, CultureInfo.InvariantCulture, out float n) ? n : 0f);
        switch (words[0])
        {
            case "click":
                // The argument is the whole rest of the line after the method name, spaces
                // included, or null if there is none: "click onMusicSliderValueChange 0.2" passes
                // "0.2".
                Click(words[1], words.Length > 2 ? line.Substring(line.IndexOf(words[1]) + words[1].Length).Trim() : null);
                break;
            case "type":
                // The text runs from just after the space that follows the field number: "type 1
                // Anna" gives "Anna", and a bare "type 1" gives an empty name.
                GameObject.Find("Canvas/EnterName/NamePlayer" + words[1]).GetComponent<InputField>().text = words.Length > 2 ? line.Substring(line.IndexOf(' ', line.IndexOf(words[1])) + 1) : string.Empty;
                Step();
                break;
            case "back":
                // The escape flag lasts only for the frame that follows.
                Input.escapeUp = true;
                Step();
                break;
            case "tap":
                // A tap is a zero-second swipe, made of one down frame and one up frame at the
                // same point.
                Touch(numbers[1], numbers[2], numbers[1], numbers[2], 0f);
                break;
            case "swipe":
                Touch(numbers[1], numbers[2], numbers[3], numbers[4], numbers[5]);
                break;
            case "roll":
                // A bare "roll" gives an empty array: no pin is hit, and the ball only reaches the
                // end.
                Roll(Array.ConvertAll(words[1..], int.Parse));
                break;
            case "gutter":
                GameObject.Find("ball").SendMessage("OnTriggerEnter", GameObject.Find("gutterballTrigger").GetComponent<Collider>());
                Step();
                break;
            case "wait":
                // The frame count is rounded, so a wait under 1/120 s runs no frame; the loop
                // stops as soon as the game quits.
                for (int k = (int)Math.Round(numbers[1] * 60f); k > 0 && !Application.quit; k--)
                {
                    Step();
                }
                break;
            case "show":
                Show();
                break;
            default:
                Console.WriteLine("unknown command: " + line);
                break;
        }
    }

    private static void Step()
    {
        // Input is cleared after every frame, which is why Touch sets mouseHeld again before each
        // move frame.
        Engine.Step(Frame);
        Input.Clear();
    }

    /// <summary>A button, toggle or slider of the scene calling mainScript's public method.</summary>
    private static void Click(string method, string arg)
    {
        // Only public methods are found; an unknown name prints a line and runs no frame.
        MethodInfo info = typeof(mainScript).GetMethod(method);
        if (info == null)
        {
            Console.WriteLine("no such method: " + method);
            return;
        }
        ParameterInfo[] parameters = info.GetParameters();
        // Only the first parameter is filled, converted with the invariant culture: "false"
        // becomes a bool, "0.2" a float, "1" an int.
        info.Invoke(game, parameters.Length == 0 ? null : new[] { Convert.ChangeType(arg, parameters[0].ParameterType, CultureInfo.InvariantCulture) });
        Step();
    }

    /// <summary>A finger down at the first point, moved evenly to the second over the given seconds,
    /// and lifted there. Pixels count from the bottom left.</summary>
    private static void Touch(float x1, float y1, float x2, float y2, float seconds)
    {
        // "swipe 360 100 360 700 0.3" gives 18 move frames of 600 / 18 ≈ 33.3 px each, plus the
        // down and up frames, 20 frames in all.
        int moves = (int)Math.Round(seconds * 60f);
        Input.mousePosition = new Vector3(x1, y1, 0f);
        Input.mouseDown = Input.mouseHeld = true;
        Step();
        // With zero moves the loop is skipped, so the division by moves never runs on zero.
        for (int k = 1; k <= moves; k++)
        {
            Input.mousePosition = new Vector3(x1 + (x2 - x1) * k / moves, y1 + (y2 - y1) * k / moves, 0f);
            Input.mouseHeld = true;
            Step();
        }
        // The finger lifts exactly at the end point, whatever rounding the moves had.
        Input.mousePosition = new Vector3(x2, y2, 0f);
        Input.mouseUp = true;
        Step();
    }

    /// <summary>What the physics engine reports after a throw: the ball hits the first named pin,
    /// each named pin leaves its standing place, and the ball reaches the end of the lane.</summary>
    private static void Roll(int[] pins)
    {
        GameObject ball = GameObject.Find("ball");
        if (pins.Length > 0)
        {
            // Only the first named pin gets the collision; the rest are reported only as fallen.
            ball.SendMessage("OnCollisionEnter", new Collision(GameObject.Find("pin" + pins[0]).GetComponent<Collider>()));
        }
        foreach (int pin in pins)
        {
            // Every message is sent before the single Step, so the scripts see the hit, the fallen
            // pins and the end of the lane in the same frame.
            GameObject.Find("pin" + pin).SendMessage("OnTriggerExit", GameObject.Find("fallTrigger").GetComponent<Collider>());
        }
        ball.SendMessage("OnTriggerEnter", GameObject.Find("endTrigger").GetComponent<Collider>());
        Step();
    }

    /// <summary>Prints the screens shown, then each shown text under Canvas that holds something.</summary>
    private static void Show()
    {
        foreach (string screen in Screens)
        {
            if (GameObject.Find("Canvas/" + screen).activeInHierarchy)
            {
                Console.WriteLine("screen: " + screen);
            }
        }
        // Each text is printed with its full path under Canvas, so the tests can match the ends of
        // paths such as "Scorecard/Score0".
        Print(GameObject.Find("Canvas").transform, "Canvas");
    }

    private static void Print(Transform parent, string path)
    {
        foreach (Transform child in parent.children)
        {
            string childPath = path + "/" + child.name;
            // An inactive object is skipped with its whole subtree, so text on hidden screens is
            // never printed.
            if (child.gameObject.activeInHierarchy)
            {
                // A Text component is read before an InputField.
                string text = child.GetComponent<Text>()?.text ?? child.GetComponent<InputField>()?.text;
                if (!string.IsNullOrEmpty(text))
                {
                    // Line breaks are printed as a literal \n, so each text stays on one output
                    // line, which is why the tests match "\\n".
                    Console.WriteLine(childPath + ": " + text.Replace("\n", "\\n"));
                }
                Print(child, childPath);
            }
        }
    }
}
