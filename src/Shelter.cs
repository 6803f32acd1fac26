/// <summary>
/// ItemStats with no members of its own; PlayerState keeps its shelters as this type.
/// </summary>
public class Shelter : ItemStats
{
    public Shelter()
    {
    }
}
