/// <summary>
/// Holds one character's store entry, namely name, id, price text and purchase state, each as a
/// plain get/set property over its own private field.
/// </summary>
public class CharacterInfoClass
{
    string skuName;
    string skuID;
    string characterPrice;
    bool characterPurchase;

    public string name
    {
        get
        {
            return skuName;
        }
        set
        {
            skuName = value;
        }
    }

    public string id
    {
        get
        {
            return skuID;
        }
        set
        {
            skuID = value;
        }
    }

    public string price
    {
        get
        {
            return characterPrice;
        }
        set
        {
            characterPrice = value;
        }
    }

    public bool isPurchase
    {
        get
        {
            return characterPurchase;
        }
        set
        {
            characterPurchase = value;
        }
    }
}
