/*
 * Describes one tournament definition (type, name, dates, stage count, prices and awards) and maps
 * it to and from storage dictionaries. Deserialize fills missing fields with defaults and parses
 * the price and award fields from JSON strings into enum-keyed amount dictionaries. Serialize
 * writes a subset of these fields back.
 */
using System;
using System.Collections.Generic;

public class TournamentInfo : IDataStorageSerializable
{
    public enum AwardType
    {
        Undefined,
        Silver,
        Gold,
        Medals,
    }

    public enum PriceType
    {
        Undefined,
        Silver,
        Gold
    }

	public TournamentInfo ()
	{
		Uid = string.Empty;
		Type = TournamentType.Undefined;
		Name = string.Empty;
        Price = new Dictionary<PriceType, int>();
        Awards = new Dictionary<AwardType, int>();
	}

	// Public properties
	public string Uid
	{
		get;
		set;
	}

	public TournamentType Type
	{
		get;
		set;
	}

	public string Name
	{
		get;
		set;
	}

    public int StagesCount
    {
        get;
        set;
    }

	public DateTime StartDate
	{
		get;
		set;
	}

	public DateTime EndDate
	{
		get;
		set;
	}

    public Dictionary<PriceType, int> Price
    {
        get;
        private set;
    }

    public Dictionary<AwardType, int> Awards
    {
        get;
        private set;
    }

	// IDataStorageSerializable implementation
    public IDictionary<string, object> Serialize()
    {
		IDictionary<string, object> result = new Dictionary<string, object>();    
		result.Add("uid", Uid);
		result.Add ("type", Type);
		result.Add("name", Name);    
		result.Add("price", Price);    
		result.Add("startDate", StartDate);    
		result.Add("endDate", EndDate);    
		return result;
	}
	
	public void Deserialize(IDictionary<string, object> sourceObject)
	{
		if(sourceObject == null)
		{
			throw new ArgumentNullException("sourceObject is null");
		}
		
		// Missing keys fall back per field: null uid, Undefined type, empty name, the current
		// local time for both dates, and -1 stage count.
		Uid = sourceObject.ContainsKey ("uid") ? Convert.ToString (sourceObject ["uid"]) : null;
		// Type names match case-insensitively, so "global" parses to TournamentType.Global; an
		// unknown name makes Enum.Parse throw.
		Type = sourceObject.ContainsKey("type") ? (TournamentType)Enum.Parse(typeof(TournamentType), sourceObject["type"].ToString(), true) : TournamentType.Undefined;
		Name = sourceObject.ContainsKey("name") ? sourceObject["name"].ToString(): string.Empty;
		StartDate = sourceObject.ContainsKey ("startDate") ? Convert.ToDateTime (sourceObject ["startDate"]) : DateTime.Now;
        EndDate = sourceObject.ContainsKey("endDate") ? Convert.ToDateTime(sourceObject["endDate"]) : DateTime.Now;
        StagesCount = sourceObject.ContainsKey("stageCount") ? Convert.ToInt32(sourceObject["stageCount"]) : -1;

        // Price and Awards are cleared first so that reusing one instance does not merge old
        // entries with new ones.
        Price.Clear();
        if (sourceObject.ContainsKey("price"))
        {
            // The stored value must be a JSON string. Every key of every element in its list
            // becomes a price type, so an element {"gold":50} adds Gold → 50. Repeating a type
            // across elements makes Dictionary.Add throw.
            var priceObj = new JSONObject((string)sourceObject["price"]);
            foreach (var p in priceObj.list)
            {
                foreach (var key in p.keys)
                {
                    var priceType = (PriceType)Enum.Parse(typeof(PriceType), key, true);
                    var priceValue = int.Parse(p[key].ToString());
                    Price.Add(priceType, priceValue);
                }
            }
        }

        Awards.Clear();
        // Awards come from the "award" key and use the same format, with AwardType names that also
        // include Medals.
        if (sourceObject.ContainsKey("award"))
        {
            var priceObj = new JSONObject((string)sourceObject["award"]);
            foreach (var p in priceObj.list)
            {
                foreach (var key in p.keys)
                {
                    var priceType = (AwardType)Enum.Parse(typeof(AwardType), key, true);
                    var priceValue = int.Parse(p[key].ToString());
                    Awards.Add(priceType, priceValue);
                }
            }
        }
    }


	// Object overrided methods
	public override string ToString ()
	{
		return string.Format ("[Tournament: Uid={0}, Type={1}, Name={2}, StartDate={3}, EndDate={4}, Price={5}]", Uid, Type, Name, StartDate, EndDate, Price);
	}
}
