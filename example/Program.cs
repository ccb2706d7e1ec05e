using System;
using UnityEngine;

Host.Start();
string line;
while ((line = Console.ReadLine()) != null)
{
	string output = Host.Run(line);
	if (output != "") Console.WriteLine(output);
}
Engine.Quit();
