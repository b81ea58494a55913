/*
 * Encrypts and decrypts byte buffers with Rijndael and PKCS7 padding, using a key and IV derived
 * from the SHA-1 hash of a password. crypt and unCrypt each pass one whole buffer through
 * TransformFinalBlock. They return the new array by ref and its length through the pointer, with 0
 * for success or -1 after a CryptographicException.
 */
using System;
using System.Text;
using System.Security.Cryptography;

namespace JalmeLor
{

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
        byte[] keytmp = null;
        
        aesProvider = new RijndaelManaged();
        keySize = 128;
        blockSize = aesProvider.BlockSize;
        
        // ASCIIEncoding turns each non-ASCII character into '?', so passwords that differ only in
        // such characters give the same hash.
        keytmp = new SHA1CryptoServiceProvider().ComputeHash(new ASCIIEncoding().GetBytes(password));
        
        // Converts bits to bytes: 128/8 gives a 16-byte key and the default 128-bit block gives a
        // 16-byte IV, both copied from the start of the 20-byte SHA-1 hash.
        keySize = keySize/8;
        blockSize = blockSize/8;
        
        key = new byte[keySize];
        vector = new byte[blockSize];
        
        Array.Copy(keytmp, key, keySize);
        Array.Copy(keytmp, vector, blockSize);
        
        try
        {
            aesProvider.Padding = System.Security.Cryptography.PaddingMode.PKCS7;
            cryptUtils = aesProvider.CreateEncryptor(key, vector);
            uncryptUtils = aesProvider.CreateDecryptor(key, vector);
            
        }    
        catch(  Exception  ){                               
                 
        }
    }
    
    public void init(){
        
    }
    
    
     public unsafe int crypt(byte [] @in,int inSize,ref byte[] @out,int* outSize)  {
        try
        {
            aesProvider.Padding = System.Security.Cryptography.PaddingMode.PKCS7;
            // A new encryptor on each call keeps no state between calls; padding rounds the output
            // up to the next multiple of 16, so 20 input bytes give 32 and 16 give 32.
            cryptUtils = aesProvider.CreateEncryptor(key, vector); 
            @out = cryptUtils.TransformFinalBlock(@in, 0, inSize);
            *outSize =  @out.Length;
            
        }
        catch(  System.Security.Cryptography.CryptographicException  ){
            return -1;    
        }
        
         return 0;
     }				
        
    
    public unsafe int  unCrypt(byte [] @in,int inSize,ref byte[] @out,int* outSize){

        try
        {
         
            // Uses the decryptor built in the constructor first; if that throws, the decryptor is
            // rebuilt and the same input is tried once more before -1 is returned.
            @out = uncryptUtils.TransformFinalBlock(@in, 0, inSize); 
            *outSize = @out.Length;
        }
        catch(  System.Security.Cryptography.CryptographicException  ){
            aesProvider.Padding = System.Security.Cryptography.PaddingMode.PKCS7;
            uncryptUtils = aesProvider.CreateDecryptor(key, vector);
            try
            {
                @out = uncryptUtils.TransformFinalBlock(@in, 0, inSize);
                *outSize = @out.Length;
            }
            catch(  System.Security.Cryptography.CryptographicException  ){
                return -1;
            }
        }
        return 0;
        
        
    }
    
}
}
