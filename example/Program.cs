using System;

// The start: loads the scene, then runs one command a line from standard input and prints the screen.
Scene scene = Scene.Load();
string line;
while ((line = Console.ReadLine()) != null)
{
    Console.WriteLine("> " + line);
    Console.Write(scene.Run(line));
}
