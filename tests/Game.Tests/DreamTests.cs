using System;
using System.Linq;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

namespace Game.Tests
{
	public class DreamTests
	{
		readonly ITestOutputHelper o;
		public DreamTests(ITestOutputHelper o) { this.o = o; }

		[Fact]
		public void Scratch_bell()
		{
			Play p = new Play("jump_snow");
			Transform k = GameObject.Find("kitten").transform;
			string[] cmds = { "tap kitten", "tilt 0.7", "wait 0.5", "wait 0.5", "wait 0.5", "wait 0.5", "tilt 0", "wait 0.5", "wait 0.5", "wait 0.5", "wait 0.5", "wait 0.5", "wait 0.5", "tap kitten", "tilt 0.7", "wait 2", "wait 2", "wait 2", "tilt 0", "wait 1", "wait 1", "wait 1", "wait 1" };
			foreach (string c in cmds) { p.Do(c); o.WriteLine($"{c}: {k.position} {p.Label("bell_score")} {k.GetComponent<Animator>().State} {GameObject.Find("Main Camera").transform.position.y}"); }
			o.WriteLine(p.Label("label_score_end") + " " + p.Label("label_gold_end") + " " + PlayerPrefs.GetInt("gold"));
		}
	}
}
