/*
 * Lazy singleton front end for floating text. Each Add takes a FloatTextItem from the pool and
 * passes the text to the matching overload, which places, animates and returns the item.
 */
using UnityEngine;
using ZendaRa;

public class FloatText
{
    private static FloatText Instance;

    private FloatText()
    {
    }

    /// <summary>
    /// Created on first call; the private constructor keeps callers from making other instances.
    /// </summary>
    public static FloatText getInstance()
    {
        if (Instance == null)
        {
            Instance = new FloatText();
        }

        return Instance;
    }

    /// <summary>
    /// 世界坐标飘字
    /// </summary>
    public void Add(string text, Vector3 position, FloatDirection floatDirection = FloatDirection.RIGHT)
    {
        GameObject textObj =
            ResourceManager.Instance.GetObjectFromPool(FloatTextItem.prefabPath, true);
        textObj.GetComponent<FloatTextItem>().Add(text, position, floatDirection);
    }

    /// <summary>
    /// 本地坐标飘字
    /// </summary>
    public void Add(string text, Transform parent, Vector3 localPosition)
    {
        // Sets no colour, time or scale, so the pooled item keeps whatever values it last had.
        GameObject textObj =
            ZendaRa.ResourceManager.Instance.GetObjectFromPool(FloatTextItem.prefabPath, true);
        textObj.GetComponent<FloatTextItem>().Add(text, parent, localPosition);
    }

    /// <summary>
    /// 本地坐标飘字
    /// </summary>
    public void Add(string text, Transform parent, Vector3 localPosition, Color color, float time = 2f,
        float scaleFactor = 1f)
    {
        GameObject textObj =
            ZendaRa.ResourceManager.Instance.GetObjectFromPool(FloatTextItem.prefabPath, true);
        textObj.GetComponent<FloatTextItem>().Add(text, parent, localPosition, color, time, scaleFactor);
    }
}
