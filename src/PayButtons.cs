/*
 * Decides which of three pay buttons under parent are visible for a price, then passes the same
 * price, callback and full-level flag to each button.
 */
using System;
using UnityEngine;
using ZendaRa;

/// <summary>
/// 付费按钮组：只显示对象要求的货币按钮；满级时只显示置灰的金币按钮
/// </summary>
public static class PayButtons
{
    public static void Init(Transform parent, ZendaRaObject price, Action successEvent, bool isFullLevel)
    {
        ButtonCoin coinBtn = parent.Find("ButtonCoin").GetComponent<ButtonCoin>();
        ButtonDiamond diamondBtn = parent.Find("ButtonDiamond").GetComponent<ButtonDiamond>();
        ButtonAds adsBtn = parent.Find("ButtonAds").GetComponent<ButtonAds>();
        // At full level only the coin button shows, whatever the price. Otherwise each button
        // shows when its amount is above zero, so an all-zero price hides all three. All three
        // buttons are initialized even when hidden.
        coinBtn.gameObject.SetActive(isFullLevel || price.goldNeed > 0);
        diamondBtn.gameObject.SetActive(!isFullLevel && price.diamondNeed > 0);
        adsBtn.gameObject.SetActive(!isFullLevel && price.adsNeed > 0);
        coinBtn.Init(price, successEvent, isFullLevel);
        diamondBtn.Init(price, successEvent, isFullLevel);
        adsBtn.Init(price, successEvent, isFullLevel);
    }
}
