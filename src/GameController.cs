using UnityEngine;

/// <summary>
/// One level's objectives, which PickPassenger shows one by one.
/// </summary>
[System.Serializable]
public class Level
{
    public GameObject[] objectives;
}

/// <summary>
/// Gameplay scene: the levels, the level-complete panel, and the cars in the order of
/// PlayerSelection's Players, of which only the chosen one is shown.
/// </summary>
public class GameController : MonoBehaviour
{
    public Level[] levels;
    public GameObject levelComplete;
    public GameObject[] cars;

    private void Start()
    {
        // selected_Player is 1-based, so the first car is 1.
        for (int i = 0; i < cars.Length; i++)
        {
            cars[i].SetActive(i == GameManager.Instance.selected_Player - 1);
        }
    }
}
