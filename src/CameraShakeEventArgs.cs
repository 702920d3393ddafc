/*
 * Event arguments carrying a damage box id. The parameterless constructor leaves the id null.
 */
using System;
using UnityEngine;

public class CameraShakeEventArgs : EventArgs
{
    public string DamageBoxId;
    public CameraShakeEventArgs(string DamageBoxId)
    {
        this.DamageBoxId = DamageBoxId;
    }
    public CameraShakeEventArgs() { }
}
