using System;
using System.IO;
using UnityEngine;

/// <summary>
/// Starts the example host in-process with a save folder of the tests' own, and runs its commands.
/// </summary>
public class Session
{
    public static readonly string SaveFolder = Path.Combine(Path.GetTempPath(), "jump-tests-" + Environment.ProcessId);

    static Session()
    {
        Application.persistentDataPath = SaveFolder;
    }

    private readonly StringWriter _out = new StringWriter();

    /// <summary>
    /// A fresh session forgets the saved game; otherwise it is a restart of the program.
    /// </summary>
    public Session(bool fresh = true, int seed = 1)
    {
        if (fresh)
        {
            ClearSaves();
        }
        UnityEngine.Random.InitState(seed);
        InGameManager.sShowCount = 0;
        Host = new Host(_out);
    }

    public Host Host { get; private set; }
    public string Log { get { return _out.ToString(); } }

    public static void ClearSaves()
    {
        Directory.CreateDirectory(SaveFolder);
        foreach (string file in Directory.GetFiles(SaveFolder))
        {
            File.Delete(file);
        }
    }

    /// <summary>
    /// Runs the commands and returns what they printed.
    /// </summary>
    public string Run(params string[] commands)
    {
        int start = _out.GetStringBuilder().Length;
        foreach (string command in commands)
        {
            Host.Execute(command);
        }
        return _out.ToString().Substring(start);
    }

    /// <summary>
    /// From the intro to the lobby.
    /// </summary>
    public string ToLobby()
    {
        return Run("wait 3.5");
    }
}
