using UnityEngine;

public static class ColorExtension
{
    public static readonly Color Red = new Color(1f, 0f, 0f, 1f);
}
