/// <summary>
/// Item data with a settable price that defaults to 5, and a public name field.
/// </summary>
public class Bottle {
    public int price { get; set; } = 5;

    public string name = "bottle";
}
