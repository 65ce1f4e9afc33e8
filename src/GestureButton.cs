using UnityEngine;
using System.Linq;
using System.Timers;

/// <summary>
/// Gesture recorder button
/// Use the <see cref="RecordButton"/> in the <see cref="GestureMenu"/> class to control this object
/// The state of this button controls the recording of the gesture
/// </summary>
public class GestureButton : MonoBehaviour
{
	
	public static GestureButton runtime;
	
	void Awake()
	
	{
		
		// Last instance to wake becomes the shared instance; a second button replaces the first.
		runtime = this;
		
	}

	/// <summary>
	///На срытие кнопки
	/// </summary>
	public NGUI_Image_Button_New activeBtn;

	
	void Start()
	
	{
		
		// Press and release are wired here rather than in Awake, so activeBtn must be assigned
		// before Start.
		activeBtn.releaseFunction = NullExcluded;
		activeBtn.pressFunction = SetExcluded;
		
	}

	public delegate void ButtonHold( bool isHold );
	
	public ButtonHold buttonEvent;

	private void SetExcluded(NGUI_Image_Button_New button)
	{

		if ( buttonEvent != null)
			buttonEvent( true );

		// Replaces the shared touch list with one of the same length filled with zeros.
		int[] excluded = new int[GestureSystemMultitouch.touches.Count + 0];

		GestureSystemMultitouch.touches = excluded.ToList();	

	}

	bool shouldRetouch;

	private void NullExcluded(NGUI_Image_Button_New button)
	{

		if ( buttonEvent != null)
			buttonEvent( false );

		// Release defers the reset to the next Update instead of doing it inside the button
		// callback.
		shouldRetouch = true;

	}

	void Update()
	{

		if (shouldRetouch)
		{

			int[] excluded = new int[GestureSystemMultitouch.touches.Count + 0];

			shouldRetouch = false;

			GestureSystemMultitouch.touches = excluded.ToList();	

		}

	}
	
}
