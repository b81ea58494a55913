using System;
using System.Security.Cryptography;
using System.Text;

internal class MyTripleDes
{
	private int keySize;

	private int blockSize;

	private byte[] key;

	private byte[] vector;

	private RijndaelManaged desProvide;

	private ICryptoTransform cryptUtils;

	private ICryptoTransform uncryptUtils;

	public MyTripleDes(string password)
	{
		desProvide = new RijndaelManaged();
		keySize = 128;
		blockSize = desProvide.BlockSize;
		ASCIIEncoding aSCIIEncoding = new ASCIIEncoding();
		SHA1CryptoServiceProvider sHA1CryptoServiceProvider = new SHA1CryptoServiceProvider();
		byte[] array = sHA1CryptoServiceProvider.ComputeHash(aSCIIEncoding.GetBytes(password));
		int num = keySize / 8;
		keySize = num;
		int num2 = blockSize / 8;
		blockSize = num2;
		byte[] array2 = (key = new byte[num]);
		vector = new byte[num2];
		Array.Copy(array, array2, num);
		Array.Copy(array, vector, blockSize);
		try
		{
			desProvide.Padding = PaddingMode.PKCS7;
			cryptUtils = desProvide.CreateEncryptor(key, vector);
			uncryptUtils = desProvide.CreateDecryptor(key, vector);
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
			desProvide.Padding = PaddingMode.PKCS7;
			ICryptoTransform cryptoTransform = (cryptUtils = desProvide.CreateEncryptor(key, vector));
			byte[] array = (output = cryptoTransform.TransformFinalBlock(input, 0, inSize));
			*outSize = array.Length;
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
			byte[] array = (output = uncryptUtils.TransformFinalBlock(input, 0, inSize));
			*outSize = array.Length;
		}
		catch (CryptographicException)
		{
			desProvide.Padding = PaddingMode.PKCS7;
			uncryptUtils = desProvide.CreateDecryptor(key, vector);
			try
			{
				byte[] array2 = (output = uncryptUtils.TransformFinalBlock(input, 0, inSize));
				*outSize = array2.Length;
			}
			catch (CryptographicException)
			{
				return -1;
			}
		}
		return 0;
	}
}
