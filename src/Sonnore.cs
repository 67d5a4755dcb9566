/// <summary>
/// Named sound cues, with nothing as the default value zero.
/// </summary>
public enum Sonnore
{
    nothing,
    atk,
    bonus,
    click,
    hit,
    buy,
    buynot
}
