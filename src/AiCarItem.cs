/*
 * Runs one pooled traffic car. When enabled it picks a random sprite with a matching collider and
 * a speed. Each frame it moves the car down the screen at the road scroll rate minus its own
 * speed. Once the car is fully below the view, it hands the car back to GameController for
 * recycling. SpeedCheck rewrites Speed every frame, so a car blocked by another one ahead slows
 * down step by step.
 */
using UnityEngine;

public class AiCarItem : MonoBehaviour 
{
    public int Size { get; private set; }
    public bool IsSlowed { get; set; }
    public int Speed;
    public bool IsNearMissed { get; set; }

    /// <summary>
    /// Collider sizes in sprite order: entry i belongs to sprite ai_car_{i+1}.
    /// </summary>
    private readonly Vector3[] _colliderSizes = 
    { new Vector3(54, 106, 1), 
      new Vector3(47, 91, 1), 
      new Vector3(45, 100, 1), 
      new Vector3(50, 108, 1),
      new Vector3(52, 108, 1), 
      new Vector3(48, 100, 1) };

    private UISprite _sprite;
    private float _disappearY;

    void Awake()
    {
        _sprite = GetComponent<UISprite>();
        // The car starts inactive; GameMode.PlaceCar positions it and then activates it, which
        // runs OnEnable.
        gameObject.SetActive(false);
    }

    void OnEnable()
    {
        // Integer Random.Range excludes its upper bound, so the index is 1 to 6, matching the six
        // collider entries.
        var randomIndex = Random.Range(1, 7);
        _sprite.spriteName = string.Format("ai_car_{0}", randomIndex);
        _sprite.MakePixelPerfect();
        // Size is read after halving, so a sprite 200 pixels high at pixel-perfect size gives Size
        // 100 and a disappear line of -460.
        _sprite.height /= 2;
        _sprite.width /= 2;
        (collider as BoxCollider).size = _colliderSizes[randomIndex - 1];
        Size = _sprite.height;
        _disappearY = -360 - Size;
        IsSlowed = false;
        IsNearMissed = false;
        Speed = Random.Range(80, 120);
    }

    void Update()
    {
        if (GameController.IsPaused)
            return;

        var position = (Vector2)transform.localPosition;
        Speed = SpeedCheck();
        var totalSpeed = (float)Speed;
        if (GameController.IsGameOver)
            totalSpeed = 0;
        // The car falls relative to the road: with PixelsPerSecond at 300 and Speed at 100 it
        // drops 200 units per second. After game over totalSpeed is 0, so cars scroll with the
        // road.
        position.y -= (GameController.PixelsPerSecond - totalSpeed) * Time.deltaTime;
        transform.localPosition = position;

        if (position.y < _disappearY)
            Vallarix.Instance.GameController.RecycleCar(this);
    }

    int SpeedCheck()
    {
        // Casts 0.2 units upward from a point 0.2 units above the car, to detect a collider
        // directly ahead.
        Vector3 ahead = Vector2.up * 0.2f;
        if (Physics.Raycast(transform.position + ahead, ahead, 0.2f))
        {
            if (Vallarix.Instance.GameController.Mode == GameMode_Straight.Instance)
                return (int)Mathf.Max(Speed * 0.95f, 50f);
            if (Vallarix.Instance.GameController.Mode == GameMode_Challenging.Instance)
                return (int)Mathf.Max(Speed * 0.95f, 0f);
        }
        // Otherwise a slowed car gains 1 each frame; nothing here clears IsSlowed.
        if (IsSlowed)
            Speed++;
        return Speed;
    }
}
