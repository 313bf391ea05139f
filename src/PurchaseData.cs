/// <summary>
/// A coin pack as its shop tile shows it.
/// </summary>
public class PurchaseData
{
    public int coins;
}
