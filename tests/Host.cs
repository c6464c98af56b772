using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;

// Runs a scene file in the host, as a player would start it, and gives back its trace.
static class Host
{
	/// <summary>
	/// CallerFilePath fills in this source file's path at compile time, so scenes are read from
	/// beside the source, not from the build output.
	/// </summary>
	static string Here([CallerFilePath] string path = "") { return Path.GetDirectoryName(path); }

	public static string Scene(string name) { return Path.Combine(Here(), "scenes", name); }

	// The trace of the scene; the PlayerPrefs file is the one given, else a new empty one.
	public static Trace Run(string scene, string prefs = null)
	{
		// GetTempFileName creates a new empty file, so runs without prefs share no saved state.
		prefs = prefs ?? Path.GetTempFileName();
		// Both paths are quoted so that spaces in them survive. Host.dll is looked for in the test
		// output folder.
		var start = new ProcessStartInfo("dotnet", "\"" + Path.Combine(AppContext.BaseDirectory, "Host.dll") + "\" \"" + Scene(scene) + "\"")
		{
			RedirectStandardOutput = true,
			RedirectStandardError = true,
			WorkingDirectory = Path.GetTempPath(),
		};
		// The host takes its PlayerPrefs file from this variable, and tests read the file back
		// after the run.
		start.Environment["PLAYERPREFS"] = prefs;
		using (Process p = Process.Start(start))
		{
			string output = p.StandardOutput.ReadToEnd();
			string errors = p.StandardError.ReadToEnd();
			// Both streams are read to the end before waiting, so the output is complete when the
			// exit code is checked.
			p.WaitForExit();
			if (p.ExitCode != 0) throw new Exception("host failed: " + errors + output);
			return new Trace(output);
		}
	}
}

class Trace
{
	public readonly string[] Lines;
	/// <summary>
	/// Splitting on '\n' with RemoveEmptyEntries drops the trailing empty line and any blank ones.
	/// </summary>
	public Trace(string output) { Lines = output.Split('\n', StringSplitOptions.RemoveEmptyEntries); }

	// The frame of the first line, at or after frame 'from', that holds the text; -1 where none does.
	public int Frame(string text, int from = 0)
	{
		foreach (string line in Lines)
		{
			int frame = int.Parse(line.Substring(0, line.IndexOf(' ')));
			// The from frame is inclusive. The first match in line order wins.
			if (frame >= from && line.Contains(text)) return frame;
		}
		return -1;
	}
	/// <summary>
	/// Frame 0 counts as found; only -1 means absent.
	/// </summary>
	public bool Has(string text) { return Frame(text) >= 0; }
	/// <summary>
	/// Counts matching lines, not occurrences within a line.
	/// </summary>
	public int Count(string text) { return Lines.Count(l => l.Contains(text)); }
	public override string ToString() { return string.Join("\n", Lines); }
}
