/*
 * Wraps an unmanaged MyCrypt object: the constructor gets a pointer from MyCrypt.New, getPassword
 * and generateKey forward to it and return its results, and Dispose passes the pointer to
 * MyCrypt.Delete.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace JalmeLor
{
    public class MyCryptManaged : IDisposable
    {
        /// <summary>
        /// Set by the constructor; the forwarding methods dereference it with no null check, so
        /// they rely on it being set and not yet deleted.
        /// </summary>
        private unsafe MyCrypt* cryptObj;

        public unsafe MyCryptManaged()
        {
            cryptObj = MyCrypt.New();
        }

        private unsafe void DeleteCrypt()
        {
            if (cryptObj != null)
            {
                MyCrypt.Delete(cryptObj);
            }
            
            Debug.Print("my crypt managed delete \n");
        }

        private unsafe void DeleteCryptOnFinalize()
        {
            if (cryptObj != null)
            {
                MyCrypt.Delete(cryptObj);
            }
            
            Debug.Print("my crypt managed delete2 \n");
        }
        
        public unsafe int getPassword(ref string pwd)
        {
            return cryptObj->getPassword(ref pwd);
        }
        
        public unsafe int generateKey()
        {
            return cryptObj->generateKey();
        }
        
        /// <summary>
        /// Both branches delete only a non-null pointer and differ only in the debug message
        /// printed.
        /// </summary>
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
