/*
 * Spreads an effect's Value as damage over its duration, applied to the IEnemy given to Init,
 * which must be set before the first tick.
 */
using General.Manager;
using Game.Enemy;
using UnityEngine;

public abstract class EffectDamagable : Effect
{

    private IEnemy _enemy;

    public EffectDamagable(int value, float duration) : base(value, duration)
    {
        
    }

    public void Init(IEnemy enemy)
    {
        _enemy = enemy;
    }

    private float _accumulatedDamage = 0f;

    public override void OnTick()
    {
        float secondDealing = 0.1f;

        // Урона наносится секунду, узнаем сколько наносится за 0.1 секунду
        float damagePerTick = Value / (Duration / secondDealing);
        _accumulatedDamage += damagePerTick;

        int integerDamage = (int)_accumulatedDamage; // Округляем наносимый урон 
        _accumulatedDamage -= integerDamage;         // Остаток запоминаем

        // Calls that leave less than one whole point send no damage.
        if (integerDamage > 0)
        {
            DamageData damageData = new DamageData(integerDamage, null);

            if(EnemyWhoInvoke != null)
            {
                damageData.EnemyObject = EnemyWhoInvoke;
            }

            _enemy.ApplyDamage(damageData);
        }
    }
}
