// Plays the game through the host's scene table: a fresh phone (its own PlayerPrefs file) for every test,
// typed commands as a player would type them, and what the screen and the game's fields then hold.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Tests run one at a time because the PLAYERPREFS variable and Engine's writers are process-wide.
/// Each test gets its own prefs file, named by a fresh GUID and deleted in Dispose.
/// </summary>
public abstract class Play : IDisposable
{
    /// <summary>The board's rows, columns and diagonals, by cell.</summary>
    protected static readonly int[][] lines =
    {
        new[] { 0, 1, 2 }, new[] { 3, 4, 5 }, new[] { 6, 7, 8 }, new[] { 0, 3, 6 },
        new[] { 1, 4, 7 }, new[] { 2, 5, 8 }, new[] { 0, 4, 8 }, new[] { 2, 4, 6 }
    };

    private readonly string prefs = Path.Combine(Path.GetTempPath(), "xo-prefs-" + Guid.NewGuid().ToString("N") + ".txt");
    protected readonly StringWriter output = new StringWriter();

    protected Play()
    {
        // This is set before Host.Start so the started game uses this test's file.
        Environment.SetEnvironmentVariable("PLAYERPREFS", prefs);
        Engine.Out = output;
        // Game output is kept for assertions, and the log is dropped.
        Engine.Log = TextWriter.Null;
        Host.Start(1);
    }

    public void Dispose()
    {
        // Any error the engine recorded fails the test, even when every assertion passed.
        Assert.Empty(Engine.Errors);
        File.Delete(prefs);
    }

    /// <summary>Types the commands, one a line, as the player at the console.</summary>
    protected void Type(params string[] commands)
    {
        foreach (string command in commands)
            Host.Command(command);
    }

    /// <summary>Quits and starts the game again on the same phone, after the given minutes away.</summary>
    protected void Restart(double minutesAway = 0)
    {
        Type("quit");
        // The time is written between quit and start, so the new run sees it. For example,
        // Restart(30) stamps a time 30 minutes back.
        PlayerPrefs.SetString("CurrentTime", DateTime.Now.AddMinutes(-minutesAway).ToString());
        Host.Start(1);
    }

    protected static T Live<T>() where T : Component
    {
        // Last is the newest instance, which after a reload belongs to the current scene.
        return Engine.Live<T>().Last();
    }

    protected static T Field<T>(object target, string name)
    {
        // GetField does not return private fields declared on a base class, so the loop walks up
        // the type chain.
        for (Type type = target.GetType(); type != null; type = type.BaseType)
        {
            FieldInfo field = type.GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (field != null)
                return (T)field.GetValue(target);
        }
        throw new MissingFieldException(target.GetType().Name, name);
    }

    protected static string Text<TComponent>(string field) where TComponent : Component
    {
        return Field<UnityEngine.UI.Text>(Live<TComponent>(), field).text;
    }

    protected static bool Shown<TComponent>(string field) where TComponent : Component
    {
        return Field<GameObject>(Live<TComponent>(), field).activeInHierarchy;
    }

    /// <summary>The board's nine texts in a row, "." for an empty cell.</summary>
    protected static string Board(Component game, string texts)
    {
        // Empty cells read "." so an X in the centre alone gives "....X....".
        return string.Concat(Field<UnityEngine.UI.Text[]>(game, texts).Select(t => t.text == string.Empty ? "." : t.text));
    }

    /// <summary>Wins each line in turn, then replays: every line draws its own slit, three rows, three columns, two diagonals.</summary>
    protected void EachLineDrawsItsOwnSlit(Func<Component> game, Action<int[]> win, params string[] replay)
    {
        var slits = new[] { "slitWinHorizantol", "slitWinVertical", "slitWinDiagonal_1", "slitWinDiagonal_2" };
        var drawn = lines.Select(line =>
        {
            win(line);
            // Single fails unless exactly one slit is shown.
            string slit = slits.Single(s => Field<GameObject>(game(), s).activeInHierarchy);
            Vector3 at = Field<GameObject>(game(), slit).transform.localPosition;
            // The replay runs after the slit is read, so the next line starts on a clear board.
            Type(replay);
            return slit + " " + at.x + " " + at.y;
        }).ToList();
        // The three rows share one slit, as do the three columns, and each diagonal has its own.
        // Eight distinct entries means no two lines draw at the same place.
        Assert.Equal(new[] { 3, 3, 1, 1 }, slits.Select(s => drawn.Count(d => d.StartsWith(s + " "))));
        Assert.Equal(8, drawn.Distinct().Count());
    }

    protected string Screen()
    {
        return Host.Show();
    }
}
