// Runs the game from standard input, one command a line, until the input ends.
using System;
using UnityEngine;

GameHost host = new GameHost();
host.PrintScreen();
string line;
while ((line = Console.ReadLine()) != null)
    host.Command(line);
// Unity writes PlayerPrefs when the player quits.
PlayerPrefs.Save();
