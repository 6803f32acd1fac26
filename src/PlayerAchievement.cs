/// <summary>
/// Plain record of an achievement: its name, whether it is collected, and gainedLevel.
/// </summary>
public class PlayerAchievement
{
    public string name;
    public bool collected;
    public int gainedLevel;
}
