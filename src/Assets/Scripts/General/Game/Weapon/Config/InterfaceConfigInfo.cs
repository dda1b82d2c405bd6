/*
 * Asset holding three crosshair sprites for weapon interface setup. Each is exposed through a
 * read-only property that returns the sprite assigned in the inspector, or null if none was
 * assigned.
 */
using UnityEngine;


[CreateAssetMenu(fileName = "InterfaceConfigInfo", menuName = "Weapon/New Interface Config")]
public class InterfaceConfigInfo : ScriptableObject
{
    [SerializeField] private Sprite _crosshairFirst;
    [SerializeField] private Sprite _crosshairSecond;
    [SerializeField] private Sprite _crosshairThird;

    public Sprite CrosshairFirst
    {
        get => _crosshairFirst;
    }

    public Sprite CrosshairSecond
    {
        get => _crosshairSecond;
    }

    public Sprite CrosshairThird
    {
        get => _crosshairThird;
    }
}
