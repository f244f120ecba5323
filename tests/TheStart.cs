using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.CompilerServices;
using Xunit;

/// <summary>Runs the built start as a child process on a command script and returns what it printed.</summary>
public static class TheStart
{
    /// <summary>In-process tests keep their PlayerPrefs in a fresh folder too.</summary>
    [ModuleInitializer]
    internal static void UseFreshPlayerPrefs()
    {
        Environment.SetEnvironmentVariable("PLAYERPREFS_DIR", NewPrefsFolder());
    }

    public static string NewPrefsFolder()
    {
        string folder = Path.Combine(Path.GetTempPath(), "playerprefs-" + Guid.NewGuid());
        Directory.CreateDirectory(folder);
        return folder;
    }

    public static string RunIn(string p_prefsFolder, params string[] p_commands)
    {
        ProcessStartInfo info = new ProcessStartInfo("dotnet", "\"" + Path.Combine(AppContext.BaseDirectory, "Start.dll") + "\"");
        info.RedirectStandardInput = true;
        info.RedirectStandardOutput = true;
        info.UseShellExecute = false;
        info.Environment["PLAYERPREFS_DIR"] = p_prefsFolder;
        using (Process process = Process.Start(info))
        {
            process.StandardInput.Write(string.Join("\n", p_commands) + "\n");
            process.StandardInput.Close();
            string output = process.StandardOutput.ReadToEnd();
            process.WaitForExit();
            Assert.Equal(0, process.ExitCode);
            Assert.DoesNotContain("Exception", output);
            return output;
        }
    }

    public static string Run(params string[] p_commands)
    {
        return RunIn(NewPrefsFolder(), p_commands);
    }

    /// <summary>What each show command printed, in order.</summary>
    public static string[] Shows(string p_output)
    {
        string[] parts = p_output.Split("> show\n");
        string[] shows = new string[parts.Length - 1];
        for (int i = 1; i < parts.Length; i++)
            shows[i - 1] = parts[i].Split("\n> ")[0];
        return shows;
    }

    /// <summary>The part of the output after the echo of the given command.</summary>
    public static string After(string p_output, string p_command)
    {
        int at = p_output.IndexOf("> " + p_command + "\n");
        Assert.True(at >= 0, "no command " + p_command);
        return p_output.Substring(at);
    }
}
