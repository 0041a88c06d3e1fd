/// <summary>
/// Side a menu item slides in from.
/// </summary>
public enum MenuSlideDirection {
	Left,
	Right
}
