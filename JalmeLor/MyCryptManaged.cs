using System;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace JalmeLor
{
    public class MyCryptManaged : IDisposable
    {
        private unsafe MyCrypt* cryptObj;

        public unsafe MyCryptManaged()
        {
            cryptObj = MyCrypt.New();
        }

        private unsafe void DeleteCrypt()
        {
            MyCrypt* p = cryptObj;
            if (p != null)
            {
                MyCrypt.Delete(p);
            }
            
            Debug.Print("my crypt managed delete \n");
        }

        private unsafe void DeleteCryptOnFinalize()
        {
            MyCrypt* p = cryptObj;
            if (p != null)
            {
                MyCrypt.Delete(p);
            }
            
            Debug.Print("my crypt managed delete2 \n");
        }
        
        public unsafe int getPassword(ref string pwd)
        {
        	
        	int result;
        	result =cryptObj->getPassword(ref pwd);
        	
        	return result;
        }
        
        public unsafe int generateKey()
        {
        	
        	int result;

        	
        	result =cryptObj->generateKey();
        	
        	
        	return result;
        }
        
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                DeleteCrypt();
            }
            else
            {
                DeleteCryptOnFinalize();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
