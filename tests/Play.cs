// Drives the game as a player does: starts the host with a prefs file, types the commands, and returns
// what it printed (the screen), its log and the prefs file.
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;

public class Play {
	public string Screen, Log, Prefs;

	// From the start to Profile 1's map; the run's first map entry plays the intro, which a click skips.
	public const string ToMap = "wait 10;tap click;wait 2;tap Profile1;wait 1;click 600 400;wait 2;";

	// A prefs file with a started profile that has seen the intro, its first levels finished at these stars.
	public static string Profile(string extra, params int[] stars) {
		StringBuilder s = new StringBuilder("Profile1Start=1\nIntroFirstTimeProfile1=2\nisFirstRunProfile1=1\nbTutorialCompleteProfile1=1\n" + extra);
		for(int i = 0; i < 14; i++) {
			int st = i < stars.Length ? stars[i] : 0;
			s.Append("id_" + i + "Profile1=" + (i + 3) + "\nbFinished_" + i + "Profile1=" + (i < stars.Length ? 1 : 0) + "\nstars_" + i + "Profile1=" + st + "\n");
		}
		return NewPrefs(s.ToString());
	}

	// The screens printed by look, in order, each from its scene name on.
	public static string[] Screens(Play p) {
		return p.Screen.Split("scene ").Skip(1).ToArray();
	}

	// The line of the object NAME on a screen, or null.
	public static string Line(string screen, string name) {
		return screen.Split('\n').FirstOrDefault(l => l.StartsWith(name + " "));
	}

	public static string NewPrefs(string content = "") {
		string path = Path.Combine(Path.GetTempPath(), "td-" + Guid.NewGuid().ToString("N") + ".prefs");
		File.WriteAllText(path, content);
		return path;
	}

	public static Play Run(string commands, string prefs = null) {
		prefs = prefs ?? NewPrefs();
		ProcessStartInfo info = new ProcessStartInfo("dotnet") {
			RedirectStandardInput = true,
			RedirectStandardOutput = true,
			RedirectStandardError = true,
			WorkingDirectory = Path.GetDirectoryName(prefs),
		};
		info.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "Host.dll"));
		info.ArgumentList.Add(prefs);
		using(Process p = Process.Start(info)) {
			var err = p.StandardError.ReadToEndAsync();
			var output = p.StandardOutput.ReadToEndAsync();
			p.StandardInput.Write(commands.Replace(";", "\n") + "\n");
			p.StandardInput.Close();
			if(!p.WaitForExit(300000)) {
				p.Kill(true);
				throw new TimeoutException("the game did not end: " + commands);
			}
			return new Play { Screen = output.Result, Log = err.Result, Prefs = File.ReadAllText(prefs) };
		}
	}
}
