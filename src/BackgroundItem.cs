/*
 * Scrolls a road background tile down at the game's scroll rate. Once the tile's midpoint passes
 * half a tile below the bottom edge, it moves the tile 1440 units up so the tiles loop.
 */
using UnityEngine;

public class BackgroundItem : MonoBehaviour 
{
    public int Size { get; private set; }

    private UISprite _sprite;
    private float _disappearY;

    void OnEnable()
    {
        _sprite = GetComponent<UISprite>();
        Size = _sprite.height;
        _disappearY = -360 - Size/2;
    }

    void LateUpdate()
    {
        if (GameController.IsPaused)
            return;

        var position = (Vector2)transform.localPosition;
        position.y -= GameController.PixelsPerSecond*Time.deltaTime;
        transform.localPosition = position;

        // Adding 1440 to the current y keeps how far the tile overshot, so frames of different
        // length don't open gaps between tiles.
        if (position.y < _disappearY)
            transform.localPosition = new Vector2(0, transform.localPosition.y + 1440);
    }
}
