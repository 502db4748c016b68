/*
 * Drives one gallery entry. It shows the price, unlocks when a card for its id is saved or the
 * item is free, and buys with coins or a rewarded video. All items share static events, so one
 * gold purchase reruns every item's price, buy and unlock checks. Selecting a gold item makes the
 * other gold items fade out their highlight. Selection saves the id as the current balloon and
 * switches from the gallery to the challenges panel.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class GalleryItem : MonoBehaviour
{
    public delegate void OnSelectGoldBuyable1();
    public static event OnSelectGoldBuyable1 onSelectGoldBuyable1;

    public delegate void OnBuyGoldItem();
    public static event OnBuyGoldItem onBuyGoldItem;

    [Header("Item values")]
    [SerializeField] ItemType type;
    [SerializeField] int id, price;
    [SerializeField] GameObject Panel;
    bool _bIsUnlocked;

    [Header("UI")]
    [SerializeField] Image _selectImage, _unlockImage;
    [SerializeField] Image _priceImage;
    [SerializeField] Text _priceText;
    [SerializeField] Button _buyButton;

    enum ItemType
    {
        GoldBuyable1, VideoUnlockable
    }

    void Start()
    {
        // Only gold items subscribe to the deselect event.
        switch (type)
        {
            case ItemType.GoldBuyable1:
                onSelectGoldBuyable1 += () => { Deselect(); };
                break;
        }

        CheckPrice();
        CheckBuyable();
        CheckUnlock();
        CheckSelect();

        // These handlers are added after the first checks run, so later purchases refresh this
        // item against the new coin balance.
        onBuyGoldItem += CheckPrice;
        onBuyGoldItem += CheckBuyable;
        onBuyGoldItem += CheckUnlock;
        onBuyGoldItem += CheckSelect;
    }

    void CheckPrice()
    {
        // A price below 1 marks the item as free: the price label is hidden and CheckUnlock
        // unlocks gold items without a card.
        if (price < 1)
        {
            if (_priceImage) _priceImage.enabled = false;
            if (_priceText) _priceText.enabled = false;
        }
        else if (_priceText)
            _priceText.text = price.ToString();

    }

    void CheckUnlock()
    {
        switch (type)
        {
            case ItemType.GoldBuyable1:
                if (SaveItems.GetCards(id) > 0 || price<1)
                {
                    Unlock();
                }
                break;
            case ItemType.VideoUnlockable:
                if (SaveItems.GetCards(id) > 0)
                {
                    Unlock();
                }
                break;
        }
    }

    void CheckSelect()
    {
        if (_selectImage && PlayerPrefsData.GetBalloon() == id) _selectImage.DOFade(1, .25f);
    }

    void CheckBuyable()
    {
        if (_buyButton)
        {
            // Turning off the Button component blocks clicks while coins are below the price, for
            // example a price of 50 with 30 coins.
            _buyButton.enabled = price <= PlayerPrefsData.GetCoins();
        }
    }

    public void Buy()
    {
        switch (type)
        {
            // Coins are spent and the card is saved before Unlock and Select, because Select
            // returns early on a locked item; MakeChecks then refreshes every item.
            case ItemType.GoldBuyable1:
                CoinsController.UseCoin(price);
                SaveItems.AddCards(id, 1);
                FacebookManager.RegisterUnlockedBottle(id.ToString());
                Unlock();
                Select();
                MakeChecks();
                break;
            case ItemType.VideoUnlockable:
                // Ids 1 to 4 each map to their own reward type, and any other id shows no video.
                // Nothing here unlocks the item; it unlocks on a later check once a card for the
                // id is saved.
                switch (id)
                {
                    case 1:
                        AdsManager.Instance.ShowRewardBasedVideo(AdsManager.rewardType.truck1);
                        break;
                    case 2:
                        AdsManager.Instance.ShowRewardBasedVideo(AdsManager.rewardType.truck2);
                        break;
                    case 3:
                        AdsManager.Instance.ShowRewardBasedVideo(AdsManager.rewardType.truck3);
                        break;
                    case 4:
                        AdsManager.Instance.ShowRewardBasedVideo(AdsManager.rewardType.truck4);
                        break;
                }
                break;
        }
    }

    public static void MakeChecks()
    {
        if (onBuyGoldItem != null) onBuyGoldItem();
    }

    public void BuyWithVideo(AdsManager.rewardType type)
    {
        AdsManager.Instance.ShowRewardBasedVideo(type);
    }

    void Unlock()
    {
        // Runs only once; later calls return early, so the repeated event-driven checks can call
        // it again without effect.
        if (_bIsUnlocked) return;

        _bIsUnlocked = true;

        if (_unlockImage)
        {
            _unlockImage.gameObject.SetActive(false);
        }

        if (_priceImage) _priceImage.enabled = false;
        if (_priceText) _priceText.enabled = false;
        if (_buyButton) _buyButton.gameObject.SetActive(false);
    }   

    public void Select()
    {
        if (!_bIsUnlocked) return;

        PlayerPrefsData.SaveBalloon(id);
        InterfaceController.Instance.ShowPanel(InterfaceController.Panels.Gallery, false);
        InterfaceController.Instance.ShowPanel(InterfaceController.Panels.Challenges, true);
        Panel.SetActive(false);

        // The deselect event fires only when this item has a select image.
        if (_selectImage)
        {
            _selectImage.DOFade(1, .25f);
            if (onSelectGoldBuyable1 != null) onSelectGoldBuyable1();
        }
    }

    void Deselect()
    {
        switch (type)
        {
            case ItemType.GoldBuyable1:
                // Keeps the highlight on the item whose id matches the saved balloon, including
                // the one just selected.
                if (PlayerPrefsData.GetBalloon() != id && _selectImage) _selectImage.DOFade(0, .25f);
                break;
        }
    }

    public static void Check()
    {
        if (onBuyGoldItem != null) onBuyGoldItem();
    }
}
