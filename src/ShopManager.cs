/*
 * Runs the shop screen: a gallery of items shown one at a time through ItemCameraController,
 * upgrade bars with priced levels, and consumables bought in counts. LoadPrefs restores purchases,
 * levels, counts and the selected item from PlayerPrefs. Each buy checks and spends money through
 * GameManager, writes the new value back to PlayerPrefs, reports to AnalyticsWizard and calls
 * RefreshGallery, which redraws the name, price, camera, buttons and every slot. A failed buy
 * opens the no-money panel.
 */
using PoliceSniper;
using UnityEngine;
using UnityEngine.UI;


public class ShopManager : MonoBehaviour
{
    [SerializeField]
    private Consumable[] consumables;
    [SerializeField]
    public UpgradeBars[] upgradeBars;

    [SerializeField]
    public Item[] items;

    [SerializeField]
    private int currentViewedItem;
    [SerializeField]
    private int currentSelectedItem;

    [SerializeField]
    private ItemCameraController itemCameraController;

    [SerializeField]
    private Text itemName;

    [SerializeField]
    private Text itemPrice;

    [SerializeField]
    private GameObject buyButton;

    [SerializeField]
    private GameObject closeButton;

    [SerializeField]
    private GameObject noMoney;

    [SerializeField]
    private int maximumUpgradeLvl = 10;

    [SerializeField]
    private int maxItems = 6;

    private void Start()
    {
        LoadPrefs();
        RefreshGallery();
        GADFullScreen.Instance.SetGameSceneFlag(true);
    }

    private void LoadPrefs()
    {
        int upgradesCount = upgradeBars.Length;
        for (int i = 0; i < items.Length; i++)
        {
            // Item 0 counts as bought when no key is stored; the rest start unbought.
            if (i != 0)
            {
                items[i].isBought = PlayerPrefs.GetInt("ItemBuyed" + i, 0) > 0;
            }
            else
            {
                items[0].isBought = PlayerPrefs.GetInt("ItemBuyed" + 0, 1) > 0;
            }
            // Upgrade levels come from Upgrade plus the bar index and do not depend on i.
            for (int upg = 0; upg < upgradesCount; upg++)
            {
                upgradeBars[upg].curLvl = PlayerPrefs.GetInt("Upgrade" + upg, 0);
            }
        }
        for (int con = 0; con < consumables.Length; con++)
        {
            consumables[con].count = PlayerPrefs.GetInt("consumables" + con, 0);
        }

        // currentViewedItem is not stored, so the gallery opens on its serialized index.
        currentSelectedItem = PlayerPrefs.GetInt("selectedItem", 0);
        RefreshGallery();
    }

    public void ShowNoMoney(bool isActive)
    {
        noMoney.SetActive(isActive);
        // Opening the panel reports a no-money event; closing it reports a shop tap and the shop
        // window.
        if (isActive)
        {
            AnalyticsWizard.Instance.NoMoney();
            AnalyticsWizardOpenWindow.Instance.NoMoneyWindow();
        }
        else
        {
            AnalyticsWizard.Instance.TapShop();
            AnalyticsWizardOpenWindow.Instance.ShopWindow();
        }
    }

    public void UpgradeLevelUp(int id)
    {
        int count = upgradeBars[id].curLvl;

        // upgradePrices needs at least maximumUpgradeLvl entries, because levels 0 to
        // maximumUpgradeLvl - 1 index it.
        if (count >= maximumUpgradeLvl)
        {
            return;
        }

        int price = upgradeBars[id].upgradePrices[count];

        if (GameManager.instance.CheckMoney(price))
        {
            GameManager.instance.SpentMoney(price);
            // The array element is changed in place; changing a local copy of the struct would not
            // persist.
            upgradeBars[id].curLvl++;
            PlayerPrefs.SetInt("Upgrade" + id, upgradeBars[id].curLvl);
            RefreshGallery();
            // The float cast keeps the progress fraction from integer division. Example: reaching
            // level 4 of 10 reports 0.4.
            AnalyticsWizard.Instance.BuyUpgrade(1, id + 1,(float)upgradeBars[id].curLvl / maximumUpgradeLvl);
        }
        else
        {
            ShowNoMoney(true);
        }
    }

