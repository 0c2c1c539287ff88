// The Player's start: boots the game, then runs the commands read from standard input, one a
// line, until the input ends, a quit, or the game quits.
using System;
using UnityEngine;

static class Program
{
	static void Main()
	{
		Commands.Boot();
		Commands commands = new Commands(Console.Out);
		string line;
		while (!Engine.QuitRequested && (line = Console.ReadLine()) != null && commands.Execute(line))
		{
		}
	}
}
