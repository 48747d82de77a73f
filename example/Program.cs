// The start: does what the engine does for the game. It builds the scenes, starts in the title scene
// "Start" as the built game does, and hands typed commands to the scripts until the input ends or the
// game quits.
using System;
using UnityEngine;

Scenes.Open();

string line;
while (!Application.quitCalled && (line = Console.ReadLine()) != null)
{
    Commands.Run(line);
}
