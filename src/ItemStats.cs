/// <summary>
/// Shared state of one passive item: unlock requirements and acquisition flags.
/// </summary>
public class ItemStats
{
    /// <summary>
    /// Gets and sets name of the element
    /// </summary>
    public string Name { get; set; }

    /// <summary>
    /// Gets and sets required player level for getting or upgrading the element
    /// </summary>
    public int RequiredHoboLevel { get; set; }

    /// <summary>
    /// Gets and sets required passive level for for getting or upgrading the element
    /// </summary>
    public int RequiredPassiveLevel { get; set; }

    /// <summary>
    /// Gets and sets info whether element has been already acquired
    /// </summary>
    public bool Acquired { get; set; }

    /// <summary>
    /// Gets and sets info whether food that the element provots has already been collected in any TapScene
    /// </summary>
    public bool CollectedOnTheScene { get; set; }
}
