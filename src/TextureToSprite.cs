/*
 * Holds one Sprite reference set on the component.
 */
using UnityEngine;

public class TextureToSprite : MonoBehaviour
{
    public Sprite sprite;
}
