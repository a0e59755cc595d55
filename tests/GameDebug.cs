using System;
using System.Linq;
using UnityEngine;
using Xunit;
public class GameDebug
{
	[Fact]
	public void Dbg()
	{
		Play.Start("game");
		PlayerPrefs.SetString("LevelName", "mission 2");
		Play.Run("wait 0.5", "key D 0.45", "wait 1", "key W 1", "wait 3");
		Rigidbody2D rb = Play.Get<Rigidbody2D>("Player");
		Console.WriteLine("v " + rb.velocity + " " + Play.Get<PlayerBlueprint>("Player").playerFuel.Value);
		Play.Run("hold Boost 1");
		Console.WriteLine("v " + rb.velocity + " " + Play.Get<PlayerBlueprint>("Player").playerFuel.Value + " " + Play.Get<PlayerBlueprint>("Player").PlayerControl);
	}
}
