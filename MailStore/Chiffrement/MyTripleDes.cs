/*
 * Encrypts and decrypts whole byte buffers with Rijndael, keyed from a password's SHA-1 hash; the
 * constructor builds key and transforms, then crypt and unCrypt return 0 on success or -1 on a
 * cryptographic failure.
 */
using System;
using System.Security.Cryptography;
using System.Text;

internal class MyTripleDes
{
	private int keySize;

	private int blockSize;

	private byte[] key;

	private byte[] vector;

	private RijndaelManaged aesProvider;

	private ICryptoTransform cryptUtils;

	private ICryptoTransform uncryptUtils;

	public MyTripleDes(string password)
	{
		aesProvider = new RijndaelManaged();
		keySize = 128;
		blockSize = aesProvider.BlockSize;
		ASCIIEncoding ascii = new ASCIIEncoding();
		SHA1CryptoServiceProvider sha1 = new SHA1CryptoServiceProvider();
		byte[] hash = sha1.ComputeHash(ascii.GetBytes(password));
		// Bit sizes become byte counts: 128 bits gives a 16-byte key, and the default 128-bit
		// block a 16-byte vector, both within SHA-1's 20-byte hash.
		keySize = keySize / 8;
		blockSize = blockSize / 8;
		key = new byte[keySize];
		vector = new byte[blockSize];
		Array.Copy(hash, key, keySize);
		Array.Copy(hash, vector, blockSize);
		try
		{
			aesProvider.Padding = PaddingMode.PKCS7;
			cryptUtils = aesProvider.CreateEncryptor(key, vector);
			uncryptUtils = aesProvider.CreateDecryptor(key, vector);
		}
		catch (Exception)
		{
		}
	}

	public void init()
	{
	}

	public unsafe int crypt(byte[] input, int inSize, ref byte[] output, int* outSize)
	{
		try
		{
			aesProvider.Padding = PaddingMode.PKCS7;
			// A new encryptor is made on every call.
			cryptUtils = aesProvider.CreateEncryptor(key, vector);
			output = cryptUtils.TransformFinalBlock(input, 0, inSize);
			*outSize = output.Length;
		}
		catch (CryptographicException)
		{
			return -1;
		}
		return 0;
	}

	public unsafe int unCrypt(byte[] input, int inSize, ref byte[] output, int* outSize)
	{
		try
		{
			output = uncryptUtils.TransformFinalBlock(input, 0, inSize);
			*outSize = output.Length;
		}
		catch (CryptographicException)
		{
			// The decryptor is rebuilt and the same input tried once more; a second failure
			// returns -1.
			aesProvider.Padding = PaddingMode.PKCS7;
			uncryptUtils = aesProvider.CreateDecryptor(key, vector);
			try
			{
				output = uncryptUtils.TransformFinalBlock(input, 0, inSize);
				*outSize = output.Length;
			}
			catch (CryptographicException)
			{
				return -1;
			}
		}
		return 0;
	}
}
