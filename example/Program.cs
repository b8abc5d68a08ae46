// The engine's part for the game's scripts: loads the scene, runs the frames, passes on the
// player's typed commands as input and prints what the screen shows after each.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using GoogleMobileAds.Api;
using GooglePlayGames.Native.Cwrapper;
using GooglePlayGames.Native.PInvoke;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Every command goes through Run, and Run needs the manager that "restart" sets, so Main always
/// issues "restart" before it reads any input.
/// </summary>
public static class Program
{
    /// <summary>
    /// One frame lasts 0.02 seconds, so "wait 1" runs Math.Round(1 / 0.02) = 50 frames.
    /// </summary>
    public const float Step = 1f / 50f;

    // The start's arguments, NAME=VALUE: string Inspector values of ManagerGame, such as ad ids.
    public static string[] settings = new string[0];

    /// <summary>
    /// Press and Screen both read this field and would fail while it is still null.
    /// </summary>
    static ManagerGame manager;

    public static void Main(string[] args)
    {
        foreach (string setting in args)
        {
            // A setting passes only if the part before its first '=' names a public string field
            // of ManagerGame. "zoneId=x" passes, "minDist=2" fails because that field is a float,
            // and a bare "zoneId" fails because it has no '='. An unknown name makes GetField
            // return null, and the ?. turns that into a mismatch. One bad setting ends the program
            // before any scene loads.
            if (typeof(ManagerGame).GetField(setting.Split('=')[0])?.FieldType != typeof(string) || !setting.Contains('='))
            {
                Console.WriteLine("unknown setting: " + setting);
                return;
            }
        }
        // The settings are kept so that every later "restart" applies them again.
        settings = args;
        Console.WriteLine(Run("restart"));
        string line;
        // The loop ends when input ends, because ReadLine then gives null.
        while ((line = Console.ReadLine()) != null)
        {
            Console.WriteLine(Run(line));
        }
    }

    public static string Run(string command)
    {
        // A blank line gives no words, so FirstOrDefault is null and the command falls to the
        // default case.
        string[] words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // Each word after the first is read as an invariant-culture float, and a word that is not
        // a number becomes NaN. So "gyro 0 0 0 1" gives four numbers, while "gyro 0 0 0 a" leaves
        // numeric false and the command is unknown.
        float[] numbers = words.Skip(1).Select(w => float.TryParse(w, NumberStyles.Float, CultureInfo.InvariantCulture, out float n) ? n : float.NaN).ToArray();
        bool numeric = numbers.All(n => !float.IsNaN(n));
        switch (words.FirstOrDefault())
        {
            case "wait" when numbers.Length == 1 && numeric:
                for (int i = 0; i < Math.Round(numbers[0] / Step); i++)
                {
                    Engine.Frame(Step);
                }
                break;
            case "tap" when words.Length == 2:
                // Names are matched exactly, and with duplicates the first object found wins.
                GameObject target = Engine.objects.FirstOrDefault(o => o.name == words[1]);
                if (target == null)
                {
                    return "unknown name: " + words[1];
                }
                // The screen point is the target's x and y offset from the camera. The stub's
                // ScreenPointToRay adds it back, so the ray runs along +z through the target's x
                // and y. For example, the ball at (0, -1, -8) with the camera at (0, 1, -10) gives
                // the point (0, -2), and the ray starts at (0, -1, -10).
                Vector3 offset = target.transform.position - Camera.main.transform.position;
                Input.Tap(new Vector2(offset.x, offset.y));
                Engine.Frame(Step);
                break;
            case "jump" when words.Length == 1:
                Input.Hold("Jump");
                Engine.Frame(Step);
                break;
            case "press" when words.Length >= 2:
                // Press gives null on success. On an error the message is returned at once, and
                // neither a frame nor the screen follows.
                string error = Press(words[1], words.Skip(2).ToArray());
                if (error != null)
                {
                    return error;
                }
                Engine.Frame(Step);
                break;
            case "gyro" when numbers.Length == 4 && numeric:
                // The attitude is not cleared when a frame ends, so it stays in force for every
                // later frame until the next "gyro".
                Input.gyro.attitude = new Quaternion(numbers[0], numbers[1], numbers[2], numbers[3]);
                Engine.Frame(Step);
                break;
            case "capture" when numbers.Length == 2 && numeric:
                // The first number is cast to the status (1 Valid, 0 Failed, -1, -2), and the
                // second becomes the capabilities pointer, with 0 meaning none. No frame runs, and
                // the using block disposes the response, which frees its memory.
                IntPtr native = VideoManager.NewCaptureCapabilitiesResponse((CommonErrorStatus.ResponseStatus)numbers[0], new IntPtr((long)numbers[1]));
                using (GetCaptureCapabilitiesResponse response = GetCaptureCapabilitiesResponse.FromPointer(native))
                {
                    return "capture capabilities: status " + response.GetStatus() + ", succeeded " + response.RequestSucceeded()
                        + ", data " + (response.GetData()?.pointer.ToString() ?? "none");
                }
            case "restart" when words.Length == 1:
                Engine.Clear();
                manager = Scene.Load();
                foreach (string[] pair in settings.Select(s => s.Split('=', 2)))
                {
                    // Split with a count of 2 keeps everything after the first '=' as the value,
                    // so a value may itself contain '='. The values are set after Scene.Load,
                    // which lets them replace its defaults before the first frame.
                    typeof(ManagerGame).GetField(pair[0]).SetValue(manager, pair[1]);
                }
                Engine.Frame(Step);
                break;
            default:
                return "unknown command: " + command;
        }
        return Screen();
    }

