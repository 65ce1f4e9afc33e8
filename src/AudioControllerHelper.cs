/*
 * Applies a configured set of audio changes when the attached toggle or button fires: global
 * volume, OST volume, a playlist switch and a track action. Awake hooks StartDoingStuff to the
 * toggle's change event, or else to the button's click event. StartDoingStuff either calls DoStuff
 * at once or defers it to the loading panel's shown or hidden events, depending on the two wait
 * flags. DoStuff then applies each enabled option, in order, through
 * GlobalDataKeeper.runtime.audioControllerWrapper. The static blockStuff flag is shared by every
 * instance; it swallows the next trigger from any of them and then clears itself.
 */
using UnityEngine;

public class AudioControllerHelper : MonoBehaviour {

	public bool waitForLoading = false;
	public bool waitForFinishLoading = false;

	public bool globalVolume = false;
	public float newGlobalVolume = 1f;
	public bool setGlobalSelfCrossfade = false;
	public float globalCrossfadeLength = 0.5f;

	public bool OSTVolume = false;
	public float newOSTVolume = 1f;
	public bool setOSTSelfCrossfade = false;
	public float OSTcrossfadeLength = 0.5f;


	public bool playlist = false;
	public string newPlaylistName = "GLOBAL";


	public bool track = false;
	public bool setTrackSelfCrossfade = false;
	public float trackCrossfadeLength = 0.5f;
	public bool random = true;
	public bool changeTrack = false;
	public bool playNew = false;
	public string newTrack;
	public enum TrackAction {PlayFromStart, ToPause, ToPlay, Pause, Stop, Next, Previous};
	public TrackAction trackAction = TrackAction.PlayFromStart;
	public static bool blockStuff = false;
	
	private UIToggle tog = null;

	/// <summary>
	/// An auto-property that starts false, so StartDoingStuff returns early until some caller sets
	/// it to true.
	/// </summary>
	public bool Enabled {get;set;}

	void Awake()
	{
		tog = GetComponent<UIToggle>();
		UIButton button = GetComponent<UIButton>();

		// The toggle takes precedence, and a disabled toggle falls through to the button. If
		// neither component is present and enabled, nothing is hooked up.
		if(tog != null && tog.enabled)
		{
			EventDelegate.Add(tog.onChange, StartDoingStuff);
		}
		else if(button != null && button.enabled)
		{
			EventDelegate.Add(button.onClick, StartDoingStuff);
		}
	}

	public void StartDoingStuff()
	{
		// This check runs before the Enabled check, so even a disabled instance consumes a pending
		// block.
		if(blockStuff)
		{
			blockStuff = false;
			return;
		}
		if(!Enabled)
		{
			return;
		}
		
		if(!waitForFinishLoading && !waitForLoading)
		{
			DoStuff();
		}
		else if(waitForLoading && !waitForFinishLoading)
		{
			// With only waitForLoading set, DoStuff waits for loadingPanelShown unless the panel
			// is already shown.
			if(!GlobalDataKeeper.runtime.loading.isLoadingPanelShown)
			{
				GlobalDataKeeper.runtime.loadingPanelShown += DoStuff;
			}
			else
			{
				DoStuff();
			}
		}
		else if(!waitForLoading && waitForFinishLoading)
		{
			// With only waitForFinishLoading set, DoStuff is deferred while the panel is shown or
			// still showing.
			if(GlobalDataKeeper.runtime.loading.isLoadingPanelShown || GlobalDataKeeper.runtime.loading.isShowing)
			{
				GlobalDataKeeper.runtime.loadingPanelHided += DoStuff;
			}
			else
			{
				DoStuff();
			}
		}
		else if(waitForLoading && waitForFinishLoading)
		{
			// With both flags set, DoStuff runs only after the panel has been shown and then
			// hidden. The first event only subscribes DoStuff to the second.
			if(!GlobalDataKeeper.runtime.loading.isLoadingPanelShown)
			{
				GlobalDataKeeper.runtime.loadingPanelShown += WaitForLoadingOpen;
			}
			else
			{
				WaitForLoadingOpen();
			}
		}
	}

	public void WaitForLoadingOpen()
	{
		GlobalDataKeeper.runtime.loadingPanelHided += DoStuff;
	}

