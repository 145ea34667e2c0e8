using UnityEngine;

namespace Common
{
public static class Utils
{
    /// <summary>
    /// A point with x and z uniform in [-radius, radius] and the given y.
    /// </summary>
    public static Vector3 SquareRandomXZPosition(float radius, float y)
    {
        return new Vector3(Random.Range(-radius, radius), y, Random.Range(-radius, radius));
    }
}
}
