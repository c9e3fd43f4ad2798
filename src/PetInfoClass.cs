/// <summary>
/// Holds one pet's name, id, level and whether it is purchased; each property only reads or writes
/// its own field with no checks, so the level is kept as text and null or any string is accepted.
/// </summary>
public class PetInfoClass
{
    string skuName;
    string skuID;
    string petLevel;
    bool petPurchase;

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

    public string level
    {
        get
        {
            return petLevel;
        }
        set
        {
            petLevel = value;
        }
    }

    public bool isPurchase
    {
        get
        {
            return petPurchase;
        }
        set
        {
            petPurchase = value;
        }
    }
}
