/*
 * Turns raw Unity touches into finger down and up, tap, drag and swipe events for static
 * subscribers. Subscribing to any public event creates or reactivates one hidden manager object.
 * Its Update follows each finger by id from the Began phase to Ended or Canceled. A finger that
 * never gets 40 pixels from its start counts as a tap on release; otherwise it is a drag, which
 * also counts as a swipe if it kept moving steadily along the chosen axis.
 */
using System.Collections.Generic;
using UnityEngine;

public class VallarixGestureManager : MonoBehaviour {
	#region Delegates

	public delegate void DragBeginEventHandler(int fingerId, Vector2 fingerPos, Vector2 startPos);

	public delegate void DragEndEventHandler(int fingerId, Vector2 fingerPos);

	public delegate void DragMoveEventHandler(int fingerId, Vector2 fingerPos, Vector2 delta);

	public delegate void SwipeEventHandler(int fingerId, Vector2 startPos, SwipeDirection direction, float velocity);

	public delegate void TapEventHandler(int fingerId, Vector2 fingerPos);

	#endregion

	/// <summary>
	/// Unity's overloaded null check treats a destroyed object as null, so the next subscription
	/// makes a fresh one.
	/// </summary>
	private static GameObject _instance;

	public Directions Direction;
	private Touch _selectedTouch;

	/// <summary>
	/// Per-finger state keyed by Touch.fingerId; an entry exists only between a Began phase and the
	/// matching Ended or Canceled.
	/// </summary>
	private readonly Dictionary<int, VallarixGestureManagerTouch> _touchDatum =
		new Dictionary<int, VallarixGestureManagerTouch>();

	#region Event Registrations

	/// <summary>
	/// Adding a handler also makes sure the manager exists; removing one leaves the manager
	/// running.
	/// </summary>
	public static event TapEventHandler OnTap {
		add
		{
			OnTapEvent += value;
			AdditionControl();
		}
		remove
		{
			OnTapEvent -= value;
		}
	}

	private static event TapEventHandler OnTapEvent;

	public static event TapEventHandler OnFingerDown {
		add
		{
			OnFingerDownEvent += value;
			AdditionControl();
		}
		remove
		{
			OnFingerDownEvent -= value;
		}
	}

	private static event TapEventHandler OnFingerDownEvent;

	public static event TapEventHandler OnFingerUp {
		add
		{
			OnFingerUpEvent += value;
			AdditionControl();
		}
		remove
		{
			OnFingerUpEvent -= value;
		}
	}

	private static event TapEventHandler OnFingerUpEvent;

	public static event DragBeginEventHandler OnDragBegin {
		add
		{
			OnDragBeginEvent += value;
			AdditionControl();
		}
		remove
		{
			OnDragBeginEvent -= value;
		}
	}

	private static event DragBeginEventHandler OnDragBeginEvent;

	public static event DragMoveEventHandler OnDragMove {
		add
		{
			OnDragMoveEvent += value;
			AdditionControl();
		}
		remove
		{
			OnDragMoveEvent -= value;
		}
	}

	private static event DragMoveEventHandler OnDragMoveEvent;

	public static event DragEndEventHandler OnDragEnd {
		add
		{
			OnDragEndEvent += value;
			AdditionControl();
		}
		remove
		{
			OnDragEndEvent -= value;
		}
	}

	private static event DragEndEventHandler OnDragEndEvent;

	public static event SwipeEventHandler OnSwipe {
		add
		{
			OnSwipeEvent += value;
			AdditionControl();
		}
		remove
		{
			OnSwipeEvent -= value;
		}
	}

	private static event SwipeEventHandler OnSwipeEvent;

	#endregion

	#region Event Fire Functions

	/// <summary>
	/// Each Fire method null-checks its event, so frames with no subscribers do nothing.
	/// </summary>
	private void FireOnTapEvent(int fingerId, Vector2 fingerPos) {
		if (OnTapEvent != null) {
			OnTapEvent(fingerId, fingerPos);
		}
	}

