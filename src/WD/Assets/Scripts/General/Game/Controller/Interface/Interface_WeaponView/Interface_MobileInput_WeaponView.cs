/*
 * Copies sprites onto weapon view slots by index. sprites must hold at least as many entries as
 * _collectors, and any extra entries are ignored.
 */
using UnityEngine;

public class Interface_MobileInput_WeaponView : MonoBehaviour
{
    [SerializeField] private WeaponViewCollector[] _collectors;

    public void Set(Sprite[] sprites)
    {
        for (int i = 0; i < _collectors.Length; i++)
        {
            _collectors[i].SetImage(sprites[i]);
        }
    }
}
