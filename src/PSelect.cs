/// <summary>
/// Picks the object easy.Select_Obj returns; nullobj gives null.
/// </summary>
public enum PSelect
{
    nullobj,
    iam,
    player,
    car
}
