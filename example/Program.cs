using System;
using UnityEngine;

// Starts the game on the menu and runs one frame a line of standard input (README: the input lines),
// printing the screen as text after each line. Application.Quit or the end of input ends it.
Engine.scenes[0] = Scenes.Menu;
Engine.scenes[1] = Scenes.Level;
Engine.LoadScene(0);
for (string line = ""; !Engine.quit && line != null; line = Console.ReadLine())
{
    Scenes.Play(line);
    Console.WriteLine($"--- {Time.time:0.00} s");
    foreach (var (name, rect) in GUI.drawn)
        Console.WriteLine($"{name} at {rect.x + rect.width / 2:0} {Screen.height - rect.y - rect.height / 2:0}");
    foreach (var o in Engine.Scene())
        Console.WriteLine($"{o.name} at {o.transform.position} turned {o.transform.eulerAngles}");
}
