/// <summary>
/// Twelve named states, with Wait as the default value zero.
/// </summary>
public enum foot
{
    Wait,
    Runne,
    Centre,
    Penalty,
    Special,
    Goalkick,
    Corner,
    Touche,
    Normal,
    NoMove,
    tacle,
    down
}
