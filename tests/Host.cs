using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

/// <summary>Runs the console host as a player would: commands on standard input, its output back.</summary>
static class Host
{
	/// <summary>Runs the built host; with dotnetRun, through the README's command instead.</summary>
	public static string Run(string commands, bool dotnetRun = false)
	{
		var start = new ProcessStartInfo("dotnet") { RedirectStandardInput = true, RedirectStandardOutput = true };
		if (dotnetRun)
		{
			var root = new DirectoryInfo(AppContext.BaseDirectory);
			while (!File.Exists(Path.Combine(root.FullName, "example", "Example.csproj"))) root = root.Parent;
			start.WorkingDirectory = root.FullName;
			foreach (var arg in new[] { "run", "--project", "example" }) start.ArgumentList.Add(arg);
		}
		else start.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "Example.dll"));
		using var host = Process.Start(start);
		host.StandardInput.Write(commands);
		host.StandardInput.Close();
		string output = host.StandardOutput.ReadToEnd();
		host.WaitForExit();
		return output;
	}

	/// <summary>On each line `show` printed for the object, in order: the number at axis of field=.</summary>
	public static float[] Track(string output, string name, string field, int axis = 0) =>
		Regex.Matches(output, $"^{name} .*?{field}=\\(?([-\\d., ]+)", RegexOptions.Multiline)
			.Select(m => float.Parse(m.Groups[1].Value.Split(", ")[axis], CultureInfo.InvariantCulture))
			.ToArray();
}