    public void BuyItem()
    {
        if (GameManager.instance.CheckMoney(items[currentViewedItem].price))
        {
            GameManager.instance.SpentMoney(items[currentViewedItem].price);
            PlayerPrefs.SetInt("ItemBuyed" + currentViewedItem, 1);
            items[currentViewedItem].isBought = true;
            // SelectItem makes the newly bought item current and saves it as selectedItem.
            SelectItem();
            RefreshGallery();
            AnalyticsWizard.Instance.BuyItem(1, currentViewedItem + 1);
        }
        else
        {
            ShowNoMoney(true);
        }
    }

    public void BuyConsumable(int id)
    {
        if (GameManager.instance.CheckMoney(consumables[id].price))
        {
            GameManager.instance.SpentMoney(consumables[id].price);
            consumables[id].count++;
            PlayerPrefs.SetInt("consumables" + id, consumables[id].count);
            RefreshGallery();
            // Analytics category 2 marks consumables and 1 marks items and upgrades, with ids
            // counted from 1.
            AnalyticsWizard.Instance.BuyItem(2, id + 1);
        }
        else
        {
            ShowNoMoney(true);
        }
    }

    public void SelectItem()
    {
        currentSelectedItem = currentViewedItem;
        PlayerPrefs.SetInt("selectedItem", currentSelectedItem);
        RefreshGallery();
    }

    public void NextItem()
    {
        currentViewedItem++;
        // Wrapping uses maxItems, not items.Length, so maxItems must not exceed the array. Example
        // with 6: moving next from 5 gives 0.
        if (currentViewedItem > maxItems - 1)
        {
            currentViewedItem = 0;
        }
        // Browsing onto a bought item also selects it.
        if (items[currentViewedItem].isBought)
        {
            SelectItem();
        }
        RefreshGallery();
    }

    public void PreviousItem()
    {
        currentViewedItem--;
        // Example with maxItems 6: moving back from 0 gives 5.
        if (currentViewedItem < 0)
        {
            currentViewedItem = maxItems - 1;
        }
        if (items[currentViewedItem].isBought)
        {
            SelectItem();
        }
        RefreshGallery();
    }
    public void RefreshGallery()
    {
        itemName.text = items[currentViewedItem].name;
        itemPrice.text = items[currentViewedItem].price.ToString();

        itemCameraController.LookAtItem(currentViewedItem);

        ActivateCorrectButton();

        for (int i = 0; i < upgradeBars.Length; i++)
        {
            // u is a copy of the struct, which is enough because it is only read here.
            UpgradeBars u = upgradeBars[i];

            u.slot.SetSlot(u.curLvl, u.GetPrice(), u.name);
            if (u.curLvl >= maximumUpgradeLvl)
            {
                u.slot.upgradeButton.SetActive(false);
            }
            else
            {
                u.slot.upgradeButton.SetActive(true);
            }
        }

        for (int i = 0; i < consumables.Length; i++)
        {
            consumables[i].slot.SetInfo(consumables[i].count, consumables[i].price, consumables[i].name);
        }
    }

    private void ActivateCorrectButton()
    {
        if (items[currentViewedItem].isBought)
        {
            buyButton.SetActive(false);
            closeButton.SetActive(false);
        }
        else
        {
            closeButton.SetActive(true);
            // Items unlock in order: an unbought item can be bought only when the one before it is
            // owned. Item 0 has none before it, so its buy button keeps its current state.
            if (currentViewedItem - 1 >= 0)
            {
                buyButton.SetActive(items[currentViewedItem - 1].isBought);
            }
        }
    }

    /// <summary>
    /// One upgrade track: curLvl is its level and also the index of its next price.
    /// </summary>
    [System.Serializable]
    public struct UpgradeBars
    {
        public string name;
        public int curLvl;
        public int minLvl;
        public UpgradeSlot slot;

        public int[] upgradePrices;
        

        public int GetPrice()
        {
            // Shows what UpgradeLevelUp charges: with 10 prices, levels 0 to 9 show their price and
            // level 10 and above show 0.
            if (curLvl < upgradePrices.Length)
            {
                return upgradePrices[curLvl];
            }
            else
            {
                return 0;
            }
            
        }
    }

    /// <summary>
    /// A consumable whose count is stored under consumables plus its index.
    /// </summary>
    [System.Serializable]
    public struct Consumable
    {
        public string name;
        public int price;
        public int count;
        public ConsumableSlot slot;
    }

    /// <summary>
    /// An item whose isBought flag is stored under ItemBuyed plus its index.
    /// </summary>
    [System.Serializable]
    public struct Item
    {
        public Texture  Texture;
        public string   name;
        public int      price;
        public bool     isBought;
    }
}
