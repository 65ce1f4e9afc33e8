/*
 * Unity asset that holds an array of strings in its content field.
 */
using UnityEngine;

public class StringHolder : ScriptableObject
{
	public string[] content;
}
