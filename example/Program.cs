// The start: plays a scene file and prints what happens, frame by frame.
using System;
using System.IO;

public static class Program
{
	public static int Main (string[] args)
	{
		if (args.Length != 1) {
			Console.Error.WriteLine ("usage: dotnet run --project example -- example/scenes/NAME.txt");
			return 2;
		}
		var scene = new Scene (Console.WriteLine);
		scene.Play (File.ReadAllText (args [0]));
		return 0;
	}
}
