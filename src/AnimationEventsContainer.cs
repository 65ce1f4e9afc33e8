using System;

/// <summary>
/// One animation event: either a single moment (eventType 0) or a start/finish range (eventType 1),
/// with the actions to run.
/// </summary>
public class AnimationEventsContainer
{
	public bool isSetEvent = false;		// Switch for set events. (For unity Editor)
	public string animationName;		// Id for Animation Name;
	public int eventType = 0;			// Type of event. (0 = event; 1 = time)
	public float eventTime;			// Event time;
	public float startTime;				// Start time (if event type is "time");
	public float finishTime;			// Finish Time (if event type is "time");
	public Actions[] actions;		// Actions Array;
	public int eventTarget  = 0;		// Target of event. (0 = self; 1 = other);
	/// <summary>
	/// The value used by toggle events fired with EventTimeType.None.
	/// </summary>
	public bool switchTo = true;
	
	/// <summary>
	/// Returns a deep copy of the actions. animationName, eventTarget and isSetEvent are not
	/// copied. actions must be non-null or this throws.
	/// </summary>
	public AnimationEventsContainer Copy
	{
		get {
			AnimationEventsContainer cont = new AnimationEventsContainer();
			cont.eventType = this.eventType;
			cont.eventTime = this.eventTime;
			cont.startTime = this.startTime;
			cont.finishTime = this.finishTime;
			cont.switchTo = this.switchTo;
			cont.actions = new Actions[this.actions.Length];
			for (int i= 0; i < this.actions.Length;i++){
				cont.actions[i] = this.actions[i].Copy;
			}
			return cont;
		}
	}
}
