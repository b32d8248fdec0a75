// Starts the level-selection screen: dotnet run --project example [-- android], then one command a line.
using System;
using System.Linq;
using UnityEngine;

// Any argument equal to android makes taps arrive as touches instead of mouse presses.
var scene = new Scene(args.Contains("android"));
// One frame first, so the scripts' Start methods have run before anything is printed.
scene.Frame();
var sprite = scene.multires.transform;
Console.WriteLine($"Multires: orientation {Screen.orientation}, scale x {sprite.localScale.x:0.###}, position x {sprite.localPosition.x:0.###}");
Console.WriteLine("Origin: " + string.Join(" ", scene.origin.obj.Select(o => o.transform.position)));
Console.WriteLine(scene.Status());
string line;
// Stops at the end of input, or once a command has loaded another level.
while (Application.loadedLevelName == "LevelSelection" && (line = Console.ReadLine()) != null)
	if (line.Trim() != "") Console.WriteLine(scene.Run(line));
if (Application.loadedLevelName != "LevelSelection") Console.WriteLine("loaded " + Application.loadedLevelName);