	public void DoStuff()
	{
		Debug.LogError("AudioControllerHelper is doing stuff", this);
		if(globalVolume)
		{
			// When the matching self-crossfade flag is off, -1f is passed in place of a length.
			// Every call below uses the same pattern.
			GlobalDataKeeper.runtime.audioControllerWrapper.ChangeAllVolumeTo(newGlobalVolume, setGlobalSelfCrossfade ? globalCrossfadeLength : -1f, false);
		}
		if(OSTVolume)
		{
			GlobalDataKeeper.runtime.audioControllerWrapper.ChangeOSTVolumeTo(newOSTVolume, setOSTSelfCrossfade ? OSTcrossfadeLength : -1f, false);
		}
		// This permanently rewrites the field, and only the empty string is replaced.
		if(newPlaylistName == string.Empty)
		{
			newPlaylistName = "GLOBAL";
		}
		bool ignoreTrackAction = false;
		if(playlist)
		{
			// With a playlist and no track, the playlist changes only if it differs from the
			// current one. A random clip from it starts only when music is loaded and not paused.
			if(!track)
			{
				if(newPlaylistName != GlobalDataKeeper.runtime.audioControllerWrapper.currentPlaylist.name)
				{
					GlobalDataKeeper.runtime.audioControllerWrapper.SetCurrentPlaylist(newPlaylistName, true);
					if(!AudioController.IsMusicPaused() && AudioController.GetCurrentMusic() != null)
					{
						GlobalDataKeeper.runtime.audioControllerWrapper.PlayRandomMusicClip(-1f);
					}
				}
			}
			else
			{
				if(newPlaylistName != GlobalDataKeeper.runtime.audioControllerWrapper.currentPlaylist.name)
				{
					GlobalDataKeeper.runtime.audioControllerWrapper.SetCurrentPlaylist(newPlaylistName, true);
					// Because the playlist just changed, the track actions below skip restarting
					// the old clip, and ToPause stops instead of pausing.
					ignoreTrackAction = true;
				}
			}
		}
		if(track)
		{
			// Without changeTrack, a random clip plays only when random is true; otherwise nothing
			// happens.
			if(!changeTrack)
			{
				if(random)
				{
					GlobalDataKeeper.runtime.audioControllerWrapper.PlayRandomMusicClip(setTrackSelfCrossfade ? trackCrossfadeLength : -1f);
				}
			}
			else
			{
				// playNew plays newTrack by name and ignores trackAction entirely.
				if(playNew)
				{
					GlobalDataKeeper.runtime.audioControllerWrapper.PlayMusicClip(newTrack, setTrackSelfCrossfade ? trackCrossfadeLength : -1f);
				}
				else
				{
					switch(trackAction)
					{
						case TrackAction.PlayFromStart:
						{
							GlobalDataKeeper.runtime.audioControllerWrapper.RestartCurrentMusicClip(random, true, setTrackSelfCrossfade ? trackCrossfadeLength : -1f);
						}
						break;
						
						case TrackAction.ToPause:
						{
							if(ignoreTrackAction)
							{
								GlobalDataKeeper.runtime.audioControllerWrapper.StopMusic(-1f);
							}
							else
							{
								GlobalDataKeeper.runtime.audioControllerWrapper.PauseCurrentMusicClip(setTrackSelfCrossfade ? trackCrossfadeLength : -1f);
							}
						}
						break;
						
						case TrackAction.ToPlay:
						{
							GlobalDataKeeper.runtime.audioControllerWrapper.UnpauseCurrentMusicClip(random, setTrackSelfCrossfade ? trackCrossfadeLength : -1f);
						}
						break;
						
						case TrackAction.Pause:
						{
							if(!ignoreTrackAction)
							{
								GlobalDataKeeper.runtime.audioControllerWrapper.PauseUnpauseCurrentMusicClip(random, setTrackSelfCrossfade ? trackCrossfadeLength : -1f);
							}
						}
						break;
						
						case TrackAction.Stop:
						{
							// Stop first restarts the current clip and then stops it, unless the
							// playlist just changed.
							if(!ignoreTrackAction)
							{
								GlobalDataKeeper.runtime.audioControllerWrapper.RestartCurrentMusicClip(random, true, setTrackSelfCrossfade ? trackCrossfadeLength : -1f);
							}
							GlobalDataKeeper.runtime.audioControllerWrapper.StopMusic(-1f);
						}
						break;
						
						case TrackAction.Next:
						{
							// Next and Previous likewise restart the current clip before stepping
							// to the neighbouring one.
							if(!ignoreTrackAction)
							{
								GlobalDataKeeper.runtime.audioControllerWrapper.RestartCurrentMusicClip(random, true, setTrackSelfCrossfade ? trackCrossfadeLength : -1f);
							}
							GlobalDataKeeper.runtime.audioControllerWrapper.PlayNextMusicClip(random, setTrackSelfCrossfade ? trackCrossfadeLength : -1f);
						}
						break;
						
						case TrackAction.Previous:
						{
							if(!ignoreTrackAction)
							{
								GlobalDataKeeper.runtime.audioControllerWrapper.RestartCurrentMusicClip(random, true, setTrackSelfCrossfade ? trackCrossfadeLength : -1f);
							}
							GlobalDataKeeper.runtime.audioControllerWrapper.PlayPrevMusicClip(random, setTrackSelfCrossfade ? trackCrossfadeLength : -1f);
						}
						break;
					}
				}
			}
		}
	}
}
