/*
 * A view of a character's motion state that movement code reads and writes: transform, facing,
 * animation and character state, current and previous velocity, grounding, friction and current
 * target. Facing, gravity, ground layer, side position and the current movement can only be read
 * through it.
 */
using UnityEngine;

namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// 角色的运动与朝向状态, as the movements read it.
    /// </summary>
    public interface IStrategy
    {
        Transform Transform { get; }

        int FacingDirection { get; }

        AnimationState AnimationState { get; set; }

        Vector2 Velocity { get; set; }

        Vector2 PreviousVelocity { get; set; }

        CharacterState State { get; set; }

        int LastFacedDirection { get; set; }

        Vector3 RightSidesPosition { get; }

        bool Grounded { get; set; }

        int GroundLayer { get; }

        float Gravity { get; }

        Movement CurrentMovement { get; }

        float Friction { get; set; }

        Transform CurrentTargetTransform { get; }

        Character CurrentTarget { get; }
    }
}
