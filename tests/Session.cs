using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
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
    /// From the lobby's start button through the loading scene to the moment the round plays.
    /// </summary>
    public string ToRound()
    {
        return Run("click Btn_Start", "wait 4.5");
    }

    /// <summary>
    /// Plays as a player watching the screen: taps whenever a trap stands above the player, until
    /// the score is reached or the round is over.
    /// </summary>
    public string PlayTo(int score, float seconds = 60f)
    {
        var log = new StringBuilder();
        for (int i = 0; i < seconds * 10 && InGameManager.Instance.GetPlayScore() < score && !log.ToString().Contains("SetInGameState : GameOver"); i++)
        {
            string screen = Run("show");
            float player = Y(Regex.Match(screen, @"Player anim=\w+ at (\S+ \S+)"));
            bool above = Regex.Matches(screen, @"Platform at (\S+ \S+)").Any(m => Y(m) > player);
            log.Append(Run(above ? "tap" : "wait 0.1"));
        }
        return log.ToString();
    }

    private static float Y(Match match)
    {
        return float.Parse(match.Groups[1].Value.Split(' ')[1].TrimEnd(','), CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// From the intro to the lobby.
    /// </summary>
    public string ToLobby()
    {
        return Run("wait 3.5");
    }
}
