using System;
using UnityEngine;

/// <summary>The program's start: registers the scenes, loads logIn and reads the player's commands.</summary>
public static class Program
{
	public static void Main(string[] args)
	{
		Scenes.Register();
		PlayerLoop.LoadScene("logIn");
		string line;
		while ((line = Console.ReadLine()) != null && Host.Execute(line))
		{
		}
		StoryServer.Stop();
	}
}
