// Plays Go Kitty through the example host, as a player does, and gives back what each step printed.
using System;
using System.Collections.Generic;
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Game
{
	// a PlayerPrefs file with these key=value lines
	public static string Prefs(params string[] _lines)
	{
		string _path = Path.GetTempFileName();
		File.WriteAllLines(_path, _lines);
		return _path;
	}

	// starts the game, takes each step (a typed command, or a call of the test's own) and quits;
	// [0] is what the start printed, [i] what step i printed
	public static string[] Play(string _prefsFile, params object[] _steps)
	{
		TextWriter _console = Console.Out;
		StringWriter _out = new StringWriter();
		List<string> _printed = new List<string>();
		Console.SetOut(_out);
		try
		{
			Host.Start(_prefsFile);
			foreach (object _step in _steps)
			{
				// What was printed so far belongs to the previous step or the start, so it is
				// taken and cleared first.
				_printed.Add(_out.ToString());
				_out.GetStringBuilder().Clear();
				if (_step is Action)
				{
					((Action)_step)();
				}
				else
				{
					Host.Command((string)_step);
				}
			}
		}
		finally
		{
			// Saves the prefs and restores the console even when a step throws.
			Host.Quit();
			Console.SetOut(_console);
		}
		// The last entry also holds what quitting printed.
		_printed.Add(_out.ToString());
		return _printed.ToArray();
	}
}
