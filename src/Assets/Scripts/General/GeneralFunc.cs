/*
 * Exposes the Constants asset through a static Instance, which each Awake overwrites with the
 * newest component.
 */
using General.GameData;
using UnityEngine;

namespace General
{
    public class GeneralFunc : MonoBehaviour
    {
        public static GeneralFunc Instance;

        [SerializeField] private Constants _const;

        public Constants Const => _const;

        public void Awake()
        {
            Instance = this;
        }
    }
}
