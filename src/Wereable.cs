/*
 * Shows one shop item's price and description, then marks it as owned when PlayerPrefs holds a
 * positive count for it. Start calls UpdateData, which writes the price label, fills the title
 * through SetName, then replaces the label with "Owned" and sets price to 0 for owned items.
 */
using UnityEngine;
using UnityEngine.UI;

public class Wereable : MonoBehaviour
{
    public enum itemsName { pumpkinMask, warriorMask, cyborgMark, noAvailable }
    public itemsName itemName;

    public int price;

    //CACHE
    [SerializeField]
    private Text _title, _price;

    //PRIVATE
    private int amount;

    private void Start()
    {
        UpdateData();
    }

    public void UpdateData()
    {
        _price.text = "$ " + price;
        SetName();

        // The key is the enum value's name, such as "warriorMask"; a key that was never saved
        // reads as 0, so the item stays priced.
        amount = PlayerPrefs.GetInt(itemName.ToString());       
        if (amount > 0) {
            _price.text = "Owned";
            price = 0;
        }        
    }

    private void SetName()
    {
        switch (itemName)
        {
            case itemsName.pumpkinMask:
                _title.text = "Pumpkin Mask:";
                _title.text += "\n\n";
                _title.text += "Spooky, the enemies still attack you, but they will do it with fear.";
                break;
            case itemsName.warriorMask:
                _title.text = "Warrior Mask";
                _title.text += "\n\n";
                _title.text += "The strength of your ancestors concentrated on this single item.";
                break;
            case itemsName.cyborgMark:
                _title.text = "Cyborg Mask";
                _title.text += "\n\n";
                _title.text += "Magic of a distant future, lets you see in the dark.";
                break;
            case itemsName.noAvailable:
                _title.text = "Coming soon!";
                _title.text += "\n\n";
                _title.text += "This item will be available in the next update.";
                // Only the placeholder entry is made unclickable, and this needs a Button on the
                // same GameObject.
                GetComponent<Button>().interactable = false;
                break;
        }
    }
}
