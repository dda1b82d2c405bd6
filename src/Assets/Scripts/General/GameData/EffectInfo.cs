/*
 * Pairs an effect kind with its EffectData asset as one serialized entry of the constants' effect
 * list.
 */
using System;
using UnityEngine;

namespace General.GameData
{
    [Serializable]
    public class EffectInfo
    {
        [SerializeField] private EffectType _effectType;
        [SerializeField] private EffectData _effectData;

        public EffectType EffectType => _effectType;
        public EffectData EffectData => _effectData;
    }
}
