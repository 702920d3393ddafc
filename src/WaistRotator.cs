/*
 * Turns a list of RotateUnit transforms toward a target about Z. Init must run first: it stores
 * the character, sizes both arrays and sets the targets to each unit's initRotation. FaceTarget
 * and ReturnInitRotation only set targetRotation. Update eases lerpRotation toward the targets
 * while the character is alive.
 */
using UnityEngine;
using System.Collections.Generic;
using ZendaRa.StrategyGameKit;

public class WaistRotator : MonoBehaviour {

    public List<RotateUnit> RotateUnitList;

    private Vector3 vector;
    private float angle;
    private float deltaTheta;
    private float theta;

    [Header("弓度系数: 非抛物线投掷物给0,抛物线给0-1的值")]
    public float BlendFactor;

    private Character character;

    [HideInInspector]
    public float[] targetRotation;
    [HideInInspector]
    public float[] lerpRotation;

    public void Init(Character character)
    {
        this.character = character;

        targetRotation = new float[RotateUnitList.Count];
        lerpRotation = new float[RotateUnitList.Count];
        for (int i = 0; i < RotateUnitList.Count; i++)
        {
            lerpRotation[i] = RotateUnitList[i].initRotation;
        }
        ReturnInitRotation();
    }

    public float FaceTarget(Vector3 targetPosition) {
        for (int i = 0; i < RotateUnitList.Count; i++)
        {
            // Taking the absolute X makes a target on the left give the same angle as one on the
            // right.
            vector = (targetPosition - character.AimPoint).Abs(Axis.X).ResetZ();

            // Elevation in degrees, negative below AimPoint. Example: offset (3, 3) gives 45°, and
            // BlendFactor 0.5 adds (90 − 45) × 0.5 = 22.5, so theta is 67.5°.
            angle = Vector3.Angle(new Vector3(vector.x, 0, vector.z), vector);
            if (vector.y < 0f)
                angle = -angle;
            deltaTheta = (90f - angle) * BlendFactor;
            theta = angle + deltaTheta;
            theta *= 1;
            targetRotation[i] = theta + RotateUnitList[i].initRotation;
        }
        return BlendFactor;
    }

    public void ReturnInitRotation()
    {
        for (int i = 0; i < RotateUnitList.Count; i++)
        {
            targetRotation[i] = RotateUnitList[i].initRotation;

        }
    }

    void Update()
    {
        if (character != null && !character.IsDead)
        {
            for (int i = 0; i < RotateUnitList.Count; i++)
            {
                // Closes half the remaining gap each frame, so the speed depends on frame rate.
                lerpRotation[i] = Mathf.Lerp(lerpRotation[i], targetRotation[i], 5f * 0.1f);
                RotateUnitList[i].unit.localRotation = Quaternion.Euler(new Vector3(0, 0, lerpRotation[i]));
            }
        }
    }
}
