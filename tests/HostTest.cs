using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the host on wiped PlayerPrefs, as a player would, and reads what it prints; no
/// script may throw.
/// </summary>
public abstract class HostTest : IDisposable
{
    private readonly StringWriter output = new StringWriter();
    private GameHost host;

    protected HostTest()
    {
        Console.SetOut(output);
        UnityEngine.Random.InitState(3);
        PlayerPrefs.DeleteAll();
        Launch();
    }

    /// <summary>
    /// A new run of the host, after the last one quit, with these values saved besides.
    /// </summary>
    protected string Launch(params (string key, int value)[] saved)
    {
        int start = output.GetStringBuilder().Length;
        foreach ((string key, int value) in saved)
            PlayerPrefs.SetInt(key, value);
        PlayerPrefs.Save();
        admobAd.instance = null;
        host = new GameHost();
        return output.ToString().Substring(start);
    }

    protected string Printed => output.ToString();

    protected string Run(params string[] commands)
    {
        int start = output.GetStringBuilder().Length;
        foreach (string command in commands)
            host.Command(command);
        return output.ToString().Substring(start);
    }

    protected string NewGame(params string[] then) => Run(new[] { "click Play", "click GoalInfoOk", "click CloseTuto", "wait 0.1" }.Concat(then).ToArray());

    /// <summary>
    /// Goes on with a saved game that holds only these values.
    /// </summary>
    protected string Continue(params (string key, int value)[] saved)
    {
        PlayerPrefs.DeleteAll();
        Launch(saved.Append(("FirstTime", 0)).ToArray());
        return Run("click Play", "click Continue", "click GoalInfoOk", "wait 0.1");
    }

    /// <summary>
    /// From the street: a night at the club at this price, its score, and the next morning at home.
    /// </summary>
    protected string NightOut(int price = 20) => Run("click DriveClubDoor", "wait 3.5", "click Club" + price, "wait 8", "click ScoreOk", "wait 3.5");

    protected static T Find<T>() where T : Component => UnityEngine.Object.FindObjectOfType<T>();

    protected static GameObject Shown(string name) => GameObject.Find(name);

    public void Dispose()
    {
        Console.SetOut(new StreamWriter(Console.OpenStandardOutput()) { AutoFlush = true });
        Assert.DoesNotContain("Exception", output.ToString());
    }
}
