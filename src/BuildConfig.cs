/*
 * Plain data holders: BuildStatistic keeps run counters and identifying strings, and BuildConfig
 * keeps the level list, volume switches and other build settings. Fields start at zero, true or
 * empty strings, and a BuildConfig can be rebuilt from another instance.
 */
using System.Collections.Generic;

public class BuildStatistic {
	public float runTimeOverall = 0;
	public int buildRunCount = 0;
	public int buildUpdateCount = 0;
	
	public string UID = string.Empty;
	public string buildCreated = string.Empty;
	public string currentProfileName = string.Empty;
	
	public BuildStatistic () {}
}

public class BuildConfig {
	
	public List<string> levels = new List<string>();
	public bool isVolume = true;
	public bool isSoundVolume = true;
	public bool isMusicVolume = true;
	public int enemySortType = 0;
	public float curSoundVolume = 0;
	public float curMusicVolume = 0;
	public float curVolume = 0;
	public string rootPointName = string.Empty;
	public string rootPoint2DName = string.Empty;
	public bool isGraphicModuleEnabled = true;
	public string firstLevelID = string.Empty;
	public bool beta = false;
	
		
	/// <summary>
	/// Конструктор по-умолчанию
	/// </summary>
	public BuildConfig () {}
	
	/// <summary>
	/// Конструктор - копировщик
	/// </summary>
	/// <param name="conf">
	/// обьект, который будет скопирован
	/// <see cref="BuildConfig"/>
	/// </param>
	public BuildConfig (BuildConfig conf) {
		// Copies only the volume, graphics, level and beta settings, so enemySortType, both root
		// point names and firstLevelID keep their defaults. A null conf throws
		// NullReferenceException.
		curSoundVolume = conf.curSoundVolume;
		curMusicVolume = conf.curMusicVolume;
		curVolume = conf.curVolume;
		
		isVolume = conf.isVolume;
		isSoundVolume = conf.isSoundVolume;
		isMusicVolume = conf.isMusicVolume;
		
		isGraphicModuleEnabled = conf.isGraphicModuleEnabled;
		
		// The list is shared rather than copied, so later edits through either config show in
		// both.
		levels = conf.levels;
		beta = conf.beta;
	}
}
