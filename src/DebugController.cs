using TMPro;
using UnityEngine;

/// <summary>
/// Holds the debug overlays: each is parented under this object and pinned to a top corner.
/// </summary>
[DisallowMultipleComponent]
public class DebugController : MonoBehaviour
{
    public enum AnchorType
    {
        TopLeft,
        TopRight
    }

    /// <summary>
    /// Parents the rect under this object and pins its anchors and pivot to the corner.
    /// </summary>
    public void SetAnchorPosition(AnchorType anchor, RectTransform rectTransform)
    {
        Vector2 corner = anchor == AnchorType.TopLeft ? new Vector2(0f, 1f) : new Vector2(1f, 1f);

        rectTransform.SetParent(transform, false);
        rectTransform.anchorMin = corner;
        rectTransform.anchorMax = corner;
        rectTransform.pivot = corner;
        rectTransform.anchoredPosition = Vector2.zero;
    }

    /// <summary>
    /// Also aligns the text to the same corner.
    /// </summary>
    public void SetAnchorPosition(AnchorType anchor, RectTransform rectTransform, TextMeshProUGUI text)
    {
        SetAnchorPosition(anchor, rectTransform);
        text.alignment = anchor == AnchorType.TopLeft ? TextAlignmentOptions.TopLeft : TextAlignmentOptions.TopRight;
    }
}
