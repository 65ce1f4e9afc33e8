/*
 * Serializable audio settings: crossfade defaults and volumes for soundtrack and effects.
 */
using System;

[Serializable]
public class AudioOptions
{
	public float defaultCrossfadeOSTChange = 0.5f;
	public float defaultCrossfadeOSTVolume = 0.5f;
	
	public float ostVolume = 1.0f;
	public float sfxVolume = 1.0f;
}
