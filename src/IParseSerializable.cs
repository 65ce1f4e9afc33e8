/*
 * Converts an object to and from a Parse ParseObject for a named table.
 */
using UnityEngine;

using Parse;

public interface IParseSerializable
{
	ParseObject ToParseObject(string tableName);
	void FromParseObject(ParseObject sourceObject);
}
