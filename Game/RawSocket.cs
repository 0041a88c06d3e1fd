/// <summary>
/// Contract for a transport: connect, receive, close and send bytes, reporting to handler.
/// </summary>
internal abstract class RawSocket
{
	public K2SocketHandler handler;

	public abstract void Connect();

	public abstract void Receive();

	public abstract void Close();

	public abstract void Send(byte[] byteData);
}
