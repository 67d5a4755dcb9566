/// <summary>
/// Four sound kinds, with click as the default value zero.
/// </summary>
public enum sonone
{
    click,
    buy,
    buynot,
    money
}
