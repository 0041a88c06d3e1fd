/*
 * MD5 HashAlgorithm backed by an IncrementalHash. HashCore appends each block and HashFinal
 * returns the digest. Both HashFinal and Initialize reset the state, so the object can hash again.
 */
using System.Security.Cryptography;

public class MD5CryptoServiceProvider:MD5
{
	private readonly IncrementalHash mHash = IncrementalHash.CreateHash(HashAlgorithmName.MD5);

	public MD5CryptoServiceProvider()
	{
	}

	public override void Initialize()
	{
		mHash.GetHashAndReset();
	}

	protected override void HashCore(byte[] array, int ibStart, int cbSize)
	{
		mHash.AppendData(array, ibStart, cbSize);
	}

	protected override byte[] HashFinal()
	{
		return mHash.GetHashAndReset();
	}
}
