/*
 * Store button for one product. On Awake it registers itself with StoreController under ItemName;
 * a click starts a purchase, and Initialize shows the price once the store list arrives.
 */
using UnityEngine;

public class Button_Store_BuyItem : DisableableButton 
{
    public string ItemName;
    public bool IsConsumable;
    public UILabel PriceLabel;
    public UISprite PriceHolder;

    void Awake()
    {
        // Dictionary.Add throws if two buttons share an ItemName.
        Vallarix.Instance.StoreController.ItemButtons.Add(ItemName, this);
    }

    void OnClick()
    {
        Vallarix.Instance.StoreController.PurchaseItem(ItemName, IsConsumable);
    }

    public void Initialize(string price)
    {
        PriceLabel.text = price;
        // Widens the price background to the text width plus 16 pixels of padding.
        PriceHolder.width = PriceLabel.width + 16;
    }
}
