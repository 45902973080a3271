using UnityEngine;

public static class Vector3Extension
{
    public static Vector3 NewY(this Vector3 vector, float y)
    {
        return new Vector3(vector.x, y, vector.z);
    }
}
