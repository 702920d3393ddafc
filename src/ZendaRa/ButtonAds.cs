/*
 * Configures an upgrade button that is paid for with watched ads rather than currency. Init takes
 * the item to upgrade, a success callback and a full-level flag. It colours the price red or green
 * against the profile's AdsCount, or shows a disabled full-level state. It then installs a click
 * handler that spends AdsCount and runs the callback. The item and flag are kept in fields so that
 * adsRefresh, subscribed to the profile's AdsFinishedEvent while enabled, can recolour the texts
 * whenever that event fires; Init must run before then, because adsRefresh reads the stored item.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using ZendaRa.StrategyGameKit;

namespace ZendaRa
{
    /// <summary>
    /// 用于给升级按钮脚本写的广告游戏物体
    /// </summary>
    public class ButtonAds : MonoBehaviour
    {
        //文本框
        public Text adsCoinText;  //所需广告次数
        /// <summary>
        /// Label beside the count. Whether it is assigned decides if Init sets any colour or text,
        /// and whether adsRefresh does anything.
        /// </summary>
        public Text adsText;      //文本
        /// <summary>
        /// Optional: every use is null-checked, so the button also works with only the count text.
        /// </summary>
        public Image coinImg;     //图片（找不到图片资源可以只有数量）

        /// <summary>
        /// Stored by Init and read by adsRefresh to get adsNeed.
        /// </summary>
        private ZendaRaObject zendaRaObject;
        /// <summary>
        /// When true, Init draws the full-level state and adsRefresh leaves the white colours
        /// alone.
        /// </summary>
        private bool isFullLevel;

        private void OnEnable()
        {
            // Subscribed only while enabled. Events raised while the object is disabled are missed
            // until the next Init or the next event.
            StrategyGameData.Instance.profile.AdsFinishedEvent += adsRefresh;
        }

        private void OnDisable()
        {
            // The null check lets teardown go ahead when the shared game data no longer exists.
            if (StrategyGameData.Instance != null)
            {
                StrategyGameData.Instance.profile.AdsFinishedEvent -= adsRefresh;
            }
        }

        /// <summary>
        /// 刷新UI
        /// </summary>
        private void adsRefresh()
        {
            // Without adsText nothing is shown, and the full-level text stays white.
            if (adsText == null || isFullLevel)
            {
                return;
            }
            // Same rule as Init: red while the player has fewer ads than needed, green otherwise.
            // For example, AdsCount 2 with adsNeed 3 is red, and AdsCount 3 is green. This uses
            // adsNeed from the base ZendaRaObject.
            if (StrategyGameData.Instance.profile.AdsCount < zendaRaObject.adsNeed)
            {
                adsCoinText.color = Color.red;
                adsText.color = Color.red;
            }
            else
            {
                adsCoinText.color = Color.green;
                adsText.color = Color.green;
            }

        }

        /// <summary>
        /// successEvent runs only after a paid click, and isFullLevel defaults to false. A null
        /// item returns before anything is stored or wired, so any earlier item, flag and click
        /// handler stay in place.
        /// </summary>
        public void Init(ZendaRaObject zendaRaObject, Action successEvent, bool isFullLevel = false)
        {
            if (zendaRaObject == null)
            {
                return;
            }

            this.zendaRaObject = zendaRaObject;
            this.isFullLevel = isFullLevel;
            // The Button must be on this same GameObject. Without it an error is logged and no
            // click handler is installed, although the item and flag are already stored.
            var btn = GetComponent<Button>();

            if (btn == null)
            {
                Debug.LogError("CoinButton 为空");
                return;
            }

            // Colours and texts are only set when adsText is assigned, but each branch also
            // dereferences adsCoinText, so both must be assigned together.
            if (adsText != null)
            {
                // A button shown at full level before is enabled and shows its price again.
                btn.enabled = true;
                this.adsCoinText.gameObject.SetActive(true);
                if (coinImg != null)
                {
                    this.coinImg.gameObject.SetActive(true);
                }
                // Each case casts to the concrete data class for its objectType, so objectType
                // must match the runtime type or the cast throws InvalidCastException. Each case
                // then applies the same full-level or price display, using that class's adsNeed.
                switch (zendaRaObject.objectType)
                {
                    case ZendaRaObjectType.CHARACTER:
                        var characterData = (CharacterData)zendaRaObject;
                        // Full level: disabling the Button component stops it responding to
                        // clicks. The background swaps to the first sprite of the shared UI sprite
                        // array, the texts turn white, and the count and icon are hidden.
                        if (isFullLevel)
                        {
                            btn.enabled = false;
                            btn.image.sprite = WiardGameData.Instance.UISpriteArray.mySprites[0];
                            this.adsText.color = Color.white;
                            this.adsCoinText.color = Color.white;
                            this.adsCoinText.gameObject.SetActive(false);
                            if (coinImg != null)
                            {
                                this.coinImg.gameObject.SetActive(false);
                            }
                            // The full-level label comes from localization key "21". The count
                            // text is not rewritten in this state.
                            adsText.text = LTLocalization.GetText("21");
                        }
                        else
                        {
                            // Not full level: AdsCount is compared with this item's adsNeed to
                            // pick red or green.
                            if (StrategyGameData.Instance.profile.AdsCount < characterData.adsNeed)
                            {
                                this.adsCoinText.color = Color.red;
                                this.adsText.color = Color.red;
                            }
                            else
                            {
                                this.adsCoinText.color = Color.green;
                                this.adsText.color = Color.green;
                            }
                            // Concatenating with string.Empty turns the int price into its decimal
                            // text, so 3 becomes "3".
                            this.adsCoinText.text = characterData.adsNeed + string.Empty;
                        }
                        break;
                    // Character growth items use the same display as characters, reading adsNeed
                    // from CharacterGrowData.
                    case ZendaRaObjectType.CHARACTERGROW:
                        var characterGrowData = (CharacterGrowData)zendaRaObject;
                        if (isFullLevel)
                        {
                            btn.enabled = false;
                            btn.image.sprite = WiardGameData.Instance.UISpriteArray.mySprites[0];
                            this.adsText.color = Color.white;
                            this.adsCoinText.color = Color.white;
                            this.adsCoinText.gameObject.SetActive(false);
                            if (coinImg != null)
                            {
                                this.coinImg.gameObject.SetActive(false);
                            }
                            this.adsText.text = LTLocalization.GetText("21");
                        }
                        else
                        {
                            if (StrategyGameData.Instance.profile.AdsCount < characterGrowData.adsNeed)
                            {
                                this.adsCoinText.color = Color.red;
                                this.adsText.color = Color.red;
                            }
                            else
                            {
                                this.adsCoinText.color = Color.green;
                                this.adsText.color = Color.green;
                            }
                            this.adsCoinText.text = characterGrowData.adsNeed + string.Empty;
                        }
                        break;
                    // Weapons read adsNeed from WeaponData.
                    case ZendaRaObjectType.WEAPON:
                        var weaponData = (WeaponData)zendaRaObject;
                        if (isFullLevel)
                        {
                            btn.enabled = false;
                            btn.image.sprite = WiardGameData.Instance.UISpriteArray.mySprites[0];
                            this.adsText.color = Color.white;
                            this.adsCoinText.color = Color.white;
                            this.adsCoinText.gameObject.SetActive(false);
                            if (coinImg != null)
                            {
                                this.coinImg.gameObject.SetActive(false);
                            }
                            this.adsText.text = LTLocalization.GetText("21");
                        }
                        else
                        {
                            if (StrategyGameData.Instance.profile.AdsCount < weaponData.adsNeed)
                            {
                                this.adsCoinText.color = Color.red;
                                this.adsText.color = Color.red;
                            }
                            else
                            {
                                this.adsCoinText.color = Color.green;
                                this.adsText.color = Color.green;
                            }
                            this.adsCoinText.text = weaponData.adsNeed + string.Empty;
                        }
                        break;
                    // Equipment reads adsNeed from EquipData.
                    case ZendaRaObjectType.EQUIPMENT:
                        var equipData = (EquipData)zendaRaObject;
                        if (isFullLevel)
                        {
                            btn.enabled = false;
                            btn.image.sprite = WiardGameData.Instance.UISpriteArray.mySprites[0];
                            this.adsText.color = Color.white;
                            this.adsCoinText.color = Color.white;
                            this.adsCoinText.gameObject.SetActive(false);
                            if (coinImg != null)
                            {
                                this.coinImg.gameObject.SetActive(false);
                            }
                            this.adsText.text = LTLocalization.GetText("21");
                        }
                        else
                        {
                            if (StrategyGameData.Instance.profile.AdsCount < equipData.adsNeed)
                            {
                                this.adsCoinText.color = Color.red;
                                this.adsText.color = Color.red;
                            }
                            else
                            {
                                this.adsCoinText.color = Color.green;
                                this.adsText.color = Color.green;
                            }
                            this.adsCoinText.text = equipData.adsNeed + string.Empty;
                        }
                        break;
                    // Combat slot unlocks cast to EmbattleUnlockSlotData, with the same display
                    // rules as above.
                    case ZendaRaObjectType.COMBATSLOT:
                        var combatSlotData = (EmbattleUnlockSlotData)zendaRaObject;
                        if (isFullLevel)
                        {
                            btn.enabled = false;
                            btn.image.sprite = WiardGameData.Instance.UISpriteArray.mySprites[0];
                            this.adsText.color = Color.white;
                            this.adsCoinText.color = Color.white;
                            this.adsCoinText.gameObject.SetActive(false);
                            if (coinImg != null)
                            {
                                this.coinImg.gameObject.SetActive(false);
                            }
                            this.adsText.text = LTLocalization.GetText("21");
                        }
                        else
                        {
                            if (StrategyGameData.Instance.profile.AdsCount < combatSlotData.adsNeed)
                            {
                                this.adsCoinText.color = Color.red;
                                this.adsText.color = Color.red;
                            }
                            else
                            {
                                this.adsCoinText.color = Color.green;
                                this.adsText.color = Color.green;
                            }
                            this.adsCoinText.text = combatSlotData.adsNeed + string.Empty;
                        }
                        break;
                    // Magic slot unlocks get their own case for display. The click handler below
                    // handles them in its default branch.
                    case ZendaRaObjectType.COMBATMAGICSLOT:
                        var combatMagicSlotData = (EmbattleUnlockMagicSlotData)zendaRaObject;
                        if (isFullLevel)
                        {
                            btn.enabled = false;
                            btn.image.sprite = WiardGameData.Instance.UISpriteArray.mySprites[0];
                            this.adsText.color = Color.white;
                            this.adsCoinText.color = Color.white;
                            this.adsCoinText.gameObject.SetActive(false);
                            if (coinImg != null)
                            {
                                this.coinImg.gameObject.SetActive(false);
                            }
                            this.adsText.text = LTLocalization.GetText("21");
                        }
                        else
                        {
                            if (StrategyGameData.Instance.profile.AdsCount < combatMagicSlotData.adsNeed)
                            {
                                this.adsCoinText.color = Color.red;
                                this.adsText.color = Color.red;
                            }
                            else
                            {
                                this.adsCoinText.color = Color.green;
                                this.adsText.color = Color.green;
                            }
                            this.adsCoinText.text = combatMagicSlotData.adsNeed + string.Empty;
                        }
                        break;
                    // Any other objectType uses adsNeed from the base ZendaRaObject, without a
                    // cast.
                    default:
                        if (isFullLevel)
                        {
                            btn.enabled = false;
                            btn.image.sprite = WiardGameData.Instance.UISpriteArray.mySprites[0];
                            this.adsCoinText.color = Color.white;
                            this.adsText.color = Color.white;
                            this.adsCoinText.gameObject.SetActive(false);
                            if (coinImg != null)
                            {
                                this.coinImg.gameObject.SetActive(false);
                            }
                            this.adsText.text = LTLocalization.GetText("21");
                        }
                        else
                        {
                            // The base adsNeed drives both the colour and the count text.
                            if (StrategyGameData.Instance.profile.AdsCount < zendaRaObject.adsNeed)
                            {
                                this.adsCoinText.color = Color.red;
                                this.adsText.color = Color.red;
                            }
                            else
                            {
                                this.adsCoinText.color = Color.green;
                                this.adsText.color = Color.green;
                            }
                            this.adsCoinText.text = zendaRaObject.adsNeed + string.Empty;
                        }
                        break;
                }
            }

            // Clearing listeners added from script first means repeated Init calls leave one
            // handler, so purchases are not stacked.
            btn.onClick.RemoveAllListeners();
            // The handler captures this call's zendaRaObject and successEvent parameters rather
            // than the fields. It does not check isFullLevel; a full-level button is blocked only
            // by its disabled Button component.
            btn.onClick.AddListener(delegate
            {
                AudioManager.Instance.PlayTone("UI_Click");
                // objectType is switched on again at click time, and adsNeed is read through the
                // matching cast.
                switch (zendaRaObject.objectType)
                {
                    case ZendaRaObjectType.CHARACTER:
                        var characterData = (CharacterData)zendaRaObject;
                        // The purchase succeeds when the count covers the price. For example,
                        // AdsCount 5 with adsNeed 3 leaves AdsCount 2 and runs successEvent.
                        if (StrategyGameData.Instance.profile.AdsCount >= characterData.adsNeed)
                        {
                            StrategyGameData.Instance.profile.AdsCount -= characterData.adsNeed;
                            // The count text is rewritten with the price, which spending does not
                            // change.
                            adsCoinText.text = characterData.adsNeed + string.Empty;
                            if (successEvent != null)
                            {
                                successEvent();
                            }
                        }
                        else
                        {
                            // Too few ads: a common tip with key "20" is pushed with its first
                            // flag set, and AdsCount is left unchanged.
                            Singleton<ContextManager>.Instance.Push(new CommonTipContext("20", true, false, false));
                        }
                        break;
                    // The growth, weapon, equipment and combat slot cases repeat the same
                    // spend-or-tip logic, each with its own cast.
                    case ZendaRaObjectType.CHARACTERGROW:
                        var characterGrowData = (CharacterGrowData)zendaRaObject;
                        if (StrategyGameData.Instance.profile.AdsCount >= characterGrowData.adsNeed)
                        {
                            StrategyGameData.Instance.profile.AdsCount -= characterGrowData.adsNeed;
                            adsCoinText.text = characterGrowData.adsNeed + string.Empty;
                            if (successEvent != null)
                            {
                                successEvent();
                            }
                        }
                        else
                        {
                            Singleton<ContextManager>.Instance.Push(new CommonTipContext("20", true, false, false));
                        }
                        break;
                    case ZendaRaObjectType.WEAPON:
                        var weaponData = (WeaponData)zendaRaObject;
                        if (StrategyGameData.Instance.profile.AdsCount >= weaponData.adsNeed)
                        {
                            StrategyGameData.Instance.profile.AdsCount -= weaponData.adsNeed;
                            adsCoinText.text = weaponData.adsNeed + string.Empty;
                            if (successEvent != null)
                            {
                                successEvent();
                            }
                        }
                        else
                        {
                            Singleton<ContextManager>.Instance.Push(new CommonTipContext("20", true, false, false));
                        }
                        break;
                    case ZendaRaObjectType.EQUIPMENT:
                        var equipData = (EquipData)zendaRaObject;
                        if (StrategyGameData.Instance.profile.AdsCount >= equipData.adsNeed)
                        {
                            StrategyGameData.Instance.profile.AdsCount -= equipData.adsNeed;
                            adsCoinText.text = equipData.adsNeed + string.Empty;
                            if (successEvent != null)
                            {
                                successEvent();
                            }
                        }
                        else
                        {
                            Singleton<ContextManager>.Instance.Push(new CommonTipContext("20", true, false, false));
                        }
                        break;
                    case ZendaRaObjectType.COMBATSLOT:
                        var combatSlotData = (EmbattleUnlockSlotData)zendaRaObject;
                        if (StrategyGameData.Instance.profile.AdsCount >= combatSlotData.adsNeed)
                        {
                            StrategyGameData.Instance.profile.AdsCount -= combatSlotData.adsNeed;
                            adsCoinText.text = combatSlotData.adsNeed + string.Empty;
                            if (successEvent != null)
                            {
                                successEvent();
                            }
                        }
                        else
                        {
                            Singleton<ContextManager>.Instance.Push(new CommonTipContext("20", true, false, false));
                        }
                        break;

                    // COMBATMAGICSLOT and any unlisted type land here. The base adsNeed is spent
                    // and successEvent runs, without rewriting the count text.
                    default:
                        if (StrategyGameData.Instance.profile.AdsCount >= zendaRaObject.adsNeed)
                        {
                            StrategyGameData.Instance.profile.AdsCount -= zendaRaObject.adsNeed;
                            if (successEvent != null)
                            {
                                successEvent();
                            }
                        }
                        else
                        {
                            Singleton<ContextManager>.Instance.Push(new CommonTipContext("20", true, false, false));
                        }
                        break;
                }
            });



        }

    }


}
