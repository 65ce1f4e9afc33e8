/*
 * Asset wrapping the element list read from the downloaded database bundle.
 */
using System.Collections.Generic;
using UnityEngine;

public class CharacterElementHolder : ScriptableObject
{
	public List<CharacterElement> content;
}
