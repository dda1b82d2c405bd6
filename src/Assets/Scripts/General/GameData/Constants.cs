/*
 * Holds shared game data as an asset: the list of effect entries and one raycast layer value per
 * team, exposed read-only through properties.
 */
using System.Collections.Generic;
using UnityEngine;

namespace General.GameData
{
    public class Constants : ScriptableObject
    {
        [SerializeField] private List<EffectInfo> _effects;
        [SerializeField] private int _layerRaycastFirstTeam;
        [SerializeField] private int _layerRaycastSecondTeam;

        public List<EffectInfo> Effects => _effects;
        public int LayerRaycastFirstTeam => _layerRaycastFirstTeam;
        public int LayerRaycastSecondTeam => _layerRaycastSecondTeam;
    }
}
