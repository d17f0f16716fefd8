using System;
using UnityEngine;

/// The start: builds the scene and runs the commands read from standard input, one a line.
/// `--platform Android` makes it a phone: touches, gyro, landscape.
public static class Program
{
	public static void Main(string[] args)
	{
		RuntimePlatform platform = RuntimePlatform.WindowsEditor;
		if (args.Length == 2 && args[0] == "--platform")
			platform = Enum.Parse<RuntimePlatform>(args[1]);
		Commands commands = new Commands(new Scene(platform));
		string line;
		while ((line = Console.ReadLine()) != null)
			commands.Run(line);
	}
}
