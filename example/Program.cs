// Starts the game: builds the scenes, loads init, then runs a user's commands, one a line, from
// standard input until the game quits, or the input ends and closes it.
using System;
using UnityEngine;

Scenes.Start();
string line;
while (!Engine.quit && (line = Console.ReadLine()) != null)
{
	Scenes.Run(line);
}
Scenes.End();
