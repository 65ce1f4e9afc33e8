/// <summary>
/// Holds one item's data in public fields so it can be serialized; the raw integers type and
/// priceValue are read back as the ItemType and PriceType enums through the two properties.
/// </summary>
[System.Serializable]
public class BaseItem
{
	public string id;

	public string spriteName;

	public string itemName;

	public string itemDescription;

	public int price;

	public int priceValue;

	public int itemMultiplyer;

	public float itemSpeed;

	public int medalsRequired;

	public int currAmount;

	public bool isSilver;

	public bool isGold;

	public bool isHealth;

	public bool isEnergy;

	public int reserved;

	public PlayerCloth cloth;

	public CharacterElement helmet;

	public CharacterElement sword;

	public CharacterElement shield;

	public Ability ability;

	public bool isHidden;

	public bool isUnlockFullVersion;

	public bool isNew;

	public int sortingValue;

	public int type = 1;

	/// <summary>
	/// The default is the literal text "null", not a null reference.
	/// </summary>
	public string groupId = "null";

	public System.Collections.Generic.List<string> itemsInPack = new System.Collections.Generic.List<string>();

	public string sfx = string.Empty;

	public string whooshSFX = string.Empty;

	public string hitEffect = string.Empty;

	public string itemType = string.Empty;

	public string unlockedAfterEnemyName = string.Empty;

	public ItemType ItemType
	{
		get
		{
			// The cast does no range check, so a number with no matching enum member still
			// converts.
			return (ItemType)this.type;
		}
	}

	public PriceType PriceType
	{
		get
		{
			return (PriceType)this.priceValue;
		}
	}

	public BaseItem()
	{
	}
}
