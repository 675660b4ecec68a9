using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class GestureTests {
	/// <summary>
	/// A finger at each x in turn, one frame each, held still for holdFrames, then lifted; what
	/// the gesture manager reported.
	/// </summary>
	private static string Drive(int holdFrames, float[] xs) {
		Engine.Reset(typeof(Vallarix).Assembly, typeof(Engine).Assembly);
		var events = new List<string>();
		VallarixGestureManager.OnFingerDown += (id, pos) => events.Add("Down " + pos.x);
		VallarixGestureManager.OnTap += (id, pos) => events.Add("Tap " + pos.x);
		VallarixGestureManager.OnFingerUp += (id, pos) => events.Add("Up " + pos.x);
		VallarixGestureManager.OnDragBegin += (id, pos, start) => events.Add(string.Format("Begin {0} {1}", pos.x, start.x));
		VallarixGestureManager.OnDragMove += (id, pos, delta) => events.Add(string.Format("Move {0} {1}", pos.x, delta.x));
		VallarixGestureManager.OnDragEnd += (id, pos) => events.Add("End " + pos.x);
		VallarixGestureManager.OnSwipe += (id, start, direction, velocity) => events.Add(string.Format("Swipe {0} {1} {2:0}", start.x, direction, velocity));
		foreach (var x in xs) {
			Input.SetTouch(0, new Vector2(x, 300));
			Engine.RunFrame(Scene.FrameLength);
		}
		for (var i = 0; i < holdFrames; i++) Engine.RunFrame(Scene.FrameLength);
		Input.ReleaseTouch(0);
		Engine.RunFrame(Scene.FrameLength);
		return string.Join(", ", events);
	}

	[Theory]
	[InlineData(0, new float[] {100, 120}, "Down 100, Tap 100, Up 120")]
	// 180 px in 4 frames of 1/60 s: 2700 px/s.
	[InlineData(0, new float[] {100, 160, 220, 280}, "Down 100, Begin 160 100, Move 220 60, Move 280 60, End 280, Swipe 100 Right 2700, Up 280")]
	[InlineData(0, new float[] {500, 440, 380}, "Down 500, Begin 440 500, Move 380 -60, End 380, Swipe 500 Left -2400, Up 380")]
	// Turning back breaks the swipe; so does a last move more than 1.5 s before the release.
	[InlineData(0, new float[] {100, 160, 150}, "Down 100, Begin 160 100, Move 150 -10, End 150, Up 150")]
	[InlineData(100, new float[] {100, 160}, "Down 100, Begin 160 100, End 160, Up 160")]
	public void TouchesGiveTapsDragsAndSwipesOnlyForQuickStraightDrags(int holdFrames, float[] xs, string expected) {
		Assert.Equal(expected, Drive(holdFrames, xs));
	}
}
