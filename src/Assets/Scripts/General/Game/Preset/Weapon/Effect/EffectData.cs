/*
 * Asset that gives an effect a Russian name, an English name and an icon. Effect.Data finds the
 * matching asset through the shared constants by effect type, and the three properties only read
 * the serialized fields.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "Effect", menuName = "Effect/New effect")]
public class EffectData : ScriptableObject
{
   [TextArea][SerializeField] private string _nameRu;
    [TextArea][SerializeField] private string _nameEn;

    [SerializeField] private Sprite _icon;

    public string NameRu
    {
        get => _nameRu;
    }

    public string NameEn
    {
        get => _nameEn;
    }

    public Sprite Icon
    {
        get => _icon;
    }

}
