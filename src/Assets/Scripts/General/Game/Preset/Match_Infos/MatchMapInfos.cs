/*
 * Asset holding an inspector-edited list of match map entries. Types returns that same list
 * object, so changes made through it change the asset's data.
 */
using General.GameData;
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "MatchMapInfos", menuName = "Constants/New Match Map")]
public class MatchMapInfos : ScriptableObject
{
    [SerializeField] private List<MatchMapInfo> _matchMaps;
    public List<MatchMapInfo> Types => _matchMaps;
}
