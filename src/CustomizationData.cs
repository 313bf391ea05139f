public enum UnlockCustoType
{
    coins,
    pack
}

/// <summary>
/// A skin: its PlayFab catalog id and how it is unlocked (its price in coins, or by a pack).
/// </summary>
public class CustomizationData
{
    public string playfabID;
    public UnlockData unlockData;

    public class UnlockData
    {
        public UnlockCustoType type;
        public int value;
    }
}
