/*
 * Extension methods that turn the eight corner and edge-midpoint positions of a camera's viewport
 * into world positions, plus a static camera reference. Each method passes viewport coordinates,
 * where (0,0) is bottom-left and (1,1) is top-right. The z value is set to nearClipPlane, so the
 * point sits that far in front of the camera.
 */
using UnityEngine;

public static class CameraExtension
{
    /// <summary>
    /// Read once from Camera.main when the class is initialized and never updated afterwards.
    /// </summary>
    public static readonly Camera main = Camera.main;

    public static Vector3 ViewportTopLeftToWorldPoint(this Camera camera)
    {
        return camera.ViewportToWorldPoint(new Vector3(0, 1, camera.nearClipPlane));
    }

    public static Vector3 ViewportTopRightToWorldPoint(this Camera camera)
    {
        return camera.ViewportToWorldPoint(new Vector3(1, 1, camera.nearClipPlane));
    }

    public static Vector3 ViewportBottomRightToWorldPoint(this Camera camera)
    {
        return camera.ViewportToWorldPoint(new Vector3(1, 0, camera.nearClipPlane));
    }

    public static Vector3 ViewportBottomLeftToWorldPoint(this Camera camera)
    {
        return camera.ViewportToWorldPoint(new Vector3(0, 0, camera.nearClipPlane));
    }

    public static Vector3 ViewportMiddleTopToWorldPoint(this Camera camera)
    {
        return camera.ViewportToWorldPoint(new Vector3(0.5f, 1, camera.nearClipPlane));
    }

    public static Vector3 ViewportMiddleRightToWorldPoint(this Camera camera)
    {
        return camera.ViewportToWorldPoint(new Vector3(1, 0.5f, camera.nearClipPlane));
    }

    public static Vector3 ViewportMiddleBottomToWorldPoint(this Camera camera)
    {
        return camera.ViewportToWorldPoint(new Vector3(0.5f, 0, camera.nearClipPlane));
    }

    public static Vector3 ViewportMiddleLeftToWorldPoint(this Camera camera)
    {
        return camera.ViewportToWorldPoint(new Vector3(0, 0.5f, camera.nearClipPlane));
    }
}
