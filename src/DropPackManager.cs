/*
 * Rolls loot from an enemy's drop package and spawns pooled gold or diamond pickups that fly out
 * from where the character stood. GetDropPack first tests the NPC's dropChance, then makes a
 * weighted pick from the package's item list. Drop spawns pickups for an item that was already
 * picked. CreateDropPack does the weighted pick and the spawning in one call and skips the
 * dropChance test. Screen positions of the UI gold and diamond boxes are found by a per-frame
 * coroutine started in Awake, and again by Drop or CreateDropPack when a box Transform is still
 * null.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using ZendaRa.StrategyGameKit;
using ZendaRa;

public class DropPackManager : MonoBehaviour {

    /// <summary>
    /// Set in Awake to the instance that most recently woke, so callers reach the manager without a
    /// reference.
    /// </summary>
    public static DropPackManager Instance;

    /// <summary>
    /// Largest landing distance from the character, also the divisor that scales flight time
    /// between the two limits below.
    /// </summary>
    private const float radius = 0.6f;
    private const float flyTime_min=1f;
    private const float flyTime_max = 1.3f;

    private Character character;
    /// <summary>
    /// What is left of the uniform roll while the item list is walked; GetDropPack and
    /// CreateDropPack both use this field.
    /// </summary>
    private float chanceRemain;
    /// <summary>
    /// Polar coordinates of the current pickup's landing offset, rerolled for each pickup.
    /// </summary>
    float angle;
    float distance;
    /// <summary>
    /// Set to zero by Awake and Clear.
    /// </summary>
    public int TotalGold;
    public int TotalDiamond;

    GameObject dropItemObject;
    GoldItem goldItem;
    /// <summary>
    /// Screen-space positions of the UI boxes; Vector3.zero means "not found yet", which is the
    /// condition Init's loop tests.
    /// </summary>
    public Vector3 UI_diamond_position;
    public Vector3 UI_gold_position;
    public Transform UI_diamond;
    public Transform UI_gold;

    void Awake()
    {
        Instance = this;
        TotalGold = 0;
        TotalDiamond = 0;

        UI_diamond_position = Vector3.zero;
        UI_gold_position = Vector3.zero;
        // The lookup runs as a coroutine so a box whose Transform.Find returns null is retried on
        // later frames.
        StartCoroutine(Init());

    }

    /// <summary>
    /// Looks for the UI targets once a frame and keeps their screen positions, until both
    /// positions are known.
    /// </summary>
    IEnumerator Init()
    {
        // Polling stops only when both positions are non-zero.
        while (UI_gold_position==Vector3.zero||UI_diamond_position==Vector3.zero)
        {
            if (UI_diamond == null)
            {
                // Transform.Find returns null when the path is absent, so this branch runs again
                // on the next pass; the position is read on a later pass after the Transform is
                // found.
                UI_diamond = GameObject.FindWithTag("UIRoot").transform.Find("FightView/endless/box_diamond");
                yield return null;
            }
            else
            {
                UI_diamond_position = UI_diamond.position;
                // WorldToScreenPoint puts camera depth in z, which the next line replaces with 0.
                UI_diamond_position = Camera.main.WorldToScreenPoint(UI_diamond_position);
                UI_diamond_position = new Vector3(UI_diamond_position.x, UI_diamond_position.y, 0);
            }

            if (UI_gold == null)
            {
                UI_gold = GameObject.FindWithTag("UIRoot").transform.Find("FightView/endless/box_gold");
                yield return null;
            }
            else
            {
                UI_gold_position = UI_gold.position;
                UI_gold_position = Camera.main.WorldToScreenPoint(UI_gold_position);
                UI_gold_position = new Vector3(UI_gold_position.x, UI_gold_position.y, 0);
            }
            yield return null;
        }
        StopCoroutine("Init");
    }

    public void Clear()
    {
        TotalGold = 0;
        TotalDiamond = 0;
    }

    public int GetTotalGold()
    {
        return TotalGold;
    }
    public int GetTotalDiamond()
    {
        return TotalDiamond;
    }

    public DropItem GetDropPack(Character character) {
        // dropChance is compared against a roll from 0 to 1, so 0.3 drops about 30% of the time
        // and 0 or less never drops.
        if (character.NPCData.dropChance > Random.Range(0f, 1f))
        {
            // Dictionary indexer: a dropPackageId with no entry throws KeyNotFoundException.
            DropPackageData dropPackageData = StrategyGameData.Instance.dropPackageConfig.dropPackageDataDictionary[character.NPCData.dropPackageId];
            chanceRemain = Random.Range(0f,1f);
            // Weighted pick. Example: chances 0.5, 0.3, 0.2 and roll 0.65: 0.65 is not below 0.5,
            // leaving 0.15, which is below 0.3, so the second item is returned.
            for (int i = 0; i < dropPackageData.dropItemList.Count; i++)
            {
                if (chanceRemain<dropPackageData.dropItemList[i].chance)
                {
                    return dropPackageData.dropItemList[i];
                }
                else
                {
                    chanceRemain -= dropPackageData.dropItemList[i].chance;
                }
            }
        }

        // Reached when the dropChance test fails, or when the roll exceeds the sum of all chances.
        return null;
    }

    public void Drop(Character character, DropItem dropItem, Vector3 characterPosition)
    {
        // Lazy lookup for when Init has not found the box yet; this path sets z to -2 rather than
        // 0.
        if (UI_diamond == null)
        {
            UI_diamond = GameObject.FindWithTag("UIRoot").transform.Find("FightView/endless/box_diamond");
            UI_diamond_position = UI_diamond.position;
            UI_diamond_position = Camera.main.WorldToScreenPoint(UI_diamond_position);
            UI_diamond_position = new Vector3(UI_diamond_position.x, UI_diamond_position.y, -2f);
        }
        if (UI_gold == null)
        {
            UI_gold = GameObject.FindWithTag("UIRoot").transform.Find("FightView/endless/box_gold");
            UI_gold_position = UI_gold.position;
            UI_gold_position = Camera.main.WorldToScreenPoint(UI_gold_position);
            UI_gold_position = new Vector3(UI_gold_position.x, UI_gold_position.y, -2f);
        }

        int createCount = dropItem.currency;

        // Integer division, then clamp: currency 5 gives 0, raised to 1; 20 gives 2; 100 gives 12,
        // capped at 7.
        createCount = Mathf.Clamp(createCount / 8, 1, 7);

        for (int i = 0; i < createCount; i++)
        {
            // The y offset is halved in the Init call below, so landing points fill an ellipse 0.6
            // wide and 0.3 tall around the character.
            angle = Random.Range(0f, 2 * Mathf.PI);
            distance = Random.Range(0f, radius);

            if (dropItem.cashType == GameCashType.DIAMOND)
            {
                // Both prefabs come from the pool typed as GoldItem, and a sound plays for every
                // pickup, not once per drop.
                dropItemObject = ResourceManager.Instance.GetObjectFromPool("Particle/Prefab/zuanshi", true, 1, typeof(GoldItem));

                AudioManager.Instance.PlayTone("diaoluozuanshi");
            }
            else
            {
                dropItemObject = ResourceManager.Instance.GetObjectFromPool("Particle/Prefab/Gold", true, 1, typeof(GoldItem));
                AudioManager.Instance.PlayTone("diaojinbi");
            }
            // Each pickup starts 1 unit above the character at z -2. For example, distance 0.3
            // gives 1 + 0.3 × (0.3 / 0.6) = 1.15 s.
            goldItem = dropItemObject.GetComponent<GoldItem>();
            // The farther the landing point, the longer the flight, from 1 to 1.3 seconds. Only
            // the first pickup is flagged true.
            goldItem.Init(new Vector3(characterPosition.x, characterPosition.y + 1f, -2f),
                characterPosition + new Vector3(distance * Mathf.Cos(angle), distance * Mathf.Sin(angle) / 2f, -2f),
                flyTime_min + (flyTime_max - flyTime_min) * (distance / radius)
                , dropItem.cashType, character.CharacterData.selfType, dropItem,i==0?true:false);
        }
    }

    /// <summary>
    /// Does the weighted pick and the spawning together, without the dropChance gate. It loads
    /// prefabs from different pool paths than Drop.
    /// </summary>
    public void CreateDropPack(Character character, Vector3 characterPosition) {

        if (UI_diamond == null)
        {
            UI_diamond = GameObject.FindWithTag("UIRoot").transform.Find("FightView/endless/box_diamond");
            UI_diamond_position = UI_diamond.position;
            UI_diamond_position = Camera.main.WorldToScreenPoint(UI_diamond_position);
            UI_diamond_position = new Vector3(UI_diamond_position.x, UI_diamond_position.y, -2f);
        }
        if (UI_gold == null)
        {
            UI_gold = GameObject.FindWithTag("UIRoot").transform.Find("FightView/endless/box_gold");
            UI_gold_position = UI_gold.position;
            UI_gold_position = Camera.main.WorldToScreenPoint(UI_gold_position);
            UI_gold_position = new Vector3(UI_gold_position.x, UI_gold_position.y, -2f);
        }


        // Throws if the NPC's dropPackageId has no entry.
        DropPackageData dropPackageData = StrategyGameData.Instance.dropPackageConfig.dropPackageDataDictionary[character.NPCData.dropPackageId];
        chanceRemain = Random.Range(0f, 1f);
        for (int i = 0; i < dropPackageData.dropItemList.Count; i++)
        {
            if (chanceRemain < dropPackageData.dropItemList[i].chance)
            {
                int createCount = dropPackageData.dropItemList[i].currency;

                createCount = Mathf.Clamp(createCount / 8, 1, 7);

                for (int j = 0; j < createCount; j++)
                {
                    angle = Random.Range(0f, 2 * Mathf.PI);
                    distance = Random.Range(0f, radius);

                    if (dropPackageData.dropItemList[i].cashType == GameCashType.DIAMOND)
                    {
                        dropItemObject = ResourceManager.Instance.GetObjectFromPool("Prefab/Particle/prefab/ui/zuanshi", true, 1, typeof(GoldItem));

                        AudioManager.Instance.PlayTone("diaoluozuanshi");
                    }
                    else
                    {
                        dropItemObject = ResourceManager.Instance.GetObjectFromPool("Prefab/Particle/prefab/ui/Gold", true, 1, typeof(GoldItem));
                        AudioManager.Instance.PlayTone("diaojinbi");
                    }
                    goldItem = dropItemObject.GetComponent<GoldItem>();
                    goldItem.Init(new Vector3(characterPosition.x, characterPosition.y + 1f, -2f),
                        characterPosition + new Vector3(distance * Mathf.Cos(angle), distance * Mathf.Sin(angle) / 2f, -2f),
                        flyTime_min + (flyTime_max - flyTime_min) * (distance / radius)
                        , dropPackageData.dropItemList[i].cashType, character.CharacterData.selfType, dropPackageData.dropItemList[i], j == 0 ? true : false);
                }
                // Only the first item the roll lands on is spawned; nothing is spawned when the
                // roll exceeds the sum of chances.
                break;
            }
            else
            {
                // Subtracting each missed chance moves the remaining roll into the next item's
                // band.
                chanceRemain -= dropPackageData.dropItemList[i].chance;
            }
        }
    }
}
