/*
 * A single weapon view slot that shows whatever sprite it is given on its Image.
 */
using UnityEngine;
using UnityEngine.UI;

public class WeaponViewCollector : MonoBehaviour
{
    [SerializeField] private Image _image;

    public void SetImage(Sprite sprite)
    {
        _image.sprite = sprite;
    }
}
