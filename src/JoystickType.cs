/// <summary>
/// Names the axis, the direction of travel, and whether input starts from the centre. Circular
/// allows both axes.
/// </summary>
public enum JoystickType{
	LeftToRightOnly,
	RightToLeftOnly,
	LeftToRightOnly_StartCenter,
	RightToLeftOnly_StartCenter,
	ToptoBottomOnly,
	BottomToTopOnly,
	TopToBottomOnly_StartCenter,
	BottomToTopOnly_StartCenter,
	Circular
}
