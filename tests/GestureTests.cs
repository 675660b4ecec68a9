using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class GestureTests {
	/// <summary>
	/// A finger at each place along the axis in turn, one frame each, held still for holdFrames,
	/// then lifted; what the gesture manager reported along that axis.
	/// </summary>
	private static string Drive(int holdFrames, float[] xs, bool vertical = false) {
		Engine.Reset(typeof(Vallarix).Assembly, typeof(Engine).Assembly);
		var events = new List<string>();
		System.Func<Vector2, float> along = v => vertical ? v.y : v.x;
		VallarixGestureManager.OnFingerDown += (id, pos) => events.Add("Down " + along(pos));
		VallarixGestureManager.OnTap += (id, pos) => events.Add("Tap " + along(pos));
		VallarixGestureManager.OnFingerUp += (id, pos) => events.Add("Up " + along(pos));
		VallarixGestureManager.OnDragBegin += (id, pos, start) => events.Add(string.Format("Begin {0} {1}", along(pos), along(start)));
		VallarixGestureManager.OnDragMove += (id, pos, delta) => events.Add(string.Format("Move {0} {1}", along(pos), along(delta)));
		VallarixGestureManager.OnDragEnd += (id, pos) => events.Add("End " + along(pos));
		VallarixGestureManager.OnSwipe += (id, start, direction, velocity) => events.Add(string.Format("Swipe {0} {1} {2:0}", along(start), direction, velocity));
		if (vertical) GameObject.Find("_VallarixGestureManager").GetComponent<VallarixGestureManager>().Direction = Directions.Vertical;
		foreach (var x in xs) {
			Input.SetTouch(0, vertical ? new Vector2(300, x) : new Vector2(x, 300));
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
	// Turning back breaks the swipe, either way and by even 1 px; so does a last move more than
	// 1.5 s before the release.
	[InlineData(0, new float[] {100, 160, 150}, "Down 100, Begin 160 100, Move 150 -10, End 150, Up 150")]
	[InlineData(0, new float[] {640, 580, 581, 520}, "Down 640, Begin 580 640, Move 581 1, Move 520 -61, End 520, Up 520")]
	[InlineData(100, new float[] {100, 160}, "Down 100, Begin 160 100, End 160, Up 160")]
	public void TouchesGiveTapsDragsAndSwipesOnlyForQuickStraightDrags(int holdFrames, float[] xs, string expected) {
		Assert.Equal(expected, Drive(holdFrames, xs));
	}

	[Fact]
	public void AVerticalSwipeTakesItsVelocityAlongY() {
		Assert.Equal("Down 100, Begin 160 100, Move 220 60, Move 280 60, End 280, Swipe 100 Up 2700, Up 280",
			Drive(0, new float[] {100, 160, 220, 280}, true));
	}
}
