/*
 * Helpers on Unity types. The Vector3 helpers take the vector by value and return a changed copy,
 * so callers must assign the result.
 */
using UnityEngine;

/// <summary>
/// 通用扩展方法：查找子物体、组件判断、向量换算
/// </summary>
public static class ExtensionMethods
{
    /// <summary>
    /// 在所有后代中按名字查找（深度优先），找不到返回 null
    /// </summary>
    public static Transform FindDeepChild(this Transform parent, string name)
    {
        // Each child is compared before its own subtree is searched, and an earlier sibling's
        // whole subtree is searched before later siblings; the parent itself is never compared.
        foreach (Transform child in parent)
        {
            if (child.name == name)
            {
                return child;
            }
            Transform result = child.FindDeepChild(name);
            if (result != null)
            {
                return result;
            }
        }
        return null;
    }

    /// <summary>
    /// 本地位置、旋转归零，缩放归一；Space.World 时位置和旋转按世界坐标归零
    /// </summary>
    public static void ResetTransform(this Transform transform, Space space)
    {
        if (space == Space.World)
        {
            transform.position = Vector3.zero;
            transform.rotation = Quaternion.identity;
        }
        else
        {
            transform.localPosition = Vector3.zero;
            transform.localRotation = Quaternion.identity;
        }
        // Scale is set to one locally in either space, since Transform has no settable world
        // scale.
        transform.localScale = Vector3.one;
    }

    public static bool HasComponent<T>(this Component component) where T : Component
    {
        // GetComponent's result goes through Unity's overloaded null check, so a destroyed
        // component counts as missing.
        return component.GetComponent<T>() != null;
    }

    public static bool HasComponent<T>(this GameObject gameObject) where T : Component
    {
        return gameObject.GetComponent<T>() != null;
    }

    public static Vector2 ToVector2(this Vector3 vector)
    {
        // The z component is dropped.
        return new Vector2(vector.x, vector.y);
    }

    public static Vector3 ToVector3(this Vector2 vector)
    {
        return new Vector3(vector.x, vector.y, 0f);
    }

    /// <summary>
    /// 把指定分量取反
    /// </summary>
    public static Vector3 OverturnAxis(this Vector3 vector, Axis axis)
    {
        // Any other Axis value returns the vector unchanged, and z is never flipped here. Example:
        // (2, -3, 1) with Axis.Y gives (2, 3, 1).
        switch (axis)
        {
            case Axis.X:
                vector.x = -vector.x;
                break;
            case Axis.Y:
                vector.y = -vector.y;
                break;
        }
        return vector;
    }

    /// <summary>
    /// 把指定分量取绝对值
    /// </summary>
    public static Vector3 Abs(this Vector3 vector, Axis axis)
    {
        // Follows the same rule as OverturnAxis: only x or y can change, so (-2, -3, 1) with
        // Axis.X gives (2, -3, 1).
        switch (axis)
        {
            case Axis.X:
                vector.x = Mathf.Abs(vector.x);
                break;
            case Axis.Y:
                vector.y = Mathf.Abs(vector.y);
                break;
        }
        return vector;
    }

    public static Vector3 ResetZ(this Vector3 vector)
    {
        vector.z = 0f;
        return vector;
    }
}
