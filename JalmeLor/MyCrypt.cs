/*
 * Native-memory struct that makes a random 16-byte key, stores it as 32 uppercase hex characters
 * encrypted by MyTripleDes under a passphrase from the machine and user names, and returns the hex
 * text as a password. Instances live in unmanaged memory: New allocates, Delete frees, and
 * getPassword returns nothing until generateKey has succeeded.
 */
using System;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;

namespace JalmeLor
{
    // objet natif derriere MyCryptManaged : genere une clef aleatoire et la garde
    // chiffree par MyTripleDes (mot de passe lie a la machine et a l'utilisateur)
    public unsafe struct MyCrypt
    {
        private fixed byte keyCrypted[64];
        /// <summary>
        /// 0 means no key yet, and getPassword returns -1 then.
        /// </summary>
        private int keyCryptedSize;

        public static MyCrypt* New()
        {
            MyCrypt* p = (MyCrypt*)Marshal.AllocHGlobal(sizeof(MyCrypt));
            // AllocHGlobal does not zero memory, so the size is reset here; the key bytes stay
            // undefined until generateKey.
            p->keyCryptedSize = 0;
            return p;
        }

        public static void Delete(MyCrypt* p)
        {
            Marshal.FreeHGlobal((IntPtr)p);
        }

        private static MyTripleDes getTripleDes()
        {
            // The passphrase is the machine name followed by the user name, so a different machine
            // or user gives a different passphrase.
            return new MyTripleDes(Environment.MachineName + Environment.UserName);
        }

        public int generateKey()
        {
            byte[] key = new byte[16];
            new RNGCryptoServiceProvider().GetBytes(key);
            // BitConverter gives text such as "0A-1B-..."; removing the dashes leaves 32 uppercase
            // hex characters, which become the password.
            byte[] hex = Encoding.ASCII.GetBytes(BitConverter.ToString(key).Replace("-", ""));
            byte[] crypted = null;
            int size;
            if (getTripleDes().crypt(hex, hex.Length, ref crypted, &size) != 0)
                return -1;
            fixed (byte* k = keyCrypted)
            {
                Marshal.Copy(crypted, 0, (IntPtr)k, size);
            }
            // Set only after a successful encryption and copy; on failure the method returns -1
            // first and any previous key stays in place.
            keyCryptedSize = size;
            return 0;
        }

        public int getPassword(ref string pwd)
        {
            if (keyCryptedSize == 0)
                return -1;
            byte[] crypted = new byte[keyCryptedSize];
            fixed (byte* k = keyCrypted)
            {
                Marshal.Copy((IntPtr)k, crypted, 0, keyCryptedSize);
            }
            byte[] hex = null;
            int size;
            if (getTripleDes().unCrypt(crypted, crypted.Length, ref hex, &size) != 0)
                return -1;
            pwd = Encoding.ASCII.GetString(hex, 0, size);
            return 0;
        }
    }
}
