using System.Collections;
using Spine.Unity;
using UnityEngine;

/// <summary>
/// A tappable object of the home scene: a carousel hero, the hero beside the menu, the magic lab or
/// the tower. Init gives it a collider, since PlayerScrollHelper strips the model's own colliders
/// and finds taps with Physics2D.OverlapPointAll. A carousel hero that leaves the centre hides its
/// UI (the model's Canvas) and stands still; the centred one shows its UI, and CountAnimationStop
/// lets its idle clip run again.
/// </summary>
public class CharacterSelectItem : MonoBehaviour
{
    public SelectItemType itemType;

    public int sortId;

    public bool isUnlock;

    private int itemIndex;

    private string characterId;

    /// <summary>
    /// Position in the carousel's item list
    /// </summary>
    public int ItemIndex
    {
        get { return itemIndex; }
        set { itemIndex = value; }
    }

    public string CharacterId
    {
        get { return characterId; }
    }

    /// <summary>
    /// Carousel hero
    /// </summary>
    public void Init(SelectItemType itemType, int itemIndex, int sortId, string characterId, bool isUnlock)
    {
        this.itemIndex = itemIndex;
        this.sortId = sortId;
        this.characterId = characterId;
        this.isUnlock = isUnlock;
        Init(itemType);
    }

    /// <summary>
    /// Any tappable object: a box from the feet up, around a standing model. The model's own
    /// colliders are being destroyed, so a new one is always added.
    /// </summary>
    public void Init(SelectItemType itemType)
    {
        this.itemType = itemType;
        BoxCollider2D box = gameObject.AddComponent<BoxCollider2D>();
        box.size = new Vector2(1.5f, 2.5f);
        box.offset = new Vector2(0f, 1.1f);
    }

    /// <summary>
    /// Waits delay seconds after the hero reached the centre, then lets its idle clip run
    /// </summary>
    public IEnumerator CountAnimationStop(float delay)
    {
        yield return new WaitForSeconds(delay);
        SetAnimationSpeed(1f);
    }

    /// <summary>
    /// The hero at lastIndex (this one) leaves the centre: its UI is hidden and it stands still
    /// </summary>
    public void HideOtherCharacterUi(int lastIndex)
    {
        SetCanvasActive(false);
        SetAnimationSpeed(0f);
    }

    /// <summary>
    /// The hero at index (this one) is now centred: its UI is shown
    /// </summary>
    public void DisplayCurrentCharacterUi(int index)
    {
        SetCanvasActive(true);
    }

    private void SetCanvasActive(bool active)
    {
        Transform canvas = transform.Find("Canvas");
        if (canvas != null)
        {
            canvas.gameObject.SetActive(active);
        }
    }

    private void SetAnimationSpeed(float timeScale)
    {
        SkeletonAnimation[] skeletonAnimations = GetComponentsInChildren<SkeletonAnimation>();
        for (int i = 0; i < skeletonAnimations.Length; i++)
        {
            skeletonAnimations[i].timeScale = timeScale;
        }
    }
}
