using UnityEngine;

/// <summary>
/// One command inside an event. actionType is read as EventCommands for moment events and as
/// EventOperatingRange for time events.
/// </summary>
public class Actions
{
	public int actionType = 0;			// [EditorValues] .EventCommands.
	/// <summary>
	/// For effects, chooses whether the effect plays on the event's own object.
	/// </summary>
	public bool self = true;
	public string param;				// Param  (for ContextAction[SimpleAction] as AnimationTransition/ForceD1ToD2/etc. Or numbers (for FX,SFX,XML, etcDialogs).
	
	/// <summary>
	/// For a shake command these are amplitude, frequency and length. Slow motion and flash reuse
	/// floatParam1 as their value.
	/// </summary>
	public float floatParam1;			// Params for Camera shake
	public float floatParam2;
	public float floatParam3;
	public Color color = Color.white; 	// Params for Camera Flash
	
	public bool useBlock;				// Is Active for BLOCK       (For Values 4-11) (Only BOT)
	public bool useA1;					// Is Active for A1          (For Values 4-11) (Only BOT)
	public bool useA2;					// Is Active for A2          (For Values 4-11) (Only BOT)
	public bool useForceA1;				// Is Active for Force A1    (For Values 4-11) (Only BOT)
	public bool useForceA2;				// Is Active for Force A2    (For Values 4-11) (Only BOT)

	public int damageForIdle = 2;		// Damage for Idle(BLOCK)    (For Values 4-11) (Only BOT)
	public bool checkBlock = true;		// Check Idle Time Block?    (For Values 4-11) (Only BOT)
	public int damageForBlock = 10;		// Damage for Block only     (For Values 4-11) (Only BOT)
	public bool checkAttack = true;		// Check Attack Time Block?  (For Values 4-11) (Only BOT)
	public int damageForAttack = 2; 	// Damage for Block only     (For Values 4-11) (Only BOT)
	
	
	
	/// <summary>
	/// Returns a field-by-field copy of every field.
	/// </summary>
	public Actions Copy
	{
		get {
			return new Actions(){
				actionType = this.actionType,
				param = this.param,
				useBlock = this.useBlock,
				useA1 = this.useA1,
				useA2 = this.useA2,
				useForceA1 = this.useForceA1,
				useForceA2 = this.useForceA2,
				damageForIdle = this.damageForIdle,
				checkBlock = this.checkBlock,
				damageForBlock = this.damageForBlock,
				checkAttack = this.checkAttack,
				damageForAttack = this.damageForAttack,
				floatParam1 = this.floatParam1,
				floatParam2 = this.floatParam2,
				floatParam3 = this.floatParam3,
				self = this.self,
				color = this.color,
			};
		}
	}
	
	
}
