/*
 * Holds player settings: a sound volume that is 1 unless set, and a nickname read through
 * GetNickname.
 */
using System;
using UnityEngine;

namespace General.GameData
{
    [Serializable]
    public class Setting
    {
        [SerializeField] private float _soundVolume = 1f;
        [SerializeField] private string _nickname;

        public float SoundVolume => _soundVolume;

        public string GetNickname() => _nickname;
    }
}
