using System;
using System.IO;
using Example;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A start of the game with its saved data in a temporary folder of its own (deleted at the end),
/// fed input commands; what it prints is captured.
/// </summary>
sealed class GameRun : IDisposable
{
    readonly string _dir = Directory.CreateTempSubdirectory("game-test-").FullName;
    readonly StringWriter _out = new StringWriter();
    readonly TextWriter _console = Console.Out;
    readonly CommandRunner _runner;

    public GameRun()
    {
        Console.SetOut(_out);
        _runner = new CommandRunner(_out);
        Boot();
    }

    /// <summary>
    /// Starts (again, as a new process would) on the same saved data.
    /// </summary>
    public void Boot()
    {
        Game.Boot(_dir);
    }

    /// <summary>
    /// Runs the commands, one a line; returns all printed since the last call, which must hold
    /// no exception.
    /// </summary>
    public string Do(string commands)
    {
        _runner.Run(commands.Split('\n'));
        string printed = _out.ToString();
        _out.GetStringBuilder().Clear();
        Assert.DoesNotContain("[exception]", printed);
        return printed;
    }

    /// <summary>
    /// The first active object of that name.
    /// </summary>
    public static GameObject Find(string name)
    {
        return Array.Find((GameObject[])UnityEngine.Object.FindObjectsOfType(typeof(GameObject)), go => go.name == name);
    }

    public void Dispose()
    {
        Console.SetOut(_console);
        Directory.Delete(_dir, true);
    }
}
