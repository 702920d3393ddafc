using System;
using ZendaRa.StrategyGameKit;

/// <summary>
/// A tutorial step, posted with GUIDE_EVENT_START/END/BLOCK. guideData is the step's row (null
/// for an id the table lacks, such as the end mark "99999"); GuideGameObj is the path of the
/// object the step points at, never null.
/// </summary>
public class GuideEvent : EventArgs
{
    public string GuideId;

    public GuideData guideData;

    public string GuideGameObj;

    public GuideEvent(string guideId)
    {
        GuideId = guideId;
        StrategyGameData.Instance.guideDataConfig.guideDataDictionary.TryGetValue(guideId, out guideData);
        GuideGameObj = guideData != null && guideData.buttonPath != null ? guideData.buttonPath : string.Empty;
    }
}
