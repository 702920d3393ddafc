using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using ZendaRa;

/// <summary>
/// 飘字特效控制器
/// </summary>
public class HUDText : MonoBehaviour
{
    public Transform targetPoint; //飘字坐标位置
    public int fontSize = 14; //控制字体大小
    public List<RuntimeAnimatorController> controllers; //动画器要播放的动画闭源文件
    public List<Font> fonts; //字体集合

    private int fontIndex; //飘字字体类型
    private int controllerIndex; //展示动画

    private Color color = Color.white; //飘字颜色
    private GameObject hudText; //飘字
    private Text txt;
    private bool singleton; //单一
    private float lifeCycle;

    /// <summary>
    /// 增加一个 hudText
    /// </summary>
    /// <param name="text">hudText内容</param>
    /// <param name="fontIndex">字体类型</param>
    /// <param name="controllerIndex">展示动画(向上，左，右)</param>
    /// <param name="lifeCycle">存在周期</param>
    /// <param name="singleton">是否只有一个，默认为false</param>
    public void Add(string text, int fontIndex, int controllerIndex, float lifeCycle = 3.0f, bool singleton = false)
    {
        // The indices persist and are reused by later overloads that do not pass them.
        this.controllerIndex = controllerIndex;
        this.fontIndex = fontIndex;
        this.lifeCycle = lifeCycle;
        this.singleton = singleton;
        Add(text, lifeCycle, singleton);
    }

    /// <summary>
    /// 增加一个 hudText
    /// </summary>
    /// <param name="text">hudText内容</param>
    /// <param name="lifeCycle">存在周期</param>
    /// <param name="singleton">是否只有一个，默认为false</param>
    public void Add(string text, Color color, float lifeCycle = 3.0f, bool singleton = false)
    {
        this.color = color;
        this.lifeCycle = lifeCycle;
        this.singleton = singleton;
        Add(text, lifeCycle, singleton);
    }

    /// <summary>
    /// 增加一个 hudText
    /// </summary>
    /// <param name="text">hudText内容</param>
    /// <param name="fontIndex">字体类型</param>
    /// <param name="lifeCycle">存在周期</param>
    /// <param name="singleton">是否只有一个，默认为false</param>
    public void Add(string text, int fontIndex, float lifeCycle = 3.0f, bool singleton = false)
    {
        this.fontIndex = fontIndex;
        this.lifeCycle = lifeCycle;
        this.singleton = singleton;
        Add(text, lifeCycle, singleton);
    }

    /// <summary>
    /// 增加一个 hudText
    /// </summary>
    /// <param name="text">hudText内容</param>
    /// <param name="lifeCycle">存在周期</param>
    /// <param name="singleton">是否只有一个，默认为false</param>
    public void Add(string text, float lifeCycle = 3.0f, bool singleton = false)
    {
        if (singleton)
        {
            DestroyAll();
        }

        Animator animator = null;
        hudText = ResourceManager.Instance.GetObjectFromPool("BloodText", true, 20, typeof(PoolObject), true);

        // A pooled object created fresh gets Text and Animator added once; reused ones keep them.
        if (!hudText.transform.HasComponent<Text>())
        {
            txt = hudText.AddComponent<Text>();
            txt.font = fonts[fontIndex];
            txt.fontSize = fontSize;
            txt.color = color;
            animator = hudText.AddComponent<Animator>();
            animator.runtimeAnimatorController = controllers[controllerIndex];
        }
        else
        {
            txt = hudText.GetComponent<Text>();
            txt.font = fonts[fontIndex];
            txt.fontSize = fontSize;
            txt.color = color;
            animator = hudText.GetComponent<Animator>();
            animator.runtimeAnimatorController = controllers[controllerIndex];
        }

        txt.text = text;
        hudText.name = "HUDText_" + text;

        hudText.transform.SetParent(targetPoint);
        hudText.transform.localPosition = Vector3.zero;
        hudText.transform.localRotation = Quaternion.identity;
        RectTransform rect = txt.GetComponent<RectTransform>();
        // Stretched to fill the target point so alignment centres the text on it.
        rect.anchorMin = Vector2.zero;
        rect.anchorMax = Vector2.one;
        rect.offsetMin = Vector2.zero;
        rect.offsetMax = Vector2.zero;
        txt.alignment = TextAnchor.MiddleCenter;

        // Each label returns after its own lifetime, unless DestroyAll returned it earlier.
        StartCoroutine(Recycle(lifeCycle, hudText));
    }

    IEnumerator Recycle(float lifeCycle, GameObject text)
    {
        yield return Yielders.GetWaitForSeconds(lifeCycle);
        ResourceManager.Instance.ReturnObjectToPool(text);
    }

    public void DestroyAll()
    {
        // The labels' timers stop, so none returns a label that the pool has handed on since.
        StopAllCoroutines();
        // Labels hang under targetPoint; walked from the end because returning one reparents it.
        for (int i = targetPoint.childCount - 1; i >= 0; i--)
        {
            if (targetPoint.GetChild(i).gameObject.activeSelf)
            {
                ResourceManager.Instance.ReturnObjectToPool(targetPoint.GetChild(i).gameObject);
            }
        }
    }
}
