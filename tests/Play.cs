// Drives the game as a player does: starts the host with a prefs file, types the commands, and returns
// what it printed (the screen), its log and the prefs file.
using System;
using System.Diagnostics;
using System.IO;

public class Play {
	public string Screen, Log, Prefs;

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
