/*
 * Carries a damage amount, fixed at construction, together with the NetworkObject it concerns,
 * which stays settable.
 */
using FishNet.Object;

namespace General.Manager
{
    public class DamageData
    {
        public int Damage { get; private set; }

        public NetworkObject EnemyObject { get; set; }

        public DamageData(int damage, NetworkObject enemyObject)
        {
            Damage = damage;
            EnemyObject = enemyObject;
        }
    }
}
