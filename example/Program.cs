// The start: does Unity's part. It builds the scenes (Scenes.cs), loads the first one, and turns
// typed commands on standard input into frames, keyboard, mouse and button input.
//   dotnet run --project example            the login scene, online against the server
//   dotnet run --project example -- offline the world scene alone
// Settings: GAME_SERVER_ADDRESS (default 127.0.0.1) and GAME_SERVER_PORT (default 34044).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    public static class Program
    {
        /// <summary>
        /// Printed after every rejected command. The command is the first word of a line, and KEY
        /// names are KeyCode names matched without regard to case.
        /// </summary>
        const string Help = "commands: type FIELD TEXT | click BUTTON | hold KEY[,KEY..] FRAMES | mouse DX DY FRAMES [KEY,KEY..] | " +
                            "toggle NAME on|off | slider NAME VALUE | dropdown NAME INDEX | wait FRAMES | show NAME | quit";

        public static void Main(string[] args)
        {
            // Each setting falls back to its default only when the variable is unset. A
            // GAME_SERVER_PORT that is not an integer throws here, before the command loop and its
            // catch.
            string address = Environment.GetEnvironmentVariable("GAME_SERVER_ADDRESS") ?? "127.0.0.1";
            int port = int.Parse(Environment.GetEnvironmentVariable("GAME_SERVER_PORT") ?? "34044");
            EngineHost.Reset();
            Scenes.Register(address, port);
            // The word offline may stand anywhere among the arguments.
            EngineHost.LoadFirstScene(args.Contains("offline") ? Scenes.World : Scenes.Login);
            // Two frames run before the first command is read, so the loaded scene has started.
            EngineHost.RunFrames(2);

            string line;
            // Reading ends on quit, or when standard input closes and ReadLine gives null.
            while (!EngineHost.Quitting && (line = Console.ReadLine()) != null)
            {
                try { Run(line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries)); }
                catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException || e is NullReferenceException)
                {
                    Console.WriteLine("? " + line + " (" + e.Message + ")\n" + Help);
                }
            }
            // Closing input without quit still calls Application.Quit, so shutdown runs the same
            // way.
            if (!EngineHost.Quitting) Application.Quit();
        }

        /// <summary>
        /// Uses the invariant culture, so 0.5 parses on any locale. Frame counts pass through here
        /// and are truncated, so 2.9 runs 2 frames.
        /// </summary>
        static float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);

        /// <summary>
        /// Keys are separated by commas with no spaces: W,LeftShift gives two keys.
        /// </summary>
        static List<KeyCode> Keys(string names) => names.Split(',').Select(k => Enum.Parse<KeyCode>(k, true)).ToList();

        /// <summary>
        /// A missing object and an object without a T both end in ArgumentException.
        /// </summary>
        static T Find<T>(string name) where T : Component =>
            EngineHost.Find(name)?.GetComponent<T>() ?? throw new ArgumentException("no " + typeof(T).Name + " named " + name);

        static void Run(string[] words)
        {
            // Blank lines and lines starting with # do nothing.
            if (words.Length == 0 || words[0].StartsWith("#")) return;
            switch (words[0])
            {
                case "type":
                    // Words after the field name are joined with single spaces, so "type Email a
                    // b" sets "a b". No frame runs.
                    Find<InputField>(words[1]).text = string.Join(" ", words.Skip(2));
                    break;
                case "click":
                    Find<Button>(words[1]).Press();
                    EngineHost.RunFrame();
                    break;
                case "hold":
                    var keys = Keys(words[1]);
                    keys.ForEach(k => Input.SetKey(k, true));
                    EngineHost.RunFrames((int)Number(words[2]));
                    keys.ForEach(k => Input.SetKey(k, false));
                    // hold W 30 keeps W down for 30 frames, releases it, then runs one more frame
                    // so the release is seen.
                    EngineHost.RunFrame();
                    break;
                case "mouse":
                    var held = words.Length > 4 ? Keys(words[4]) : new List<KeyCode>();
                    Input.SetMouseDelta(new Vector2(Number(words[1]), Number(words[2])));
                    held.ForEach(k => Input.SetKey(k, true));
                    EngineHost.RunFrames((int)Number(words[3]));
                    Input.SetMouseDelta(Vector2.zero);
                    held.ForEach(k => Input.SetKey(k, false));
                    // Unlike hold, no frame runs after the reset, so the released keys and the
                    // zero delta only take effect on the next command that runs frames.
                    break;
                case "toggle":
                    // Any word but on turns the toggle off.
                    Find<Toggle>(words[1]).isOn = words[2] == "on";
                    break;
                case "slider":
                    Find<Slider>(words[1]).value = Number(words[2]);
                    break;
                case "dropdown":
                    Find<TMP_Dropdown>(words[1]).value = (int)Number(words[2]);
                    break;
                case "wait":
                    EngineHost.RunFrames((int)Number(words[1]));
                    break;
                case "show":
                    GameObject go = EngineHost.Find(words[1]) ?? throw new ArgumentException("no object named " + words[1]);
                    // A Text's text is shown in preference to an InputField's.
                    string text = go.GetComponent<Text>()?.text ?? go.GetComponent<InputField>()?.text;
                    Console.WriteLine("> " + go.name + " position " + go.transform.position + " rotation " + go.transform.eulerAngles +
                                      " active " + go.activeInHierarchy + (text == null ? "" : " text \"" + text + "\"") +
                                      (go.GetComponent<InputField>() is InputField field ? " content " + field.contentType : ""));
                    break;
                case "quit":
                    Application.Quit();
                    break;
                default:
                    throw new ArgumentException("unknown command " + words[0]);
            }
        }
    }
}
