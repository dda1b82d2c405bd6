/*
 * Keeps an enemy's health, starting at 100, lowering it by each DamageData's Damage, even below
 * zero.
 */
using General.Manager;
using UnityEngine;

namespace Game.Enemy
{
    public class EnemyHealth : MonoBehaviour, IEnemy
    {
        [SerializeField] private int _health = 100;

        public int Health => _health;

        public void ApplyDamage(DamageData damageData)
        {
            _health -= damageData.Damage;
        }
    }
}
