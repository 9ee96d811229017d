/// <summary>
/// Names of the events that several parts of the game dispatch or listen to.
/// </summary>
public static class EventKey
{
    public const string NotifyTaskComplete = "NotifyTaskComplete";
    public const string OnMoneyChange = "OnMoneyChange";
}
