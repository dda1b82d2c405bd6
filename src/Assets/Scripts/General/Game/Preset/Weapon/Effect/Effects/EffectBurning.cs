/*
 * Burning variant of the damaging effect, using the same per-tick damage with its type fixed to
 * Burning so that it resolves to the burning EffectData.
 */
using UnityEngine;

public class EffectBurning : EffectDamagable
{

    public EffectBurning(int value, float duration) : base(value, duration)
    {
        _type = EffectType.Burning;
    }

}
