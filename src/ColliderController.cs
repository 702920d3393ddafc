/*
 * Tints a character's meshes blue while a skill collider overlaps it and returns them to white
 * afterwards. Trigger enter and exit on colliders tagged SkillCollider set two flags. An
 * all-opponent skill tints objects on the Enemy layer and an all-teammate skill tints objects on
 * the Player layer. Leaving either kind of skill, or the SKILL_END event, requests a restore.
 * LateUpdate applies the flags every frame to the MeshRenderers found under the parent. Init
 * caches the child colliders that ShowAllColliders and HideAllColliders toggle, so it must run
 * before either of them.
 */
using ZendaRa;
using UnityEngine;

public class ColliderController : MonoBehaviour
{
    private ZendaRa.StrategyGameKit.Character character;
    private Collider2D[] colliderBoxArray;
    private MeshRenderer[] dmr;
    private string skillCollider = "SkillCollider";
    private bool enemyChangeColor;
    private bool enemyRestoreColor;

    void OnEnable()
    {
        // Subscribing here and unsubscribing in OnDisable means a disabled or destroyed controller
        // receives no SKILL_END events.
        Singleton<XJEventManager>.Instance.AddListener(XJEventType.SKILL_END, OnSKillEnd);
    }

    void OnDisable()
    {
        Singleton<XJEventManager>.Instance.RemoveListener(XJEventType.SKILL_END, OnSKillEnd);
    }

    /// <summary>
    /// This only sets the restore flag. If enemyChangeColor is still true, both loops run each
    /// frame and white wins because it is applied second.
    /// </summary>
    void OnSKillEnd(object sender, System.EventArgs e)
    {
        enemyRestoreColor = true;
    }

    public void Init(ZendaRa.StrategyGameKit.Character character)
    {
        this.character = character;
        // Colliders are cached once, and only those on active children are collected. Colliders
        // added later are not toggled.
        colliderBoxArray = GetComponentsInChildren<Collider2D>();
    }

    public void ShowAllColliders()
    {
        for (int i = 0; i < colliderBoxArray.Length; i++)
        {
            colliderBoxArray[i].enabled = true;
        }
    }

    public void HideAllColliders()
    {
        for (int i = 0; i < colliderBoxArray.Length; i++)
        {
            colliderBoxArray[i].enabled = false;
        }
    }

    void LateUpdate()
    {
        // The tint is applied every frame while the flag is set, not once. dmr is filled on
        // trigger enter before this flag is raised.
        if (enemyChangeColor)
        {
            for (int i = 0; i < dmr.Length; i++)
            {
                for (int j = 0; j < dmr[i].materials.Length; j++)
                {
                    // materials returns this renderer's own material instances, so other objects
                    // sharing the material are not tinted.
                    dmr[i].materials[j].color = Color.blue;
                }
            }
        }

        if (enemyRestoreColor)
        {
            // Renderers are gathered again here because dmr stays null until the first trigger
            // enter. The restore flag stays set, so white is reapplied every frame until the next
            // enter clears it.
            dmr = transform.parent.GetComponentsInChildren<MeshRenderer>();
            for (int i = 0; i < dmr.Length; i++)
            {
                for (int j = 0; j < dmr[i].materials.Length; j++)
                {
                    dmr[i].materials[j].color = Color.white;
                }
            }
        }
    }

    void OnTriggerEnter2D(Collider2D collider2d)
    {

        // Every collider tagged SkillCollider must carry a SkillController, because its
        // attackTeamType is read right after the tag check.
        if (collider2d.gameObject.CompareTag(skillCollider) && collider2d.transform.GetComponent<SkillController>().attackTeamType == AttackTeamType.ToAllOpponent)
        {
            if (gameObject.layer == LayerMask.NameToLayer("Enemy"))
            {
                dmr = transform.parent.GetComponentsInChildren<MeshRenderer>();
                enemyChangeColor = true;
                // Clearing the restore flag stops LateUpdate from painting white over the blue.
                enemyRestoreColor = false;
            }
        }
        else if (collider2d.gameObject.CompareTag(skillCollider) && collider2d.transform.GetComponent<SkillController>().attackTeamType == AttackTeamType.ToAllTeammate)
        {
            if (gameObject.layer == LayerMask.NameToLayer("Player"))
            {
                dmr = transform.parent.GetComponentsInChildren<MeshRenderer>();
                enemyChangeColor = true;
                enemyRestoreColor = false;
            }
        }
    }

    void OnTriggerExit2D(Collider2D collider2d)
    {
        // Exit restores for either team type without checking this object's layer. For example, a
        // Player-layer object leaving an all-opponent skill also turns white.
        if (collider2d.gameObject.CompareTag(skillCollider) && collider2d.transform.GetComponent<SkillController>().attackTeamType == AttackTeamType.ToAllOpponent)
        {
            enemyRestoreColor = true;
            enemyChangeColor = false;
        }
        else if (collider2d.gameObject.CompareTag(skillCollider) && collider2d.transform.GetComponent<SkillController>().attackTeamType == AttackTeamType.ToAllTeammate)
        {
            enemyRestoreColor = true;
            enemyChangeColor = false;
        }
    }
}
