using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test is a new run of the program on the example's scenes: the statics as the program
/// starts, no saved values unless kept, no paid item.
/// </summary>
static class Game
{
	static readonly List<Tuple<FieldInfo, object>> atStart = typeof(gameConfigs).Assembly.GetTypes()
		.Where(t => !t.ContainsGenericParameters)
		.SelectMany(t =>
		{
			RuntimeHelpers.RunClassConstructor(t.TypeHandle);
			return t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
		})
		.Where(f => !f.IsLiteral && !f.IsInitOnly)
		.Select(f => Tuple.Create(f, f.GetValue(null))).ToList();

	public static void Launch(bool keepSaved = false)
	{
		foreach (var field in atStart) field.Item1.SetValue(null, field.Item2);
		Engine.Reset();
		GoogleIAB.paid.Clear();
		if (!keepSaved) PlayerPrefs.DeleteAll();
		Scenes.Launch();
	}

	// What a menu button of the game does: load the scene, then run until its scripts have started.
	public static void Open(string scene)
	{
		Application.LoadLevel(scene);
		Engine.Frame();
		Engine.Frame();
	}

	public static int Said(string start) { return Engine.output.Count(line => line.StartsWith(start)); }

	public static bool Shown(string name) { return GameObject.Find(name); }

	public static void Tap(string name)
	{
		Rect r = GameObject.Find(name).guiTexture.GetScreenRect();
		Engine.Click(r.x + r.width / 2, r.y + r.height / 2);
	}
}
