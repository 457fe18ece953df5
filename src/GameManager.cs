/// <summary>
/// The menus' choices for gameplay, both 1-based; a plain object, so it is kept across scene loads.
/// </summary>
public class GameManager
{
    public static readonly GameManager Instance = new GameManager();
    public int selected_Level;
    public int selected_Player;
}
