// The console host: it starts the Menu scene and reads typed commands, one a line, running a frame of the player
// loop after each. `Component.Method args` taps a public method that the live game component's class declares, as
// the player can (see boards; never IAPManager.AddCoins), or calls a static method and prints what it returns;
// `wait SECONDS` runs the loop that long, `key Escape` presses a key for a frame, `show` prints the scene, the
// panels shown and the texts on screen, `quit` quits.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Turns typed command lines into engine actions. Command splits off the first word and handles the
/// built-in words itself; anything else goes to Tap, and every command except an empty line or wait
/// is followed by one frame. Tap resolves Component.Method through FindType and calls it on the
/// last live component of a game type, or as a static method. The remaining words are converted by
/// Words and Arguments, and the call runs under Engine.Try. Show walks the own fields of live game
/// behaviours to report active panels and non-empty texts.
/// </summary>
public static class Host
{
    /// <summary>The board taps: each taps cell i, buttons[i] of the same component, only while Unity would let it be clicked.</summary>
    private static readonly string[] boards = { "GameManagerOnePlayer.Buttons", "GameManagerTwoPlayer.Buttons", "GameManager.OnclickButton" };

    public static void Start(int seed)
    {
        // The engine is reset with the seed before Scenes.Register and before starting at build
        // index 0, so registration and the first scene act on a fresh engine.
        Engine.Reset(seed);
        Scenes.Register();
        Engine.Start(0);
    }

    public static void Run(TextReader input)
    {
        // A null line from ReadLine, the end of input, is handled exactly as a typed quit.
        while (!Engine.HasQuit)
        {
            string line = input.ReadLine();
            Command(line ?? "quit");
        }
    }

    public static void Command(string line)
    {
        // Trimming first keeps leading spaces from producing an empty command word; the split
        // yields at most two parts, so "Shop.BuyTheme 1" gives the command "Shop.BuyTheme" and
        // rest "1".
        string[] words = line.Trim().Split(new[] { ' ' }, 2);
        string rest = words.Length > 1 ? words[1].Trim() : string.Empty;
        switch (words[0])
        {
            // An empty line returns before Engine.Frame, so it does not advance the game.
            case "":
                return;
            case "wait":
                // Invariant culture makes "2.3" parse the same whatever the machine's locale.
                if (double.TryParse(rest, NumberStyles.Float, CultureInfo.InvariantCulture, out double seconds))
                    Engine.Wait(seconds);
                else
                    Engine.Out.WriteLine("wait how many seconds?");
                // Returns instead of breaking, so a wait runs only the waited time, with no extra
                // frame after it.
                return;
            case "key":
                // The key name must match a KeyCode member exactly, as in "Escape".
                if (Enum.TryParse(rest, out KeyCode key))
                    Engine.Press(key);
                else
                    Engine.Out.WriteLine("no such key: " + rest);
                break;
            case "show":
                Engine.Out.Write(Show());
                break;
            case "quit":
                Application.Quit();
                break;
            default:
                Tap(words[0], rest);
                break;
        }
        // Runs after every other command, including rejected ones, so callbacks queued one frame
        // ahead fire before the next line is read.
        Engine.Frame();
    }

    private static Type FindType(string name)
    {
        // The game's assembly is searched before the engine's; the first type whose full or simple
        // name matches wins, and null means no match.
        foreach (Assembly assembly in new[] { typeof(UIMainMenu).Assembly, typeof(Engine).Assembly })
            foreach (Type type in assembly.GetTypes())
                if (type.FullName == name || type.Name == name)
                    return type;
        return null;
    }

    private static List<string> Words(string text)
    {
        var words = new List<string>();
        int i = 0;
        while (i < text.Length)
        {
            if (text[i] == ' ')
            {
                i++;
                continue;
            }
            bool quoted = text[i] == '"';
            // A word runs to the next space, or, if it opens with a quote, to the closing quote;
            // an unclosed quote takes the rest of the text. Example: `a "b c" d` gives a, b c, d.
            int end = quoted ? text.IndexOf('"', i + 1) : text.IndexOf(' ', i);
            if (end < 0)
                end = text.Length;
            words.Add(text.Substring(quoted ? i + 1 : i, end - (quoted ? i + 1 : i)));
            i = end + 1;
        }
        return words;
    }

