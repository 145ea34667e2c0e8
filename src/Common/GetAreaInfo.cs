using UnityEngine;

namespace Common
{
/// <summary>
/// Sits on the area object and tells its size to the agents inside it.
/// </summary>
public class GetAreaInfo : MonoBehaviour
{
    public Vector3 Size;

    public Vector3 GetSize()
    {
        return Size;
    }
}
}