    // A UI button's OnClick: a public method of a script on the Code object or the gift.
    static string Press(string name, string[] arguments)
    {
        // The scripts are searched in this order, and the first one that declares a public void
        // instance method of that name handles the press.
        foreach (object script in new object[] { manager, manager.GetComponent<IncubatorControl>(), manager.gift.GetComponent<Gift>() })
        {
            MethodInfo method = script.GetType().GetMethod(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
            if (method == null || method.ReturnType != typeof(void))
            {
                continue;
            }
            Type[] types = method.GetParameters().Select(p => p.ParameterType).ToArray();
            // Each word is paired with its parameter's type, and only int and bool are parsed; any
            // other type, or a word that does not parse, yields null. For a method taking one int,
            // "press M 2" gives [2], while "press M two" returns "M takes: Int32".
            object[] values = arguments.Zip(types, (word, type) =>
                type == typeof(int) && int.TryParse(word, out int n) ? n : type == typeof(bool) && bool.TryParse(word, out bool b) ? (object)b : null).ToArray();
            // Zip stops at the shorter list, so the counts must be compared separately.
            if (types.Length != arguments.Length || values.Contains(null))
            {
                return name + " takes: " + string.Join(" ", types.Select(t => t.Name));
            }
            try
            {
                method.Invoke(script, values);
            }
            catch (TargetInvocationException e)
            {
                // An exception thrown inside the method is reported as text instead of ending the
                // program.
                return "error: " + e.InnerException.Message;
            }
            return null;
        }
        return "unknown name: " + name;
    }

    // The enabled texts, the panels whose animator flags are on, what shows, the eggs (o owned,
    // H hatched) and specials (x unlocked), the buy buttons enabled, and the camera's rotation.
    static string Screen()
    {
        IncubatorControl control = manager.GetComponent<IncubatorControl>();
        // A text is listed only if it is enabled and active in the hierarchy, and an exactly red
        // colour is marked.
        var texts = Engine.objects.Select(o => o.GetComponent<Text>()).Where(t => t != null && t.enabled && t.gameObject.activeInHierarchy)
            .Select(t => t.name + "=" + t.text + (t.color == Color.red ? " (red)" : ""));
        // A panel counts as open if any of its animator's bool parameters is true.
        var panels = Engine.objects.Select(o => o.GetComponent<Animator>()).Where(a => a != null && a.bools.ContainsValue(true)).Select(a => a.name);
        var shows = new[] { manager.go, manager.pokeball, manager.gift, manager.fondo, manager.imageBtnPokedinos, manager.imageBtnEggs, manager.imageBtnSpecials }
            .Concat(manager.panelInfo).Concat(manager.panelInfoSpecials).Where(o => o.activeInHierarchy).Select(o => o.name);
        var buy = new[] { manager.btnBuyPixelballs, manager.btnBuyIncubator }.Where(b => b.interactable).Select(b => b.name);
        // Egg i reads 'H' when its sprite is control.end[i], 'o' when its colour is exactly white,
        // and '-' otherwise. Eggs start tinted dark, so a new scene reads "--------".
        string eggs = string.Concat(manager.buttonsEggs.Select((b, i) => b.image.sprite == control.end[i] ? 'H' : b.image.color == Color.white ? 'o' : '-'));
        string specials = string.Concat(manager.buttonsSpecials.Select(b => b.interactable ? 'x' : '-'));
        return string.Join(" | ", texts) + " || panels: " + string.Join(" ", panels) + " || shows: " + string.Join(" ", shows)
            + (BannerView.showing ? " Banner" : "") + " || eggs " + eggs + " specials " + specials + " || enabled: " + string.Join(" ", buy)
            + " || camera " + manager.mainCamera.transform.rotation;
    }
}
