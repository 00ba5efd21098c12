// Stand-in for the level-manager plug-in: its level configuration, the level being played, moving
// on to the next level, and the profile's completed marks (printed).
using System;
using System.Collections.Generic;
using UnityEngine;

namespace MadLevelManager
{
	public static class MadLevel
	{
		/// <summary>The levels in order with the scene each is played in, as the plug-in's asset sets them.</summary>
		public static readonly List<(string name, string scene)> configuration = new List<(string, string)>();
		public static string currentLevelName;

		public static void LoadNext()
		{
			int next = configuration.FindIndex(l => l.name == currentLevelName) + 1;
			if (next >= configuration.Count)
			{
				Console.WriteLine($"[level] no level after {currentLevelName}");
				return;
			}
			currentLevelName = configuration[next].name;
			Application.LoadLevel(configuration[next].scene);
		}
	}

	public static class MadLevelProfile
	{
		public static void SetCompleted(string levelName, bool completed)
		{
			if (completed) Console.WriteLine($"[level] {levelName} completed");
		}
	}
}