	private void FireOnFingerDownEvent(int fingerId, Vector2 fingerPos) {
		if (OnFingerDownEvent != null) {
			OnFingerDownEvent(fingerId, fingerPos);
		}
	}

	private void FireOnFingerUpEvent(int fingerId, Vector2 fingerPos) {
		if (OnFingerUpEvent != null) {
			OnFingerUpEvent(fingerId, fingerPos);
		}
	}

	private void FireOnDragBeginEvent(int fingerId, Vector2 fingerPos, Vector2 startPos) {
		if (OnDragBeginEvent != null) {
			OnDragBeginEvent(fingerId, fingerPos, startPos);
		}
	}

	private void FireOnDragMoveEvent(int fingerId, Vector2 fingerPos, Vector2 delta) {
		if (OnDragMoveEvent != null) {
			OnDragMoveEvent(fingerId, fingerPos, delta);
		}
	}

	private void FireOnDragEndEvent(int fingerId, Vector2 fingerPos) {
		if (OnDragEndEvent != null) {
			OnDragEndEvent(fingerId, fingerPos);
		}
	}

	private void FireOnSwipeEvent(int fingerId, Vector2 startPos, SwipeDirection direction, float velocity) {
		if (OnSwipeEvent != null) {
			OnSwipeEvent(fingerId, startPos, direction, velocity);
		}
	}

	#endregion

	#region Initialization

	/// <summary>
	/// AddComponent runs Awake at once, which sets _instance, so the second check activates the new
	/// or deactivated object.
	/// </summary>
	private static void AdditionControl() {
		if (_instance == null) {
			var gameObject = new GameObject("_VallarixGestureManager");
			gameObject.AddComponent<VallarixGestureManager>();
		}
		if (_instance != null) _instance.SetActive(true);
	}

	#endregion

	#region Execution

	private void Awake() {
		// Any later manager, including one placed in a scene, destroys itself so that only the
		// first stays registered.
		if (_instance != null) {
			DestroyImmediate(gameObject);
			return;
		}
		_instance = gameObject;
	}

