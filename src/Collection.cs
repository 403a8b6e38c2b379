/*
 * Drives the skin collection screen. It fills a HorizontalScrollSnap with one leading
 * random-choice cell, then one cell per entry of Obdevel.Game.Data.m_skins, so page 0 means random
 * and page n shows skin n - 1. Start records the page of the selected skin; the first Update that
 * finds m_root builds the cells and jumps there, and later Updates react whenever the scroller's
 * page differs from _index. UpdateCurrent then switches the large preview and the lock, price,
 * share and info panels to match the skin and whether it is owned. The button handlers read _index
 * to select, unlock or buy that skin.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Serialization;

public class Collection : MonoBehaviour
{
    public GameObject m_prefabCell;
    public GameObject m_prefabRandom;
    public Transform m_root;
    public Text m_counter;
    public HorizontalScrollSnap m_horizontalScrollSnap;
    public SkinSettingDisplay m_display;
    public GameObject m_random;
    public GameObject m_play;
    public GameObject m_locked;
    public GameObject m_lockedFacebook;
    public GameObject m_lockedGame;
    public GameObject m_lockedPay;
    public GameObject m_lockedPayCurrency;
    public ButtonDisplay m_buttonPayCurrency;
    public Image m_lockedGameIcon;
    public Text m_lockedPrice;
    public Text m_lockedCurrencyPrice;
    public GameObject m_share;
    public GameObject m_shareLocked;
    public GameObject m_new;
    public GameObject m_special;
    public GameObject m_infoFacebook;
    public GameObject m_infoDownloadGame;
    public GameObject m_infoRateGame;
    [FormerlySerializedAs("m_doubleEggs")]
    public GameObject m_doubleCurrency;
    [FormerlySerializedAs("m_doubleFishing")]
    public GameObject m_doubleMinigame;
    public Animation m_animationRandom;
    public GameObject m_alert;

    /// <summary>
    /// Page shown by the scroller, not an index into m_skins: 0 is the random cell and n maps to
    /// m_skins[n - 1].
    /// </summary>
    private int _index = 0;
    /// <summary>
    /// Set by the first Update that builds the cells; OnEnable and Update check it so page work
    /// waits until the cells exist.
    /// </summary>
    private bool _init = false;

	// Use this for initialization
	private void Start()
    {
        // Subscribes before publishing, so the DisplayCollectionEvent below is sent after this
        // object is registered.
        NotificationSystem.Subscribe(this);

        if (m_counter != null)
        {
            // Shows owned skins over all skins, for example 12/40.
            m_counter.text = Obdevel.Game.User.m_skins.Count + "/" + Obdevel.Game.Data.m_skins.Count;
        }

        if(m_root != null)
        {
            NotificationSystem.Publish(new DisplayCollectionEvent());
        }
        SkinSetting current = Obdevel.Game.User.SkinSelected;
        if(current != null)
        {
            // Converts the list position to a page by adding one for the random cell; if IndexOf
            // returns -1 the result is 0, the random page.
            _index = Obdevel.Game.Data.m_skins.IndexOf(current) + 1;
        }
        else
        {
            _index = 0;
        }
        
        UpdateAlert();
	}

    void OnEnable()
    {
        // Before the first build there are no cells, so re-enabling only resyncs to the scroller's
        // page after that.
        if(_init)
        {
            UpdateCurrent(m_horizontalScrollSnap.CurrentPage);
        }
    }

    void OnDestroy()
    {
        if(m_root != null)
        {
            // UpdateAlert treats -1 as no new skin, so leaving the screen clears the alert; the
            // event is then published so handlers such as HandleEvent read the new value.
            Obdevel.Game.User.m_newSkin = -1;
            NotificationSystem.Publish(new DisplayCollectionEvent());
        }
    }

    /// <summary>
    /// Refreshes the alert badge whenever a DisplayCollectionEvent is handled, including the ones
    /// Start and OnDestroy publish.
    /// </summary>
    public void HandleEvent(DisplayCollectionEvent p_event)
    {
        UpdateAlert();
    }

    public void SelectSkin()
    {
        // Page 0 has no skin, so skin stays null and random selection is turned on.
        SkinSetting skin = _index > 0 ? Obdevel.Game.Data.m_skins[_index - 1] : null;
        if (skin == null)
        {
            Obdevel.Game.User.m_randomSelection = true;
        }
        else
        {
            // An unowned skin leaves the current selection untouched, yet the event is still
            // published with that skin and the game scene still loads.
            if(Obdevel.Game.User.m_skins.Contains(skin.m_id))
            {
                Obdevel.Game.User.m_randomSelection = false;
                Obdevel.Game.User.m_skinSelected = skin.m_id;
            }
        }

        NotificationSystem.Publish(new SkinSelectionEvent(skin, true));

        SceneSystem.Load("SceneGame");
    }

    public void Unlock()
    {
        // Expects _index above 0, since the random page has no skin.
        SkinSetting skin = Obdevel.Game.Data.m_skins[_index - 1];
        GiftSystem.UnlockPromoteSkin(skin);
    }

    public void Pay()
    {
        SkinSetting skin = Obdevel.Game.Data.m_skins[_index - 1];
        // Owned skins are not bought again; the store product id is the skin id as text, for
        // example id 7 gives "7".
        if (!Obdevel.Game.User.m_skins.Contains(skin.m_id))
        {
            NotificationSystem.Publish(new BuyProductEvent("Collection"));
            IAPSystem.BuyProduct(skin.m_id.ToString());
        }
    }

    public void PayCurrency()
    {
        SkinSetting skin = Obdevel.Game.Data.m_skins[_index - 1];
        // Needs an unowned skin and enough currency: with 500 and a price of 300 the balance
        // becomes 200, while a price of 600 does nothing.
        if (!Obdevel.Game.User.m_skins.Contains(skin.m_id) && Obdevel.Game.User.m_currency >= skin.m_currencyPrice)
        {
            // Records the id at most once.
            if (!Obdevel.Game.User.m_animationSkinUnlocked.Contains(skin.m_id))
            {
                Obdevel.Game.User.m_animationSkinUnlocked.Add(skin.m_id);
            }
            Obdevel.Game.User.m_currency -= skin.m_currencyPrice;

            // CurrencyUpdateEvent signals the new balance; PurchaseCurrencyEvent carries the skin
            // id and the "Collection" source.
            NotificationSystem.Publish(new CurrencyUpdateEvent());
            NotificationSystem.Publish(new PurchaseCurrencyEvent(skin.m_id.ToString(), "Collection"));

            SceneSystem.Load("SceneGame");
        }
    }

    private void UpdateAlert()
    {
        if (m_alert != null)
        {
            // m_newSkin holds the id of the skin flagged as new, and any negative value means
            // none.
            m_alert.SetActive(Obdevel.Game.User.m_newSkin >= 0);
        }
    }

    private void UpdateDisplay()
    {
        if(m_root != null)
        {
            // Clears earlier cells so a rebuild does not add a second set after the first.
            for(int i = m_root.childCount - 1; i >= 0; --i)
            {
                Destroy(m_root.GetChild(i).gameObject);
            }

            // The random cell is added first so it becomes page 0, ahead of the skin cells in list
            // order.
            GameObject godRandom = Instantiate(m_prefabRandom);
            m_horizontalScrollSnap.AddChild(godRandom);
            
            for (int i = 0; i < Obdevel.Game.Data.m_skins.Count; i++)
            {
                SkinSetting skin = Obdevel.Game.Data.m_skins[i];

                // Cells start empty; UpdateCurrent fills them through SetSetting, and only near
                // the visible page.
                GameObject go = Instantiate(m_prefabCell);
                go.transform.localPosition = Vector3.zero;

                m_horizontalScrollSnap.AddChild(go);
            }

            // Recomputes page stops and content width once all cells are in, since AddChild alone
            // does not.
            m_horizontalScrollSnap.RefreshPos();
        }
    }
	
    private void Update()
    {
        if (m_root != null)
        {
            if (!_init)
            {
                // Set before building so this branch runs once.
                _init = true;
                UpdateDisplay();

                // Jumps straight to the selected page, without easing, and fills the panels for
                // it.
                m_horizontalScrollSnap.GoToScreen(_index);
                UpdateCurrent(_index);
            }
            else if (_index != m_horizontalScrollSnap.CurrentPage)
            {
                // After setup, any page change from dragging or snapping is picked up here, once
                // per frame.
                UpdateCurrent(m_horizontalScrollSnap.CurrentPage);
            }
        }
    }

    /// <summary>
    /// Moves the screen from the page in _index to p_newIndex. The old page's cell must be shown
    /// again and nearby cells refreshed before _index is overwritten, which fixes the order of the
    /// steps.
    /// </summary>
    private void UpdateCurrent(int p_newIndex)
    {
        if (m_root != null)
        {
            AudioSystem.PlaySFX("UIScrollStep");

            // A skin page hides its cell while that skin is in m_display, so leaving it shows the
            // cell again; for the random page its Image is re-enabled instead.
            if(_index > 0)
            {
                m_root.GetChild(_index).GetComponent<SkinSettingDisplay>().Hide(false);
            }
            else
            {
                m_root.GetChild(0).GetComponentInChildren<Image>().enabled = true;
            }

            // Fills cells from 10 pages before to 9 pages after the old page, skipping page 0 and
            // pages past the last child. For old page 15 that is cells 5 to 24, each given
            // m_skins[i - 1]. m_root's children must be in page order.
            for(int i = _index - 10; i < _index + 10; i++)
            {
                if(i > 0 && i < m_root.childCount)
                {
                    SkinSetting skin = Obdevel.Game.Data.m_skins[i - 1];

                    SkinSettingDisplay display = m_root.GetChild(i).GetComponent<SkinSettingDisplay>();
                    if(display != null)
                    {
                        display.SetSetting(skin);
                    }         
                }
            }

            _index = p_newIndex;

            // Random page: only the random art and the play button stay visible, the random cell's
            // own image is hidden and the animation replays.
            if(_index == 0)
            {
                m_random.SetActive(true);
                m_display.gameObject.SetActive(false);
                m_root.GetChild(0).GetComponentInChildren<Image>().enabled = false;
                m_locked.SetActive(false);
                m_lockedFacebook.SetActive(false);
                m_lockedGame.SetActive(false);
                m_lockedPay.SetActive(false);
                m_play.SetActive(true);
                m_share.SetActive(false);
                m_shareLocked.SetActive(false);

                if(m_animationRandom != null)
                {
                    m_animationRandom.Rewind();
                    m_animationRandom.Play();
                }
            }
            else
            {
                m_random.SetActive(false);
                m_display.gameObject.SetActive(true);
                // The selected cell hides its own skin so it is not drawn twice beside the large
                // preview.
                m_root.GetChild(_index).GetComponent<SkinSettingDisplay>().Hide(true);

                SkinSetting skin = Obdevel.Game.Data.m_skins[_index - 1];

                if (m_new != null)
                {
                    // Marks the skin whose id matches the user's new-skin id.
                    m_new.SetActive(skin.m_id == Obdevel.Game.User.m_newSkin);
                }

                m_display.SetSetting(skin);

                // Ownership drives the panels below: owned skins show play and share, unowned ones
                // show the lock panel that matches their availability.
                bool owned = Obdevel.Game.User.m_skins.Contains(skin.m_id);

                m_locked.SetActive(!owned && skin.m_availability == Availability.Special);
                m_lockedFacebook.SetActive(!owned && skin.m_availability == Availability.Facebook);
                m_lockedGame.SetActive(!owned && (skin.m_availability == Availability.PromotedGame || skin.m_availability == Availability.RateGame));
                // Pay, PayCurrency and MiniGame skins share one paid lock panel.
                m_lockedPay.SetActive(!owned && (skin.m_availability == Availability.Pay || skin.m_availability == Availability.PayCurrency || skin.m_availability == Availability.MiniGame));
                if (m_lockedPayCurrency != null)
                {
                    // The currency option appears only for PayCurrency skins with a positive
                    // price.
                    m_lockedPayCurrency.SetActive(!owned && skin.m_availability == Availability.PayCurrency && skin.m_currencyPrice > 0);
                }
                if (m_buttonPayCurrency != null)
                {
                    // Enabled only when the balance covers the price, the same test PayCurrency
                    // makes.
                    m_buttonPayCurrency.SetEnable(Obdevel.Game.User.m_currency >= skin.m_currencyPrice);
                }
                m_play.SetActive(owned);
                m_share.SetActive(owned);
                m_shareLocked.SetActive(!owned);
                m_special.SetActive(!owned && skin.m_availability == Availability.Special);
                m_infoDownloadGame.SetActive(!owned && skin.m_availability == Availability.PromotedGame);
                m_infoRateGame.SetActive(!owned && skin.m_availability == Availability.RateGame);
                m_infoFacebook.SetActive(!owned && skin.m_availability == Availability.Facebook);

                // These badges depend on the skin id alone, not on ownership.
                m_doubleMinigame.SetActive(skin.m_id == (int)SpecialSkin.DoubleMinigame);
                m_doubleCurrency.SetActive(skin.m_id == (int)SpecialSkin.DoubleCurrency);

                // Price texts are filled for these availabilities even for owned skins.
                if (skin.m_availability == Availability.Pay || skin.m_availability == Availability.PayCurrency || skin.m_availability == Availability.MiniGame)
                {
                    m_lockedPrice.text = IAPSystem.Price(skin.m_id.ToString());
                }

                if (skin.m_availability == Availability.PayCurrency)
                {
                    m_lockedCurrencyPrice.text = Obdevel.Utils.FormatNumber(skin.m_currencyPrice);
                }

                if(skin.m_icon != null)
                {
                    m_lockedGameIcon.sprite = skin.m_icon;
                }
            }
        }
    }
}
