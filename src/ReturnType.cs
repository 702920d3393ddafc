/// <summary>
/// Where a screen returns to when it closes; only the type of an Inspector field of
/// AcitivityConfirmView, which always pops back to the screen below.
/// </summary>
public enum ReturnType
{
    Pop
}
