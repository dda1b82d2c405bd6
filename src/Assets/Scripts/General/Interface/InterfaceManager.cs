/*
 * Gives access to the player Setting through a static Instance, which the most recently awoken
 * manager holds.
 */
using General.GameData;
using UnityEngine;

namespace General.Interface
{
    public class InterfaceManager : MonoBehaviour
    {
        public static InterfaceManager Instance;

        [SerializeField] private Setting _setting;

        public Setting Setting => _setting;

        public void Awake()
        {
            Instance = this;
        }
    }
}
