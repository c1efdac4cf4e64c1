// The start: plays the engine's part. It builds the named scene (LoadScene by default), then reads
// one command a line from standard input (see Host.Command).
using System;

public static class Program
{
	public static void Main (string[] args)
	{
		Host.Start (args.Length > 0 ? args [0] : "LoadScene");
		string line;
		while ((line = Console.ReadLine ()) != null) {
			Host.Command (line);
		}
	}
}
