/*
 * Writes one upgrade row's level, price and name into three UI texts, and keeps its upgrade button
 * public for other code.
 */
using UnityEngine;
using UnityEngine.UI;

public class UpgradeSlot : MonoBehaviour
{
    [SerializeField]
    private Text levelText;

    [SerializeField]
    private Text upgradeName;

    [SerializeField]
    private Text priceText;

    public GameObject upgradeButton;

    /// <summary>
    /// Values are shown as given, with no formatting.
    /// </summary>
    public void SetSlot(int level, int price, string name)
    {
        // Plain ToString adds no group separators, so a price of 1200 shows as "1200".
        levelText.text = level.ToString();
        priceText.text = price.ToString();
        upgradeName.text = name;
    }
}
