/*
 * Asset holding an inspector-edited list of match type entries. Types returns that same list
 * object, so changes made through it change the asset's data.
 */
using General.GameData;
using System.Collections.Generic;
using UnityEngine;


[CreateAssetMenu(fileName = "MatchTypeInfos", menuName = "Constants/New Match Type")]
public class MatchTypeInfos : ScriptableObject
{
    [SerializeField] private List<MatchTypeInfo> _matchTypes;
    public List<MatchTypeInfo> Types => _matchTypes;
}
