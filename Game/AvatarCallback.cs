/// <summary>
/// Wraps a click handler that takes a seat position, and AvatarPokerCallback below wraps one that
/// also takes a sit-down flag; each constructor only stores the delegate.
/// </summary>
public class AvatarCallback{
	
	public AvatarClickDelegate callbackClick;
	
	public AvatarCallback (AvatarClickDelegate callback)
	{
		this.callbackClick = callback;
	}

	public delegate void AvatarClickDelegate (int gamePos);
}

public class AvatarPokerCallback{
	
	public AvatarPokerClickDelegate callbackPokerClick;
	
	public AvatarPokerCallback (AvatarPokerClickDelegate callPokerback)
	{
		this.callbackPokerClick = callPokerback;
	}

	public delegate void AvatarPokerClickDelegate (bool sitdown,int gamePos);
}
