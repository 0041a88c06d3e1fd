/// <summary>
/// Wraps a delegate that takes a KEvent so it can be stored and passed as an object.
/// </summary>
public class NetEventCallback
{
	public delegate void ProcessKEventDelegate(KEvent kEvent);
	public ProcessKEventDelegate netEventCallback;

	public NetEventCallback(ProcessKEventDelegate callback)
	{
		this.netEventCallback = callback;
	}
}
