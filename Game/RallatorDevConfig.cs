/// <summary>
/// Value of the red chip, the smallest bet in the tai xiu games, before the table sets its own.
/// </summary>
public class RallatorDevConfig {
	public const long KOIN_RED = 1000;
}
