// Starts the game: builds the scenes, loads init, then runs a user's commands, one a line, from
// standard input until the input ends or the game quits.
using System;
using UnityEngine;

Scenes.Start();
string line;
while (!Engine.quit && (line = Console.ReadLine()) != null)
{
	Scenes.Run(line);
}
