/*
 * Animates one pooled floating label with DOTween: a short jump left, right or up, then a rise,
 * then a fade, after which the object goes back to the pool. The world overload works in screen
 * pixels through the main camera; the local overloads use the parent's local units. time scales
 * every phase. color, time and scaleFactor carry over between pool uses unless the six-argument
 * overload sets them.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using ZendaRa;
using Component = UnityEngine.Component;

public class FloatTextItem : PoolObject
{
    /// <summary>
    /// Pool key that FloatText also uses to fetch items.
    /// </summary>
    public static string prefabPath = "Prefab/Gadget/FloatText";
    private Text text;
    private Vector3 position;
    private Vector3 initPosition;
    private FloatDirection floatDirection;
    public float time = 2f;
    public Color color = Color.gray;
    private float scaleFactor = 1f;
    private void Awake()
    {
        // Cached once, since the same object is reused from the pool.
        text = GetComponent<Text>();
    }

    public void Add(string text, Vector3 position, FloatDirection floatDirection)
    {
        // The parent is the UI root child named after the view on top of the context stack.
        Transform uiRoot = GameObject.FindWithTag("UIRoot").transform.Find(Singleton<ContextManager>.Instance.PeekStackTopView());
        transform.SetParent(uiRoot);
        transform.position = position;
        // Kept in screen pixels, so the offsets of 60 and 20 below are pixels, turned back into
        // world space at depth 1 from the camera.
        initPosition = UnityEngine.Camera.main.WorldToScreenPoint(position);
        transform.localScale = Vector3.one * scaleFactor;
        this.floatDirection = floatDirection;
        this.text.text = text;
        this.text.color = color;
        StartCoroutine(PlayAnimation(false));
    }

    /// <summary>
    /// 本地坐标
    /// </summary>
    public void Add(string text, Transform parent, Vector3 localPosition, Color color, float time, float scaleFactor)
    {
        // Stored before delegating, so the three-argument overload picks them up.
        this.time = time;
        this.color = color;
        this.scaleFactor = scaleFactor;
        Add(text, parent, localPosition);
    }

    /// <summary>
    /// 本地坐标
    /// </summary>
    public void Add(string text, Transform parent, Vector3 localPosition)
    {
        transform.SetParent(parent);
        transform.localPosition = localPosition;
        // The jump starts from the given local position, to the right as FloatText's default.
        initPosition = localPosition;
        floatDirection = FloatDirection.RIGHT;
        transform.localScale = Vector3.one * scaleFactor;
        this.text.text = text;
        this.text.color = color;
        StartCoroutine(PlayAnimation(true));
    }

    IEnumerator PlayAnimation(bool local)
    {
        if (local)
        {
            switch (floatDirection)
            {
                case FloatDirection.LEFT:
                    // Each case moves 60 units to its side (none for UP) and 20 up, with a 30-unit
                    // arc, over a third of time; snapping rounds positions to whole units.
                    transform.DOLocalJump(new Vector3(initPosition.x - 60, initPosition.y + 20, 0), 30, 1, time * 0.33f,
                        true);
                    break;
                case FloatDirection.RIGHT:
                    transform.DOLocalJump(new Vector3(initPosition.x + 60, initPosition.y + 20, 0), 30, 1, time * 0.33f,
                        true);
                    break;
                case FloatDirection.UP:
                    transform.DOLocalJump(new Vector3(initPosition.x, initPosition.y + 20, 0), 30, 1, time * 0.33f,
                        true);
                    break;
            }
        }
        else
        {
            switch (floatDirection)
            {
                case FloatDirection.LEFT:
                    transform.DOJump(
                        UnityEngine.Camera.main.ScreenToWorldPoint(new Vector3(initPosition.x - 60, initPosition.y + 20,
                            1)), 0.3f, 1,
                        time * 0.33f, false);
                    break;
                case FloatDirection.RIGHT:
                    transform.DOJump(
                        UnityEngine.Camera.main.ScreenToWorldPoint(new Vector3(initPosition.x + 60, initPosition.y + 20,
                            1)), 0.3f, 1, time * 0.33f, false);
                    break;
                case FloatDirection.UP:
                    transform.DOJump(
                        UnityEngine.Camera.main.ScreenToWorldPoint(new Vector3(initPosition.x, initPosition.y + 20, 1)),
                        0.3f, 1, time * 0.33f, false);
                    break;
            }

            transform.position = new Vector3(transform.position.x, transform.position.y, 1);
        }

        // With time 2, the jump lasts 0.66 s and the rise starts at 0.68 s for 1.34 s. The fade
        // starts at 1.02 s for 1 s, and the item returns at about 2.02 s, so the fade overlaps the
        // rise.
        yield return Yielders.GetWaitForSeconds(time * 0.34f);
        if (local)
        {
            // Moves to local y 60 as an absolute target, not 60 above where the jump ended.
            transform.DOLocalMoveY(60, time * 0.67f, true);
        }
        else
        {
            transform.DOMoveY(
                UnityEngine.Camera.main.ScreenToWorldPoint(new Vector3(initPosition.x, initPosition.y + 100, 1)).y,
                time * 0.67f, false);
            transform.position = new Vector3(transform.position.x, transform.position.y, 1);
        }

        yield return Yielders.GetWaitForSeconds(time * 0.17f);
        text.DOColor(Color.clear, time * 0.5f);
        yield return Yielders.GetWaitForSeconds(time * 0.5f);

        ResourceManager.Instance.ReturnObjectToPool(gameObject);
    }
}
