/*
 * Lets damage be applied to any enemy through a DamageData.
 */
using General.Manager;

namespace Game.Enemy
{
    public interface IEnemy
    {
        void ApplyDamage(DamageData damageData);
    }
}
