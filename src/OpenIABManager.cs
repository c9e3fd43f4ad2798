using UnityEngine;
using System.Collections.Generic;
using OnePF;

/// <summary>
/// Store manager over OpenIAB: sets the store up with the 30 heroes and the 8 in-app packs, shows
/// the store's hero prices and grants a hero or a pack only when the store confirms its purchase.
/// </summary>
public class OpenIABManager : MonoBehaviour
{
	string[,] CHARACTER_INFO_NAME;
	Dictionary<string, CharacterInfoClass> characterInfoDictionary;
	/* the store's details of the products, once queried */
	Inventory storeInventory;
	DataSet dataSet;
	EasySaveManager esm;
	MainScene mainScene;

	void OnEnable()
	{
		OpenIABEventManager.queryInventorySucceededEvent += OnQueryInventorySucceeded;
		OpenIABEventManager.purchaseSucceededEvent += OnPurchaseSucceeded;
		OpenIABEventManager.purchaseFailedEvent += OnPurchaseFailed;
	}

	void OnDisable()
	{
		OpenIABEventManager.queryInventorySucceededEvent -= OnQueryInventorySucceeded;
		OpenIABEventManager.purchaseSucceededEvent -= OnPurchaseSucceeded;
		OpenIABEventManager.purchaseFailedEvent -= OnPurchaseFailed;
	}

	void Start()
	{
		dataSet = GameObject.Find("DataObject").GetComponent<DataSet>();
		esm = GameObject.Find("DataObject").GetComponent<EasySaveManager>();
		mainScene = GameObject.Find("MainSceneCanvas").GetComponent<MainScene>();
		CHARACTER_INFO_NAME = CharacterSkinSets.CHARACTER_INFO_NAME;
		characterInfoDictionary = esm.getMyCharacterDictionary(esm.MY_CHARACTERS_INFOMATION);

		// Store skus are column 1 of both tables: the heroes first, then the packs.
		int heroCnt = CHARACTER_INFO_NAME.GetLength(0);
		string[] skus = new string[heroCnt + dataSet.INAPP_PRODUCT_SKU.GetLength(0)];
		for(int i = 0; i < skus.Length; i++)
		{
			skus[i] = i < heroCnt ? CHARACTER_INFO_NAME[i, 1] : dataSet.INAPP_PRODUCT_SKU[i - heroCnt, 1];
		}
		OpenIAB.queryInventory(skus);
	}

	private void OnQueryInventorySucceeded(Inventory inventory)
	{
		storeInventory = inventory;
	}

	/// <summary>
	/// The store's price for the hero; the hero's saved price while the store has none.
	/// </summary>
	public string getStoreCharacterProductPrice(string name)
	{
		for(int i = 0; i < CHARACTER_INFO_NAME.GetLength(0); i++)
		{
			if(CHARACTER_INFO_NAME[i, 0] == name && storeInventory != null && storeInventory.GetSkuDetails(CHARACTER_INFO_NAME[i, 1]) != null)
			{
				return storeInventory.GetSkuDetails(CHARACTER_INFO_NAME[i, 1]).Price;
			}
		}
		return characterInfoDictionary[name].price;
	}

	/// <summary>
	/// name is a hero name (CHARACTER_INFO_NAME column 0) or a pack name (INAPP_PRODUCT_SKU column 0).
	/// </summary>
	public void purchaseRequest(string name)
	{
		for(int i = 0; i < CHARACTER_INFO_NAME.GetLength(0); i++)
		{
			if(CHARACTER_INFO_NAME[i, 0] == name)
			{
				OpenIAB.purchaseProduct(CHARACTER_INFO_NAME[i, 1]);
			}
		}
		for(int i = 0; i < dataSet.INAPP_PRODUCT_SKU.GetLength(0); i++)
		{
			if(dataSet.INAPP_PRODUCT_SKU[i, 0] == name)
			{
				OpenIAB.purchaseProduct(dataSet.INAPP_PRODUCT_SKU[i, 1]);
			}
		}
	}

	private void OnPurchaseSucceeded(Purchase purchase)
	{
		for(int i = 0; i < CHARACTER_INFO_NAME.GetLength(0); i++)
		{
			if(CHARACTER_INFO_NAME[i, 1] == purchase.Sku)
			{
				dataSet.setInventoryCharacter(i);
				mainScene.listCharacterRefresh();
			}
		}
		for(int i = 0; i < dataSet.INAPP_PRODUCT_SKU.GetLength(0); i++)
		{
			if(dataSet.INAPP_PRODUCT_SKU[i, 1] == purchase.Sku)
			{
				if(dataSet.INAPP_PRODUCT_SKU[i, 0].StartsWith("gold"))
				{
					mainScene.setBuyInAppGold(int.Parse(dataSet.INAPP_PRODUCT_SKU[i, 3]));
				}
				else
				{
					mainScene.setBuyInAppGem(int.Parse(dataSet.INAPP_PRODUCT_SKU[i, 3]));
				}
			}
		}
	}

	// A failed or cancelled purchase changes nothing.
	private void OnPurchaseFailed(string message)
	{
		Debug.Log("purchase failed: " + message);
	}
}