	private void Update() {
		for (var i = 0; i < Input.touchCount; i++) {
			_selectedTouch = Input.GetTouch(i);
			var selectedFingerId = _selectedTouch.fingerId;
			if (_touchDatum.ContainsKey(selectedFingerId)) {
				var currentTouchData = _touchDatum[selectedFingerId];
				currentTouchData._touchPoint = _selectedTouch.position;
				// _prevPoint advances only when a move is accepted, so before the drag begins this
				// is the total offset from the start point.
				currentTouchData._deltaMove = currentTouchData._touchPoint - currentTouchData._prevPoint;
				// On release a finger fires drag end and maybe a swipe, or else a tap. It then
				// always fires finger up, after which its entry is removed.
				if (_selectedTouch.phase == TouchPhase.Ended || _selectedTouch.phase == TouchPhase.Canceled) {
					currentTouchData._isTouchDown = false;
					if (currentTouchData._isMoved) {
						FireOnDragEndEvent(selectedFingerId, currentTouchData._touchPoint);
						// The swipe also needs the last accepted move to be under 1.5 s old.
						// Velocity is the signed offset along the axis over the whole touch time:
						// x from 100 to 700 in 0.3 s gives 2000 per second, and leftward or
						// downward swipes are negative.
						if (!currentTouchData._isSwipeFailed && Time.time - currentTouchData._lastMoveTime < 1.5f) {
							FireOnSwipeEvent(selectedFingerId, currentTouchData._startPoint, currentTouchData._swipeDirection,
								(Direction == Directions.Vertical ? currentTouchData._touchPoint.y - currentTouchData._startPoint.y : currentTouchData._touchPoint.x - currentTouchData._startPoint.x) / (Time.time - currentTouchData._startTime));
						}
					}
					else {
						FireOnTapEvent(selectedFingerId, currentTouchData._startPoint);
					}
					FireOnFingerUpEvent(selectedFingerId, currentTouchData._touchPoint);
					_touchDatum.Remove(selectedFingerId);
					continue;
				}
				if (!currentTouchData._isMoved) {
					// 1600 is 40 squared, so a drag begins once the finger is 40 pixels from its
					// start, measured on both axes.
					if (currentTouchData._deltaMove.sqrMagnitude < 1600) continue;
					// Direction comes from the sign on the chosen axis only: in Horizontal mode a
					// delta of (0, 45) starts a drag and picks Left.
					if (Direction == Directions.Horizontal) {
						currentTouchData._swipeDirection = currentTouchData._deltaMove.x > 0 ? SwipeDirection.Right : SwipeDirection.Left;
					}
					else {
						currentTouchData._swipeDirection = currentTouchData._deltaMove.y > 0 ? SwipeDirection.Up : SwipeDirection.Down;
					}
					currentTouchData._lastMoveTime = Time.time;
					FireOnDragBeginEvent(selectedFingerId, currentTouchData._touchPoint, currentTouchData._startPoint);
					currentTouchData._prevPoint = currentTouchData._touchPoint;
					currentTouchData._isMoved = true;
					continue;
				}
				// A still finger fires nothing and does not refresh _lastMoveTime, so a pause over
				// 1.5 s fails the swipe on the next move or blocks it at release.
				if (currentTouchData._deltaMove.sqrMagnitude > 0) {
					if (!currentTouchData._isSwipeFailed) {
						if (Direction == Directions.Horizontal) {
							// Each frame must advance at least 2 pixels in the swipe direction.
							// Once set, _isSwipeFailed stays set and the drag continues only as
							// moves.
							if ((currentTouchData._swipeDirection == SwipeDirection.Right && currentTouchData._deltaMove.x < 2) ||
							    (currentTouchData._swipeDirection == SwipeDirection.Left && currentTouchData._deltaMove.x > -2) ||
							    ( Time.time - currentTouchData._lastMoveTime > 1.5f)) {
								currentTouchData._isSwipeFailed = true;
							}
						}
						else if (Direction == Directions.Vertical) {
							if ((currentTouchData._swipeDirection == SwipeDirection.Up && currentTouchData._deltaMove.y < 2) ||
							    (currentTouchData._swipeDirection == SwipeDirection.Down && currentTouchData._deltaMove.y > -2) ||
							    (Time.time - currentTouchData._lastMoveTime > 1.5f)) {
								currentTouchData._isSwipeFailed = true;
							}
						}
						currentTouchData._lastMoveTime = Time.time;
					}
					FireOnDragMoveEvent(selectedFingerId, currentTouchData._touchPoint, currentTouchData._deltaMove);
					currentTouchData._prevPoint = currentTouchData._touchPoint;
				}
			}
			else {
				// A touch first seen in any phase other than Began, such as a finger already down
				// when the manager appeared, is ignored until it lifts.
				if (_selectedTouch.phase != TouchPhase.Began) continue;
				var currentTouchData = new VallarixGestureManagerTouch();
				//for Swipe
				currentTouchData._startTime = Time.time;
				currentTouchData._startPoint = _selectedTouch.position;
				currentTouchData._prevPoint = _selectedTouch.position;
				currentTouchData._isSwipeFailed = false;
				currentTouchData._isTouchDown = true;
				currentTouchData._isMoved = false;
				_touchDatum.Add(selectedFingerId, currentTouchData);
				FireOnFingerDownEvent(selectedFingerId, currentTouchData._startPoint);
			}
		}
	}

	#endregion

	/// <summary>
	/// One finger's gesture state, changed in place each frame through the dictionary reference.
	/// </summary>
	private class VallarixGestureManagerTouch {
		public Vector2 _deltaMove;
		public bool _isMoved;
		public bool _isSwipeFailed;
		public bool _isTouchDown;
		public float _lastMoveTime;
		public Vector2 _prevPoint;
		public Vector2 _startPoint;
		public float _startTime;
		public SwipeDirection _swipeDirection;
		public Vector2 _touchPoint;
	}
}
