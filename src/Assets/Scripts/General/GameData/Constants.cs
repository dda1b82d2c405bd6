using System.Collections.Generic;
using UnityEngine;

namespace General.GameData
{
    [CreateAssetMenu(fileName = "Constants", menuName = "Constants/New Constants")]
    public class Constants : ScriptableObject
    {
        [SerializeField] private List<EffectInfo> _effects;
        [SerializeField] private int _layerRaycastFirstTeam; // Маска слоёв
        [SerializeField] private int _layerRaycastSecondTeam;

        public List<EffectInfo> Effects => _effects;
        public int LayerRaycastFirstTeam => _layerRaycastFirstTeam;
        public int LayerRaycastSecondTeam => _layerRaycastSecondTeam;
    }
}
