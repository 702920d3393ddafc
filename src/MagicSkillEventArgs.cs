/*
 * Event payload holding a skill id and a position; the empty constructor leaves the id null and
 * the position zero.
 */
using System;
using UnityEngine;
using ZendaRa.StrategyGameKit;

public class MagicSkillEventArgs : EventArgs
{
    public MagicSkillEventArgs()
    {
    }

    public MagicSkillEventArgs(string skillId, Vector3 skillPosition)
    {
        this.skillId = skillId;
        this.skillPosition = skillPosition;
    }

    public string skillId { get; set; }

    public Vector3 skillPosition { get; set; }
}
