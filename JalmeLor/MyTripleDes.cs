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
    private RijndaelManaged desProvide;
    private ICryptoTransform cryptUtils;
    private ICryptoTransform uncryptUtils;
    
    public MyTripleDes(string password)
    {
        ASCIIEncoding ae=null;
        SHA1 sha=null;
        byte[] keytmp = null;
        
        desProvide = new RijndaelManaged();
        keySize = 128;
        blockSize = desProvide.BlockSize;
        
        ae = new ASCIIEncoding();
        sha = new SHA1CryptoServiceProvider();
        keytmp = sha.ComputeHash(ae.GetBytes(password));
        
        keySize = keySize/8;
        blockSize = blockSize/8;
        
        key = new byte[keySize];
        vector = new byte[blockSize];
        
        Array.Copy(keytmp, key, keySize);
        Array.Copy(keytmp, vector, blockSize);
        
        try
        {
            desProvide.Padding = System.Security.Cryptography.PaddingMode.PKCS7;
            cryptUtils = desProvide.CreateEncryptor(key, vector);
            uncryptUtils = desProvide.CreateDecryptor(key, vector);
            
        }    
        catch(  Exception  ){                               
                 
        }
    }
    
    public void init(){
        
    }
    
    
     public unsafe int crypt(byte [] @in,int inSize,ref byte[] @out,int* outSize)  {
        try
        {
            desProvide.Padding = System.Security.Cryptography.PaddingMode.PKCS7;
            cryptUtils = desProvide.CreateEncryptor(key, vector); 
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
         
            @out = uncryptUtils.TransformFinalBlock(@in, 0, inSize); 
            *outSize = @out.Length;
        }
        catch(  System.Security.Cryptography.CryptographicException  ){
            desProvide.Padding = System.Security.Cryptography.PaddingMode.PKCS7;
            uncryptUtils = desProvide.CreateDecryptor(key, vector);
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
