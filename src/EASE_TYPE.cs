/// <summary>
/// Use this file to store your global constants, enums, interfaces, etc.
/// Feel free to organize them into smaller files if it gets too long.
/// e.g., Constants.cs, Enums.cs, Interfaces.cs
/// </summary>

public enum EASE_TYPE
{
	/// <summary>
	/// Unity saves enum fields by integer value. Inserting or reordering members changes settings
	/// already saved in the inspector.
	/// </summary>
	Linear,
	EaseInQuad,
	EaseOutQuad,
	EaseInOutQuad,
	EaseInCubic,
	EaseOutCubic,
	EaseInOutCubic,
	EaseInQuart,
	EaseOutQuart,
	EaseInOutQuart,
	EaseInQuint,
	EaseOutQuint,
	EaseInOutQuint,
	EaseInSine,
	EaseOutSine,
	EaseInOutSine,
	EaseInExpo,
	EaseOutExpo,
	EaseInOutExpo,
	EaseInCirc,
	EaseOutCirc,
	EaseInOutCirc,
	EaseInBounce,
	EaseOutBounce,
	EaseInOutBounce,
	EaseInElastic,
	EaseOutElastic,
	EaseInOutElastic,
	EaseInBack,
	EaseOutBack,
	EaseInOutBack,
	Punch
}
