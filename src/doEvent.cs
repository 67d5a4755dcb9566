/// <summary>
/// Values after none share names with easy's four event coroutines.
/// </summary>
public enum doEvent
{
    none,
    doatk,
    dodef,
    doboost,
    dobot
}
