/*
 * Base class for game modes. Subclasses supply setup, road and car placement and difficulty
 * growth. The shared helpers take a car from GameController's pool and test candidate spawn spots
 * against the active cars.
 */
using UnityEngine;

public abstract class GameMode 
{
    public int MaxCarsInScene { get; protected set; }
    public float Aggresiveness { get; protected set; }
    public abstract void Initialize();
    public abstract void PlaceRoad();
    public abstract void PlaceCars(int amount);
    public abstract void IncreaseAggresiveness(float distance);

    public void PlaceCar(Vector2 position)
    {
        var aiCar = Vallarix.Instance.GameController.GetCarItem();
        aiCar.transform.localPosition = position;
        aiCar.gameObject.SetActive(true);
    }

    /// <summary>
    /// Returns false when any active car lies within 100 units horizontally and 150 vertically. For
    /// example, a car at (0,0) blocks (90,140) but not (90,160).
    /// </summary>
    protected bool PositionCheck(Vector3 position)
    {
        foreach (var aiCarItem in Vallarix.Instance.GameController.ActiveAiCarItems)
        {
            if (Mathf.Abs(aiCarItem.transform.localPosition.x - position.x) <= 100)
            {
                if (Mathf.Abs(aiCarItem.transform.localPosition.y - position.y) <= 150)
                {
                    return false;
                }
            }
        }
        return true;
    }
}
