/*
 * A serializable match map entry that holds no data.
 */
using System;

namespace General.GameData
{
    [Serializable]
    public class MatchMapInfo
    {
    }
}
