/// <summary>
/// Item data with a settable price that defaults to 2, and a public name field.
/// </summary>
public class Can {
    public int price { get; set; } = 2;

    public string name = "can";
}