    private static void Tap(string target, string rest)
    {
        // Splits on the last dot, so a namespaced type name keeps its own dots; a target with no
        // dot, or starting with one, finds no type.
        int dot = target.LastIndexOf('.');
        Type type = dot > 0 ? FindType(target.Substring(0, dot)) : null;
        if (type == null)
        {
            Engine.Out.WriteLine("no such command or component: " + target);
            return;
        }
        string name = target.Substring(dot + 1);
        if (type == typeof(IAPManager) && name == "AddCoins")
        {
            Engine.Out.WriteLine("IAPManager.AddCoins cannot be tapped: the store pays it out after a paid purchase");
            return;
        }
        // Only types from the game's assembly are looked up among live components; with no match,
        // or for other types, live stays null and static methods are searched instead.
        object live = type.Assembly == typeof(UIMainMenu).Assembly ? Engine.Live<Component>().LastOrDefault(c => type.IsInstanceOfType(c)) : null;
        List<string> words = Words(rest);
        // With a live component, only public instance methods declared by that class are found, so
        // inherited ones such as Invoke cannot be reached; IsSpecialName drops property accessors
        // like set_ScoreOfCoinsPro. Among overloads, the parameter count nearest the word count
        // wins.
        MethodInfo method = type.GetMethods(BindingFlags.Public | (live != null ? BindingFlags.Instance | BindingFlags.DeclaredOnly : BindingFlags.Static))
            .Where(m => m.Name == name && !m.IsSpecialName)
            .OrderBy(m => Math.Abs(m.GetParameters().Length - words.Count))
            .FirstOrDefault();
        if (method == null)
        {
            Engine.Out.WriteLine("no public method " + name + (live != null ? " on the live " : " on ") + type.Name);
            return;
        }
        object[] args;
        try
        {
            args = Arguments(method.GetParameters(), words);
        }
        catch (Exception e) when (e is FormatException || e is OverflowException || e is InvalidCastException)
        {
            Engine.Out.WriteLine("cannot read '" + rest + "' as the arguments of " + name + ": " + e.Message);
            return;
        }
        // For the board taps, the first argument is the cell index, checked against the
        // component's buttons before the call.
        if (boards.Contains(type.Name + "." + name) && !Tappable(live, (int)args[0]))
        {
            Engine.Out.WriteLine("cell " + args[0] + " cannot be tapped now");
            return;
        }
        object result = null;
        Engine.Try(() => result = method.Invoke(live, args));
        // Only static calls with a return value print; taps on live components print nothing.
        if (live == null && method.ReturnType != typeof(void))
            Engine.Out.WriteLine(Print(result));
    }

    private static bool Tappable(object board, int index)
    {
        // Reads the non-public buttons field of the component's runtime type; an out-of-range
        // index is refused, as is a cell that is inactive, disabled or not interactable.
        var cells = (Button[])board.GetType().GetField("buttons", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(board);
        return index >= 0 && index < cells.Length && cells[index].isActiveAndEnabled && cells[index].interactable;
    }

    private static object[] Arguments(ParameterInfo[] parameters, List<string> words)
    {
        var args = new object[parameters.Length];
        for (int i = 0; i < parameters.Length; i++)
        {
            Type type = parameters[i].ParameterType;
            bool last = i == parameters.Length - 1;
            // A params array takes every remaining word as a string.
            if (last && parameters[i].IsDefined(typeof(ParamArrayAttribute)))
                args[i] = words.Skip(i).Cast<object>().ToArray();
            else if (i >= words.Count && parameters[i].IsOptional)
                args[i] = parameters[i].DefaultValue;
            else if (i >= words.Count)
                throw new FormatException(parameters.Length + " wanted");
            else
            {
                // The last parameter takes all remaining words joined by spaces, so a single
                // string parameter can receive a whole phrase.
                string word = last ? string.Join(" ", words.Skip(i)) : words[i];
                if (type == typeof(InputField))
                    args[i] = new InputField { text = word };
                else
                    args[i] = type.IsEnum ? Enum.Parse(type, word) : Convert.ChangeType(word, type, CultureInfo.InvariantCulture);
            }
        }
        return args;
    }

    private static string Print(object value)
    {
        // Rooms print as "name (players/max)".
        if (value is RoomInfo room)
            return room.name + " (" + room.playerCount + "/" + room.maxPlayers + ")";
        // Sequences other than strings print element by element, joined with commas, each element
        // printed by the same rules.
        if (value is IEnumerable items && !(value is string))
            return string.Join(", ", items.Cast<object>().Select(Print));
        return Convert.ToString(value, CultureInfo.InvariantCulture);
    }

    /// <summary>The scene, the panels shown, and every text on screen that is not empty, named Component.field.</summary>
    public static string Show()
    {
        var text = new StringBuilder("scene " + Engine.SceneName + "\n");
        // A panel or text reached through several fields is reported once, under the first label
        // met.
        var seen = new HashSet<object>();
        var panels = new List<string>();
        // Only behaviours from the game's assembly count, and only fields declared by their own
        // class.
        foreach (MonoBehaviour mb in Engine.Live<MonoBehaviour>().Where(m => m.GetType().Assembly == typeof(UIMainMenu).Assembly))
            foreach (FieldInfo field in mb.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .Where(f => f.DeclaringType == mb.GetType()))
            {
                object value = field.GetValue(mb);
                // Array fields are walked element by element and labelled with [i]; any other
                // value is treated as a one-element list.
                object[] items = value is Array array ? array.Cast<object>().ToArray() : new[] { value };
                for (int i = 0; i < items.Length; i++)
                {
                    string label = mb.GetType().Name + "." + field.Name + (value is Array ? "[" + i + "]" : "");
                    if (items[i] is GameObject panel && panel.activeInHierarchy && seen.Add(panel))
                        panels.Add(label);
                    else if (items[i] is Text shown && shown.gameObject.activeInHierarchy && shown.text != string.Empty && seen.Add(shown))
                        text.Append(label + " = " + shown.text.Replace("\n", "\\n") + "\n");
                }
            }
        // Panels are gathered in the same pass as texts, so their list is inserted after the scene
        // line once the pass is done.
        text.Insert(text.ToString().IndexOf('\n') + 1, "shown: " + string.Join(", ", panels) + "\n");
        return text.ToString();
    }
}
