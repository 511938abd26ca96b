/*
 * Fills one shop slot's three text fields with the count, price and name that the caller passes.
 */
using UnityEngine;
using UnityEngine.UI;

public class ConsumableSlot : MonoBehaviour
{
    [SerializeField]
    private Text countText;

    [SerializeField]
    private Text consumableName;

    [SerializeField]
    private Text priceText;

    public void SetInfo(int count, int newPrice, string newName)
    {
        priceText.text = newPrice.ToString();
        countText.text = count.ToString();
        consumableName.text = newName;
    }
}
