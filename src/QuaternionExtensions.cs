/*
 * Builds a rotation with a random yaw of 0–360 degrees.
 */
using UnityEngine;

public static class QuaternionExtensions
{
    public static Quaternion RandomYRotation()
    {
        return Quaternion.Euler(0f, UnityEngine.Random.value * 360f, 0f);
    }
}
