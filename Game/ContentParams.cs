/// <summary>
/// Design size of the screen content: layouts are made for a 640-unit-high screen.
/// </summary>
public class ContentParams {
	public const int STANDARD_HEIGHT = 640;
}
