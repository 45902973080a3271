using UnityEngine;

public static class RectTransformExtension
{
    /// <summary>
    /// Changes the pivot and moves the rect by the same amount, so it stays drawn where it was.
    /// </summary>
    public static void SetPivot(this RectTransform rectTransform, Vector2 pivot)
    {
        Vector2 pivotChange = pivot - rectTransform.pivot;
        Vector3 scale = rectTransform.localScale;
        Vector3 positionChange = new Vector3(pivotChange.x * rectTransform.sizeDelta.x * scale.x, pivotChange.y * rectTransform.sizeDelta.y * scale.y, 0f);

        rectTransform.pivot = pivot;
        rectTransform.localPosition += positionChange;
    }
}
