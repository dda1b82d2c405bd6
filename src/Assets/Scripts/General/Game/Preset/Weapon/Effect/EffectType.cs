/// <summary>
/// Lists the kinds of effect; Burning is its only value.
/// </summary>
public enum EffectType
{
    Burning
}
