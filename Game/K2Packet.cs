/// <summary>
/// A data packet to inject the source data to service interpreter 
/// </summary>
public class K2Packet
{
	/// <summary>
	/// Id of service data pack
	/// </summary>
	public int serviceId;
	
	/// <summary>
	/// Real body of data pack 
	/// </summary>
	public  byte[] body;

	/// <summary>
	/// Packet with no body. GetKEventFromData turns it into an event with no proto.
	/// </summary>
	public K2Packet(int serviceId)
	{
		this.serviceId = serviceId;
		body = null;
	}
	
	public K2Packet(int serviceId, byte[] body)
	{
		this.serviceId = serviceId;
		this.body = body;
	}
}
