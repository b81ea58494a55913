/*
 * Creates, signs, imports, exports, deletes and lists certificates, certificate stores and key
 * containers. It can build self-signed and issuer-signed certificates, build and sign certificate
 * requests, move PFX data in and out, and write public keys as PEM or SSH text. Most operations
 * branch on ipm80cr.q: when it is false the work goes through IntPtr handle calls on the ipm80j,
 * ipm80ae, ipm80f0 and ipm80ga helpers, and when it is true it goes through X509Store,
 * X509Certificate2 and RSACryptoServiceProvider. Every operation reads shared fields (selected
 * certificate, store type, store name, password, CSP name, key settings, validity days), so
 * setters or setting strings must run before the operation that uses them. Listing methods start a
 * fresh StringWriter, report each item to the owner's event method, write it as one tab-separated
 * line and return the collected text.
 */
using System;
using System.IO;
using System.Text;
using nsoftware.core; using j2cs = nsoftware.core.j2cs;
using System.Security.Cryptography;
using System.Runtime.InteropServices;
using System.Security.Cryptography.X509Certificates;
namespace nsoftware.Sys.Internal.Public
{
    /// <summary>
    /// Holds the selection and generation settings for one certificate-manager instance; each
    /// public-facing method reads the current field values at call time, so changing a setting only
    /// affects later calls.
    /// </summary>
    internal class CertMgrEngine : ipm80fr
    {
        /// <summary>
        /// Callback handed to the native store enumeration in t() and i(); holding it in a field
        /// keeps the delegate reachable while native code calls back into OnStoreFound.
        /// </summary>
        private event ipm80j.f storeEnumerated;
        /// <summary>
        /// Currently selected certificate; it is the target of export, delete and chain operations
        /// and the issuer for SignWithIssuer and request signing. It is null when nothing is
        /// selected.
        /// </summary>
        private ipm80ep certificate = new ipm80ep();
        /// <summary>
        /// Data taken from the selected certificate by a(ipm80ep); it keeps its last value when the
        /// selection is cleared, because the setter only refreshes it for a non-null certificate.
        /// </summary>
        private j2cs.ipm80j certificateInfo = new j2cs.ipm80j();
        private int exponent = 1;
        // CertKeyLength
        private int keyLength = 1024;
        // CertStoreType
        private int storeType = 0;
        // CertValidityTime
        private int validityDays = 365;
        // CertKeyType
        private int keyType = 1;
        private int generatedKeyLength = 1024;
        // CertComment
        private string certComment = "";
        private string extraOptions = "";
        private string defaultContainer = "";
        private string unusedText = "";
        /// <summary>
        /// Password used for every store this engine opens or fills; in the managed branches it is
        /// passed as null to X509Certificate2 when its length is zero.
        /// </summary>
        private string storePassword = ipm80cr.ny;
        private string reservedText = "";
        private string reservedValue = "";
        // CSP
        private string cspName = "Microsoft Base Cryptographic Provider v1.0";
        /// <summary>
        /// Store name kept as bytes; the managed branches turn it back into a string with ipm80ca.b
        /// before opening an X509Store.
        /// </summary>
        private byte[] storeName = ipm80ca.f("MY");
        /// <summary>
        /// Parsed CertificateOutputFormat value split on "|": element 0 picks the export format and
        /// element 1, when present, is the line length for SSH2PublicKey output, e.g.
        /// "SSH2PublicKey|64" gives format "SSH2PublicKey" and 64.
        /// </summary>
        private string[] outputFormat = new string[] {
        ""
    };
        /// <summary>
        /// Collects listing lines; it is null until a listing method assigns a new writer, and the
        /// report methods write to it, so they are only used after such a call.
        /// </summary>
        private StringWriter output = null;
        /// <summary>
        /// Event receiver; stays null when the listener passed to the constructor does not
        /// implement ICertMgrEvents, and then reports go only to the output writer.
        /// </summary>
        private ICertMgrEvents owner = null;

        /// <summary>
        /// The listener is kept only when it implements ICertMgrEvents; anything else is ignored
        /// without error.
        /// </summary>
        internal CertMgrEngine(object listener, object parent) : base(parent)
        {
            if (listener is ICertMgrEvents)
            {
                owner = (ICertMgrEvents)listener;
            }
            this.storeEnumerated = new ipm80j.f(this.OnStoreFound);
            // Reset puts fields into their default state, which includes clearing the selection
            // and creating a default container name from the current tick count.
            this.Reset();
        }

        internal j2cs.ipm80j e()
        {
            return this.certificateInfo;
        }

        internal ipm80ep f()
        {
            return this.certificate;
        }

        /// <summary>
        /// Replaces the selection; certificateInfo is refreshed from cert.av() only for a non-null
        /// certificate, so passing null leaves the old info in place.
        /// </summary>
        internal void a(ipm80ep cert)
        {
            this.certificate = cert;
            if (cert != null)
            {
                this.certificateInfo = cert.av();
            }
        }

        internal void a(int type)
        {
            this.storeType = type;
        }

        internal int h()
        {
            return this.storeType;
        }

        /// <summary>
        /// Uses the whole array by delegating to the ranged overload with offset 0 and count
        /// name.Length; a null array fails on the Length access.
        /// </summary>
        internal void b(byte[] name)
        {
            this.a(name, 0, name.Length);
        }

        /// <summary>
        /// Stores the count bytes starting at offset, as returned by ipm80ca.h.
        /// </summary>
        internal void a(byte[] name, int offset, int count)
        {
            this.storeName = ipm80ca.h(name, offset, count);
        }

        internal byte[] g()
        {
            return this.storeName;
        }

        internal void a(string password)
        {
            this.storePassword = password;
        }

        internal string u()
        {
            return this.storePassword;
        }

        internal int c()
        {
            return this.validityDays;
        }

        internal void b(int days)
        {
            this.validityDays = days;
        }

        internal int o()
        {
            return this.keyLength;
        }

        internal void d(int length)
        {
            this.keyLength = length;
        }

        internal int m()
        {
            return this.keyType;
        }

        /// <summary>
        /// Accepts only key types 1 and 2; any other value throws error 202 before the field
        /// changes, so keyType always stays 1 or 2.
        /// </summary>
        internal void c(int type)
        {
            switch (type)
            {
                case 2:
                case 1:
                    break;
                default:
                    {
                        throw new ipm80go(202, "KeyType must be either 1 or 2.");
                    }
            };
            this.keyType = type;
        }

        internal string k()
        {
            return this.cspName;
        }

        internal void f(string csp)
        {
            this.cspName = csp;
        }

        /// <summary>
        /// Null is turned into an empty string before ipm80ca.a(8, name) builds the default
        /// container value.
        /// </summary>
        internal void b(string name)
        {
            if (name == null)
            {
                name = "";
            }
            this.defaultContainer = ipm80ca.a(8, name);
        }

        /// <summary>
        /// Handles named configuration settings: setting.a() being true means a read, and the
        /// current value is returned; otherwise the value from setting.b() (integer) or setting.c()
        /// (string) is applied and ipm80cr.ny is returned. Unknown names go to the base class.
        /// </summary>
        protected internal override string dt(ipm80w setting)
        {
            if (setting.a("CertValidityTime"))
            {
                // Numeric values are returned as ipm80cr.ny concatenated with the number, e.g.
                // validityDays 365 becomes the text of ipm80cr.ny followed by "365".
                if (setting.a())
                {
                    return ipm80cr.ny + this.c();
                }
                {
                    this.b(setting.b());
                }
            }
            else if (setting.a("CertKeyLength"))
            {
                if (setting.a())
                {
                    return ipm80cr.ny + this.o();
                }
                {
                    this.d(setting.b());
                }
            }
            else if (setting.a("CSP"))
            {
                if (setting.a())
                {
                    return this.k();
                }
                {
                    this.f(setting.c());
                }
            }
            else if (setting.a("CertKeyType"))
            {
                if (setting.a())
                {
                    return "" + this.m();
                }
                {
                    // Goes through the validating setter, so setting CertKeyType to a value other
                    // than 1 or 2 throws error 202.
                    this.c(setting.b());
                }
            }
            else if (setting.a("CertFriendlyName"))
            {
                // Read-only: a write, or a read while no certificate is selected, falls through to
                // return ipm80cr.ny.
                if (setting.a() && this.certificate != null)
                {
                    return this.certificate.@as();
                }
            }
            else if (setting.a("CertificateOutputFormat"))
            {
                if (setting.a())
                {
                    return ipm80ca.a(this.outputFormat, "|");
                }
                {
                    // Splits the new value on "|" into outputFormat, and the read branch joins it
                    // back with "|", so reads return the parsed parts rather than the raw input.
                    this.outputFormat = ipm80ca.a(setting.c(), "|", true);
                }
            }
            else if (setting.a("CertComment"))
            {
                if (setting.a())
                {
                    return this.certComment;
                }
                {
                    this.certComment = setting.c();
                }
            }
            else
            {
                return base.dt(setting);
            }
            return ipm80cr.ny;
        }

        /// <summary>
        /// Selects a certificate built only from a subject string, replacing the current selection
        /// and refreshing certificateInfo.
        /// </summary>
        internal void h(string subject)
        {
            this.a(new ipm80ep(subject));
        }

        /// <summary>
        /// Writes the selected certificate's public data to path in the format chosen by
        /// outputFormat[0]: PEM or empty gives certificate.ai(), while SSH2PublicKey and
        /// OpenSSHPublicKey give an SSH public key blob. Any other format throws error 202.
        /// </summary>
        internal void d(string path)
        {
            if (!ipm80cr.q)
            {
                // This branch reads the key through the certificate's store, so the selection must
                // be backed by an ipm80ga store; otherwise error 272 is thrown before anything is
                // written.
                if (this.certificate == null || !(this.certificate.al() is ipm80ga))
                {
                    string msg = "A certificate must be specified prior to this operation.";
                    throw new ipm80go(272, msg);
                }
                // An empty outputFormat array leaves format empty, which the switch treats the
                // same as PEM.
                string format = "";
                if (this.outputFormat.Length > 0)
                {
                    format = this.outputFormat[0];
                }
                byte[] data = ipm80cr.b;
                string formatName = format;
                if (formatName != null)
                {
                    switch (formatName)
                    {
                        case "OpenSSHPublicKey":
                        case "SSH2PublicKey":
                            {
                                ipm80f6 keyBlob = new ipm80f6();
                                // Key type 1 writes the "ssh-rsa" tag and two values from the RSA
                                // key, and key type 2 writes "ssh-dss" and four values from the
                                // DSA key, each appended to the blob in the order shown.
                                if (((ipm80ga)this.certificate.al()).d() == 1)
                                {
                                    keyBlob.a("ssh-rsa");
                                    ipm80hl rsaKey = (ipm80hl)((ipm80ga)this.certificate.al()).b();
                                    keyBlob.b(rsaKey.b().l());
                                    keyBlob.b(rsaKey.ap().l());
                                }
                                else if (((ipm80ga)this.certificate.al()).d() == 2)
                                {
                                    keyBlob.a("ssh-dss");
                                    ipm80an dsaKey = (ipm80an)((ipm80ga)this.certificate.al()).b();
                                    keyBlob.b(dsaKey.dm().cl().l());
                                    keyBlob.b(dsaKey.dm().cm().l());
                                    keyBlob.b(dsaKey.dm().cn().l());
                                    keyBlob.b(dsaKey.b3().l());
                                }
                                // SSH2PublicKey wraps the blob between "SSH2 PUBLIC KEY" markers
                                // with the comment, using 72 as the line length unless a second
                                // "|" part gives another one.
                                if (format == "SSH2PublicKey")
                                {
                                    int lineLength = 72;
                                    if (this.outputFormat.Length > 1)
                                    {
                                        // Int32.Parse throws a FormatException when the second
                                        // part of the output format is not a whole number, e.g.
                                        // "SSH2PublicKey|wide".
                                        lineLength = Int32.Parse(this.outputFormat[1]);
                                    }
                                    data = ipm80ca.a(keyBlob.k(), "SSH2 PUBLIC KEY", 4, lineLength, this.certComment);
                                }
                                else
                                {
                                    // OpenSSHPublicKey output is one line: the algorithm tag, a
                                    // space, the encoded blob with all CRLF breaks removed, then a
                                    // space and the comment when certComment is non-empty.
                                    string line = "";
                                    if (((ipm80ga)this.certificate.al()).d() == 1)
                                    {
                                        line = "ssh-rsa ";
                                    }
                                    else if (((ipm80ga)this.certificate.al()).d() == 2)
                                    {
                                        line = "ssh-dss ";
                                    }
                                    line += ipm80ca.b(ipm80ca.f(keyBlob.k())).Replace("\r\n", "");
                                    if (this.certComment.Length > 0)
                                    {
                                        line = line + " " + this.certComment;
                                    }
                                    data = ipm80ca.f(line);
                                }
                                break;
                            };

                        case "PEM":
                        case "":
                            {
                                data = this.certificate.ai();
                                break;
                            };
                        default:
                            {
                                string msg = string.Format("CertificateOutputFormat \"{0}\" not supported.", this.outputFormat);
                                throw new ipm80go(202, msg);
                            }
                    };
                    // Writes through the ipm80o wrapper: a failure while constructing it (file
                    // still null) becomes error 303, a failure in c8 becomes error 305, and the
                    // file is closed in every case by the finally block.
                    j2cs.ipm80o file = null;
                    try
                    {
                        file = new j2cs.ipm80o(path);
                        file.c8(data);
                    }
                    catch (ipm80go)
                    {
                        if (file == null)
                        {
                            throw new ipm80go(303, "Can't open certificate file.");
                        }
                        else
                        {
                            throw new ipm80go(305, "Can't read from certificate file.");
                        }
                    }
                    finally
                    {
                        if (file != null)
                        {
                            file.dq();
                        }
                    }
                }
                else
                {
                    string msg = string.Format("CertificateOutputFormat \"{0}\" not supported.", this.outputFormat);
                    throw new ipm80go(202, msg);
                }
            }
            else
            {
                // The managed branch only needs a selected certificate; it reads the key type and
                // key straight from the certificate instead of from its store.
                if (this.certificate == null)
                {
                    string msg = "A certificate must be specified prior to this operation.";
                    throw new ipm80go(272, msg);
                }
                string format = "";
                if (this.outputFormat.Length > 0)
                {
                    format = this.outputFormat[0];
                }
                byte[] data = ipm80cr.b;
                string formatName = format;
                if (formatName != null)
                {
                    switch (formatName)
                    {
                        case "OpenSSHPublicKey":
                        case "SSH2PublicKey":
                            {
                                ipm80f6 keyBlob = new ipm80f6();
                                if (this.certificate.aj() == 1)
                                {
                                    keyBlob.a("ssh-rsa");
                                    ipm80hl rsaKey = (ipm80hl)this.certificate.c();
                                    keyBlob.b(rsaKey.b().l());
                                    keyBlob.b(rsaKey.ap().l());
                                }
                                else if (this.certificate.aj() == 2)
                                {
                                    keyBlob.a("ssh-dss");
                                    ipm80an dsaKey = (ipm80an)this.certificate.c();
                                    keyBlob.b(dsaKey.dm().cl().l());
                                    keyBlob.b(dsaKey.dm().cm().l());
                                    keyBlob.b(dsaKey.dm().cn().l());
                                    keyBlob.b(dsaKey.b3().l());
                                }
                                if (format == "SSH2PublicKey")
                                {
                                    int lineLength = 72;
                                    if (this.outputFormat.Length > 1)
                                    {
                                        lineLength = Int32.Parse(this.outputFormat[1]);
                                    }
                                    data = ipm80ca.a(keyBlob.k(), "SSH2 PUBLIC KEY", 4, lineLength, this.certComment);
                                }
                                else
                                {
                                    string line = "";
                                    if (this.certificate.aj() == 1)
                                    {
                                        line = "ssh-rsa ";
                                    }
                                    else if (this.certificate.aj() == 2)
                                    {
                                        line = "ssh-dss ";
                                    }
                                    line += ipm80ca.b(ipm80ca.f(keyBlob.k())).Replace("\r\n", "");
                                    if (this.certComment.Length > 0)
                                    {
                                        line = line + " " + this.certComment;
                                    }
                                    data = ipm80ca.f(line);
                                }
                                break;
                            };

                        case "PEM":
                        case "":
                            {
                                data = this.certificate.ai();
                                break;
                            };
                        default:
                            {
                                string msg = string.Format("CertificateOutputFormat \"{0}\" not supported.", this.outputFormat);
                                throw new ipm80go(202, msg);
                            }
                    };
                    // File.WriteAllBytes creates or overwrites path; its I/O exceptions pass
                    // through unchanged rather than being mapped to the error codes of the other
                    // branch.
                    File.WriteAllBytes(path, data);
                }
                else
                {
                    string msg = string.Format("CertificateOutputFormat \"{0}\" not supported.", this.outputFormat);
                    throw new ipm80go(202, msg);
                }
            }
        }

        /// <summary>
        /// Creates a self-signed certificate for subject in the configured store and selects it.
        /// The native branch delegates to the three-argument overload with selfSigned true; the
        /// managed branch builds PFX bytes with ipm80fr.a and adds them to an X509Store.
        /// </summary>
        internal void a(string subject, int serialNumber)
        {
            if (!ipm80cr.q)
            {
                this.a(subject, serialNumber, true);
            }
            else
            {
                // No issuer certificate is passed here; the selected certificate's y() data, when
                // one is selected, goes in the slot after it together with certificateInfo.
                byte[] pfx = ipm80fr.a(subject, serialNumber, this.storePassword, this.validityDays, (ipm80ep)null, (this.certificate == null) ? null : this.certificate.y(), this.e());
                X509Certificate2 cert = null;
                // An empty store password is passed as null so the PFX is opened without a
                // password; the Exportable and PersistKeySet flags keep the private key exportable
                // and stored after import.
                if (this.storePassword.Length > 0)
                {
                    cert = new X509Certificate2(pfx, this.storePassword, X509KeyStorageFlags.Exportable | X509KeyStorageFlags.PersistKeySet);
                }
                else
                {
                    cert = new X509Certificate2(pfx, (string)null, X509KeyStorageFlags.Exportable | X509KeyStorageFlags.PersistKeySet);
                }
                // Store type 0 opens the CurrentUser location and every other value opens
                // LocalMachine.
                X509Store store = new X509Store(ipm80ca.b(this.storeName), (this.storeType == 0) ? StoreLocation.CurrentUser : StoreLocation.LocalMachine);
                store.Open(OpenFlags.ReadWrite);
                store.Add(cert);
                store.Close();
                // The new certificate is selected by subject within the configured store,
                // replacing the previous selection.
                this.certificate = new ipm80ep(this.storeType, this.storeName, this.storePassword, subject);
            }
        }

        /// <summary>
        /// Same as the self-signed creation except that the currently selected certificate acts as
        /// issuer: the native branch passes selfSigned false, and the managed branch hands the
        /// certificate to ipm80fr.a in place of the y() data.
        /// </summary>
        internal void b(string subject, int serialNumber)
        {
            if (!ipm80cr.q)
            {
                this.a(subject, serialNumber, false);
            }
            else
            {
                byte[] pfx = ipm80fr.a(subject, serialNumber, this.storePassword, this.validityDays, this.certificate, (ipm80dy)null, this.e());
                X509Certificate2 cert = null;
                if (this.storePassword.Length > 0)
                {
                    cert = new X509Certificate2(pfx, this.storePassword, X509KeyStorageFlags.Exportable | X509KeyStorageFlags.PersistKeySet);
                }
                else
                {
                    cert = new X509Certificate2(pfx, (string)null, X509KeyStorageFlags.Exportable | X509KeyStorageFlags.PersistKeySet);
                }
                X509Store store = new X509Store(ipm80ca.b(this.storeName), (this.storeType == 0) ? StoreLocation.CurrentUser : StoreLocation.LocalMachine);
                store.Open(OpenFlags.ReadWrite);
                store.Add(cert);
                store.Close();
                this.certificate = new ipm80ep(this.storeType, this.storeName, this.storePassword, subject);
            }
        }

        /// <summary>
        /// Fills the unsigned certificate fields: version field 2, the subject name, the serial
        /// number, the signature algorithm and a validity window from now to now plus validityDays.
        /// The serial bytes go into unmanaged memory that the caller must release with
        /// Marshal.FreeHGlobal.
        /// </summary>
        private ipm80ac CreateCertInfo(ipm80e subjectName, long serialNumber)
        {
            ipm80ac info = new ipm80ac();
            info.a = 2u;
            info.k = 0u;
            info.g = subjectName;
            // A zero serial number is replaced by the current tick count cast to int, which keeps
            // only its low 32 bits and can be negative; the cast value is then widened back to
            // long.
            if (serialNumber == 0)
                serialNumber = (int)DateTime.Now.Ticks;
            // BitConverter.GetBytes on a long always gives 8 bytes in the machine's byte order,
            // e.g. serial 1 gives 01 00 00 00 00 00 00 00 on a little-endian machine.
            byte[] serialBytes = BitConverter.GetBytes(serialNumber);
            info.b.b = Marshal.AllocHGlobal(serialBytes.Length);
            Marshal.Copy(serialBytes, 0, info.b.b, serialBytes.Length);
            info.b.a = serialBytes.Length;
            // The OID 1.2.840.113549.1.1.5 is SHA-1 with RSA; the added NUL character terminates
            // the string for the helper that reads it.
            byte[] algorithmOid = ipm80ca.f("1.2.840.113549.1.1.5" + (char)0);
            ipm80ae.a(algorithmOid, ref info);
            ipm80b fileTime = new ipm80b();
            ipm80v systemTime = new ipm80v();
            // The start time is the current system time converted to a file time; the same
            // systemTime struct is reused for the end time.
            ipm80n.a(ref systemTime);
            ipm80n.a(ref systemTime, ref fileTime);
            info.e = fileTime;
            // Only year, month and day are overwritten, so the end keeps the current time of day,
            // e.g. a call at 14:30 with 365 days ends at 14:30 one year of days later.
            DateTime expiry = DateTime.Now.AddDays(this.validityDays);
            systemTime.a = (short)expiry.Year;
            systemTime.b = (short)expiry.Month;
            systemTime.d = (short)expiry.Day;
            ipm80n.a(ref systemTime, ref fileTime);
            info.f = fileTime;
            return info;
        }

        /// <summary>
        /// Native creation path: makes a new key container, generates a key, builds the certificate
        /// fields, signs them (with the new key when selfSigned, otherwise with the selected
        /// issuer), adds the result to the configured store, links the container's key to it and
        /// selects the new certificate by subject.
        /// </summary>
        internal void a(string subject, int serialNumber, bool selfSigned)
        {
            IntPtr certContext = IntPtr.Zero;
            ipm80z name = new ipm80z();
            ipm80f0 provider = new ipm80f0();
            int keySpec = 1;
            ipm80ac certInfo = new ipm80ac();
            ipm80ga store = new ipm80ga();
            store.bg(this.storeType, this.storeName, this.storePassword);
            try
            {
                // The container name comes from the current tick count, so each call creates a
                // fresh container instead of reusing one.
                string containerName = "" + System.DateTime.Now.Ticks;
                provider.a(this.cspName, containerName, 8u);
                // The key is generated with keySpec 1 and the configured keyLength; the same
                // keySpec is used for the export, the signing and the key link below.
                provider.a(keySpec, (uint)this.keyLength);
                try
                {
                    name.a(subject);
                }
                catch (ipm80i ex)
                {
                    throw new ipm80go(ex, 283, ex.Message);
                }
                certInfo = this.CreateCertInfo(name.a(), serialNumber);
                // Starting buffer size for the public key export; the helper fills certInfo.h with
                // the new public key.
                int size = 3000;
                try
                {
                    ipm80ae.a(size, provider.c(), keySpec, ref certInfo.h);
                }
                catch (ipm80i ex)
                {
                    throw new ipm80go(ex, 283, ex.Message);
                }
                byte[] encoded = new byte[size];
                // For a self-signed certificate the issuer name is the subject name and the
                // signature uses the new key; size starts at 3000 and the helper sets it to the
                // encoded length, which the resize then keeps.
                if (selfSigned)
                {
                    certInfo.d = name.a();
                    try
                    {
                        ipm80ae.a(provider.c(), keySpec, certInfo, certInfo.c, encoded, ref size);
                    }
                    catch (ipm80i ex)
                    {
                        throw new ipm80go(ex, 283, ex.Message);
                    }
                    Array.Resize(ref encoded, size);
                }
                else
                {
                    // Issuer signing needs a selected certificate with a private key; the result
                    // replaces the 3000-byte buffer allocated above.
                    encoded = this.SignWithIssuer(certInfo);
                }
                // The encoded certificate is added to the store, and certContext receives a handle
                // that must be released in the finally block.
                store.a(encoded, 3, ref certContext);
                try
                {
                    // Links the generated container to the stored certificate so the certificate
                    // has a private key; store type 1 passes flag value 32 and every other type
                    // passes 0. Failures become error 282.
                    ipm80ae.a(containerName, cspName, (uint)(this.storeType == 1 ? 32 : 0), keySpec, 1u, certContext);
                }
                catch (ipm80i ex)
                {
                    throw new ipm80go(ex, 282, ex.Message);
                }
                this.certificate = new ipm80ep(this.storeType, this.storeName, this.storePassword, subject);
            }
            finally
            {
                // The certificate handle and the unmanaged serial buffer are both released whether
                // creation succeeded or threw; each is released only when it was actually set.
                if (certContext != IntPtr.Zero)
                {
                    ipm80j.a(certContext);
                }
                // certInfo.b.b is set by CreateCertInfo; if an exception is thrown before that
                // call, the pointer is still zero and nothing is freed.
                if (certInfo.b.b != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(certInfo.b.b);
                }
            }
        }

        /// <summary>
        /// Signs certInfo with the private key of the selected certificate and returns the encoded
        /// certificate trimmed to its real length. The selection acts as issuer: its subject
        /// becomes the issuer name, and a missing certificate, handle or private key throws.
        /// </summary>
        private byte[] SignWithIssuer(ipm80ac certInfo)
        {
            int size = 3000;
            byte[] buffer = new byte[size];
            if (this.certificate == null)
            {
                string msg = "Can't find Issuer certificate.";
                throw new ipm80go(272, msg);
            }
            // The cast assumes the selection is backed by an ipm80ga store; the issuer is located
            // in it using am() and ao() of the selected certificate.
            ipm80ga store = (ipm80ga)this.certificate.al();
            IntPtr issuerContext = store.a(this.certificate.am(), this.certificate.ao());
            if (issuerContext == IntPtr.Zero || ipm80ae.a(issuerContext) == IntPtr.Zero)
            {
                throw new ipm80go(144, "Can't find Issuer certificate.");
            }
            // The issuer name written into the new certificate is read from the issuer's own
            // handle, so it matches the issuer exactly.
            certInfo.d = ipm80ae.k(issuerContext);
            IntPtr keyProvider = IntPtr.Zero;
            int keySpec = 0;
            bool mustFree = false;
            // Fetches the issuer's private key provider and key spec from its handle; when this
            // fails, error 286 is thrown before any signing.
            if (!ipm80j.a(issuerContext, 1, ref keyProvider, ref keySpec, ref mustFree))
            {
                string msg = "Cannot acquire Issuer private key.";
                throw new ipm80go(286, msg);
            }
            try
            {
                // Signs with the algorithm taken from the issuer handle through ipm80ae.l, writing
                // into the 3000-byte buffer; size is updated to the bytes actually produced.
                ipm80ae.a(keyProvider, keySpec, certInfo, ipm80ae.l(issuerContext), buffer, ref size);
            }
            catch (ipm80i ex)
            {
                throw new ipm80go(ex, 283, ex.Message);
            }
            // Copies only the first size bytes, e.g. a 1200-byte certificate yields a 1200-byte
            // array instead of the 3000-byte buffer.
            byte[] encoded = new byte[size];
            Array.Copy(buffer, 0, encoded, 0, size);
            return encoded;
        }

        /// <summary>
        /// Deletes the selected certificate through certificate.k() and then clears the selection;
        /// with nothing selected it throws error 272 and nothing is deleted.
        /// </summary>
        internal void d()
        {
            if (this.certificate == null)
            {
                string msg = "A certificate must be specified prior to this operation.";
                throw new ipm80go(272, msg);
            }
            this.certificate.k();
            this.a((ipm80ep)null);
        }

        /// <summary>
        /// Imports the certificate matching subject from a PFX file into the configured store. The
        /// native branch opens the file as a type 2 store and copies the match over; the managed
        /// branch adds the file's certificate to an X509Store.
        /// </summary>
        internal void a(string pfxFile, string password, string subject)
        {
            if (!ipm80cr.q)
            {
                // Store types 2 and 3 are rejected with error 282 before any file is opened.
                if (2 == this.h() || 3 == this.h())
                {
                    string msg = "Cannot import certificates into a PFX store.";
                    throw new ipm80go(282, msg);
                }
                ipm80ga targetStore = new ipm80ga();
                targetStore.bg(this.storeType, this.storeName, this.storePassword);
                ipm80ga pfxStore = new ipm80ga();
                // The PFX path is passed as the store name bytes and the given password as the
                // store password.
                pfxStore.bg(2, ipm80ca.f(pfxFile), password);
                targetStore.a(pfxStore.a(subject, (byte[])null), 3);
            }
            else
            {
                X509Store store = new X509Store(ipm80ca.b(this.storeName), (this.storeType == 0) ? StoreLocation.CurrentUser : StoreLocation.LocalMachine);
                store.Open(OpenFlags.ReadWrite);
                // The whole file is read into memory; an empty password is passed as null so a
                // password-free PFX can be opened.
                X509Certificate2 cert = new X509Certificate2(File.ReadAllBytes(pfxFile), password.Length == 0 ? null : password, X509KeyStorageFlags.Exportable | X509KeyStorageFlags.PersistKeySet);
                store.Add(cert);
                store.Close();
            }
        }

        /// <summary>
        /// Exports the selected certificate, with its private key, to a PFX file protected by
        /// password.
        /// </summary>
        internal void b(string pfxFile, string password)
        {
            if (!ipm80cr.q)
            {
                if (this.certificate == null)
                {
                    string msg = "No certificate selected.  Please select a certificate first.";
                    throw new ipm80go(144, msg);
                }
                // A temporary in-memory store holds only the selected certificate, so the export
                // contains just that certificate; the store handle is released on every exit.
                IntPtr memoryStore = ipm80j.a(2, 0, IntPtr.Zero, 0, (string)null);
                ipm80ga store = (ipm80ga)this.certificate.al();
                // The certificate handle comes from the selection's own ipm80ga store located by
                // am() and ao(); if adding it fails, the memory store is closed here because the
                // try/finally below has not started yet.
                if (!ipm80j.a(memoryStore, store.a(this.certificate.am(), this.certificate.ao()), 3))
                {
                    ipm80j.a(memoryStore, 0);
                    throw new ipm80go(282, "Can't add certificate to store.");
                }
                j2cs.ipm80o file = null;
                try
                {
                    ipm80e emptyName = new ipm80e();
                    byte[] pfx = null;
                    try
                    {
                        // The first argument passes twice the value of certificate.aq() to the
                        // export helper; helper failures become error 288.
                        pfx = ipm80ae.a(this.certificate.aq() * 2, memoryStore, emptyName, password, 4u);
                    }
                    catch (ipm80i ex)
                    {
                        throw new ipm80go(ex, 288, ex.Message);
                    }
                    try
                    {
                        file = new j2cs.ipm80o(pfxFile);
                    }
                    catch (ipm80go ex)
                    {
                        // Open and write failures keep the code from the caught error but get
                        // their own message, so a caller can tell which step failed.
                        throw new ipm80go(ex.b(), "Can't open certificate file.");
                    }
                    try
                    {
                        if (pfx != null)
                        {
                            file.c9(pfx, 0, pfx.Length);
                        }
                    }
                    catch (ipm80go ex)
                    {
                        throw new ipm80go(ex.b(), "Can't write to certificate file.");
                    }
                }
                finally
                {
                    if (file != null)
                    {
                        file.dq();
                    }
                    if (memoryStore != IntPtr.Zero)
                    {
                        ipm80j.a(memoryStore, 0);
                    }
                }
            }
            else
            {
                X509Store store = new X509Store(ipm80ca.b(this.storeName), (this.storeType == 0) ? StoreLocation.CurrentUser : StoreLocation.LocalMachine);
                store.Open(OpenFlags.ReadWrite);
                // Every certificate in the store is checked: "*" matches all, otherwise ipm80fr.a
                // compares the selected subject with each certificate's subject.
                foreach (X509Certificate2 cert in store.Certificates)
                {
                    if (this.certificate.am().Equals("*") || ipm80fr.a(this.certificate.am(), cert.Subject))
                    {
                        // Each match writes pfxFile again, so with several matches the file ends
                        // up holding the last one exported.
                        File.WriteAllBytes(pfxFile, cert.Export(X509ContentType.Pfx, password.Length == 0 ? null : password));
                    }
                }
                store.Close();
            }
        }

        /// <summary>
        /// Creates a new key pair in the named container using the configured CSP, keyType and
        /// keyLength, and throws error 221 when the container already holds a key of that type.
        /// </summary>
        internal void e(string containerName)
        {
            if (!ipm80cr.q)
            {
                IntPtr provider = IntPtr.Zero;
                IntPtr key = IntPtr.Zero;
                try
                {
                    // First tries to open an existing container and only then asks for a new one
                    // with flag 8, so an existing empty container is reused instead of failing.
                    if (!ipm80j.aod(ref provider, containerName, this.cspName, 1u, 0u))
                    {
                        if (!ipm80j.aod(ref provider, containerName, this.cspName, 1u, 8u))
                        {
                            string msg = string.Format("Could not create new keyset: {0}", ipm80d.b());
                            throw new ipm80go(221, msg);
                        }
                    }
                    // Successfully getting a key of keyType means one already exists; this call
                    // fails on purpose when there is no key, and only then does generation go
                    // ahead.
                    if (ipm80j.aoj(provider, this.keyType, ref key))
                    {
                        string msg = "Could not generate key: a key with that name already exists.";
                        throw new ipm80go(221, msg);
                    }
                    // The flag packs keyLength into the upper 16 bits with bit 0 set, e.g. 1024 <<
                    // 16 | 1 = 67108865; generation failures become error 222 with the provider's
                    // error text.
                    if (!ipm80j.aof(provider, this.keyType, (uint)((this.keyLength << 16) | 1), ref key))
                    {
                        string error = ipm80d.b();
                        throw new ipm80go(222, "Could not generate key: " + error);
                    }
                }
                finally
                {
                    // The provider and key handles are released separately, each only when it was
                    // obtained.
                    if (provider != IntPtr.Zero)
                    {
                        ipm80j.aoe(provider, 0u);
                    }
                    if (key != IntPtr.Zero)
                    {
                        ipm80j.aog(key);
                    }
                }
            }
            else
            {
                // CspKeyContainerInfo will tell us whether a key container with this name already exists.
                var info = new CspKeyContainerInfo(new CspParameters(1, this.cspName, containerName));
                if (info.Accessible)
                {
                    string msg = "Could not generate key: a key with that name already exists.";
                    throw new ipm80go(221, msg);
                }
                var parameters = new CspParameters(1, this.cspName, containerName);
                // Sets the key type on the parameters; the RSACryptoServiceProvider built from
                // them with a named container generates a key of keyLength bits and keeps it in
                // that container.
                parameters.KeyNumber = this.keyType;
                // Create the RSA Crypto Service Provider and create a key.
                var rsa = new RSACryptoServiceProvider(this.keyLength, parameters);
            }
        }

        /// <summary>
        /// Deletes the named key container from the configured CSP; a native failure becomes error
        /// 221.
        /// </summary>
        internal void c(string containerName)
        {
            if (!ipm80cr.q)
            {
                IntPtr provider = IntPtr.Zero;
                try
                {
                    // Flag 16 asks the acquire call to delete the container; the handle is
                    // released only if it came back non-zero.
                    if (!ipm80j.aod(ref provider, containerName, this.cspName, 1u, 16u))
                    {
                        throw new ipm80go(221, "Could not delete keyset.");
                    }
                }
                finally
                {
                    if (provider != IntPtr.Zero)
                    {
                        ipm80j.aoe(provider, 0u);
                    }
                }
            }
            else
            {
                // Create the RSA Crypto Service Provider object using a key container name.
                var rsa = new RSACryptoServiceProvider(new CspParameters(1, this.cspName, containerName));
                // Turning off persistence and then calling Clear removes the container's key from
                // the CSP instead of keeping it.
                rsa.PersistKeyInCsp = false;
                rsa.Clear();
            }
        }

        /// <summary>
        /// Builds a PKCS#10 request for subject, signed with the key in containerName, and returns
        /// it as text between "NEW CERTIFICATE REQUEST" markers.
        /// </summary>
        internal string a(string subject, string containerName)
        {
            if (!ipm80cr.q)
            {
                ipm80f2 writer = new ipm80f2();
                ipm80z name = new ipm80z();
                ipm80f0 provider = new ipm80f0();
                // When the container or key cannot be opened, e(containerName) creates the key and
                // the open is retried once; an error on the retry goes to the caller.
                try
                {
                    provider.a(this.cspName, containerName);
                    provider.b(this.keyType);
                }
                catch
                {
                    this.e(containerName);
                    provider.a(this.cspName, containerName);
                    provider.b(this.keyType);
                }
                try
                {
                    name.a(subject);
                }
                catch (ipm80i ex)
                {
                    throw new ipm80go(ex, 283, ex.Message);
                }
                ipm80t request = new ipm80t();
                request.b = name.a();
                request.d = 0;
                request.a = 0;
                // Starting size for the public key export into request.c; request.d and request.a
                // are set to 0 just above.
                int keySize = 1000;
                try
                {
                    ipm80ae.a(keySize, provider.c(), this.keyType, ref request.c);
                }
                catch (ipm80i ex)
                {
                    throw new ipm80go(ex, 283, ex.Message);
                }
                byte[] algorithmOid = ipm80ca.f("1.2.840.113549.1.1.5" + (char)0);
                // The SHA-1 with RSA OID is NUL-terminated for the signing helper; size starts at
                // 2000 and is set to the encoded length, which ipm80ca.h then keeps.
                int size = 2000;
                byte[] encoded = new byte[size];
                try
                {
                    ipm80ae.a(provider.c(), this.keyType, algorithmOid, request, encoded, ref size);
                }
                catch (ipm80i ex)
                {
                    throw new ipm80go(ex, 285, ex.Message);
                }
                encoded = ipm80ca.h(encoded, 0, size);
                writer.e(ipm80ca.c(encoded, "NEW CERTIFICATE REQUEST"));
                return ipm80ca.b(writer.f());
            }
            else
            {
                // Unlike the native branch, a missing container is not created here; it throws
                // error 221.
                var info = new CspKeyContainerInfo(new CspParameters(1, this.cspName, containerName));
                if (!info.Accessible)
                {
                    string msg = "Could not find key: a key with that name does not exist.";
                    throw new ipm80go(221, msg);
                }
                var parameters = new CspParameters(1, this.cspName, containerName);
                parameters.KeyNumber = this.keyType;
                var rsa = new RSACryptoServiceProvider(parameters);
                // Only public parameters are exported; modulus and exponent go into the public key
                // structure as positive integers built with ipm80am(1, ...).
                RSAParameters keyParameters = rsa.ExportParameters(false);
                var publicKey = new ipm80hq();
                publicKey.a.a = new ipm80am(1, keyParameters.Modulus).l();
                publicKey.b.a = new ipm80am(1, keyParameters.Exponent).l();
                var encoded = publicKey.c();
                // A DER BIT STRING starts with a count of unused bits, so a zero byte is put in
                // front of the encoded key, e.g. a 140-byte key becomes 141 bytes.
                var keyBits = new byte[encoded.Length + 1];
                Array.Copy(encoded, 0, keyBits, 1, encoded.Length);
                var request = new ipm80aq();
                request.a.b.a = ipm80fr.d(subject);
                request.a.c.a.a.a = ipm80h5.c;
                request.a.c.b.a = keyBits;
                request.b.a.a = ipm80h5.f;
                // The request body is signed with SHA-1 and the signature gets the same leading
                // zero byte before the whole request is DER-encoded.
                encoded = rsa.SignData(request.a.c(), new SHA1CryptoServiceProvider());
                var signatureBits = new byte[encoded.Length + 1];
                Array.Copy(encoded, 0, signatureBits, 1, encoded.Length);
                request.c.a = signatureBits;
                var der = request.c();
                return ipm80ca.b(ipm80ca.c(der, "NEW CERTIFICATE REQUEST"));
            }
        }

        /// <summary>
        /// Signs a PEM or DER certificate request with the selected certificate as issuer and
        /// returns the new certificate as text between "CERTIFICATE" markers; serialNumber becomes
        /// its serial.
        /// </summary>
        internal string a(byte[] request, long serialNumber)
        {
            if (!ipm80cr.q)
            {
                byte[] der = ipm80ca.b(request, "NEW CERTIFICATE REQUEST");
                int size = 2048;
                byte[] decoded = new byte[size];
                // Decodes the request DER into a buffer of at most 2048 bytes; a failure throws
                // ipm80f.
                if (!ipm80j.a(65537, 4, der, decoded.Length, 0, decoded, ref size))
                {
                    throw new ipm80f();
                }
                ipm80t requestInfo = ipm80ae.a(decoded);
                ipm80ac certInfo = this.CreateCertInfo(requestInfo.b, serialNumber);
                // The new certificate takes its subject and public key straight from the request.
                certInfo.h = requestInfo.c;
                byte[] encoded = this.SignWithIssuer(certInfo);
                // Releases the serial buffer that CreateCertInfo allocated once signing has
                // returned.
                Marshal.FreeHGlobal(certInfo.b.b);
                byte[] pem = ipm80ca.c(encoded, "CERTIFICATE");
                return ipm80ca.b(pem);
            }
            else
            {
                if (this.certificate == null)
                {
                    string msg = "Can't find Issuer certificate.";
                    throw new ipm80go(272, msg);
                }
                // The managed branch builds the certificate structure by hand instead of using
                // CreateCertInfo.
                byte[] der = ipm80ca.b(request, "NEW CERTIFICATE REQUEST");
                ipm80aq csr = new ipm80aq();
                csr.a(der);
                ipm80ap version = new ipm80ap();
                version.a = 2;
                ipm80f5 cert = new ipm80f5();
                cert.a.a.agq = version;
                // The serial bytes come from serialNumber through ipm80ca.a and are stored as a
                // positive integer, so no zero replacement is applied here.
                cert.a.b.a = new ipm80am(1, ipm80ca.a(serialNumber)).l();
                cert.a.c.a.a = "1.2.840.113549.1.1.11";
                // The issuer name is built from the selected certificate's subject, and the
                // validity runs from the current UTC time to validityDays later.
                cert.a.d.a = ipm80fr.d(this.certificate.am());
                cert.a.e.a.ms = ipm80fr.a(System.DateTime.UtcNow);
                cert.a.e.b.ms = ipm80fr.a(System.DateTime.UtcNow.AddDays(this.validityDays));
                cert.a.f = csr.a.b;
                cert.a.g.a.a.a = ipm80h5.c;
                // Subject and public key bits are copied from the decoded request, and the
                // algorithm OIDs use 1.2.840.113549.1.1.11, SHA-256 with RSA, matching the SHA256
                // signing below.
                cert.a.g.b = csr.a.c.b;
                cert.b.a.a = "1.2.840.113549.1.1.11";
                // The issuer's RSA parameters come from ipm80fr.b on the selection and must
                // include the private part for ipm80bu to sign.
                RSAParameters key = (RSAParameters)ipm80fr.b(this.certificate);
                ipm80bu signer = new ipm80bu();
                signer.ImportParameters(key);
                byte[] signature = signer.a(cert.a.c(), new SHA256CryptoServiceProvider());
                // A non-empty signature gets a leading zero byte for the BIT STRING unused-bit
                // count; a null or empty signature is stored as it is.
                if (signature != null && signature.Length > 0)
                {
                    byte[] signatureBits = new byte[signature.Length + 1];
                    j2cs.ipm80m.a(signature, 0, signatureBits, 1, signature.Length);
                    cert.c.a = signatureBits;
                }
                else
                {
                    cert.c.a = signature;
                }
                return ipm80ca.b(ipm80ca.c(cert.c(), "CERTIFICATE"));
            }
        }

        /// <summary>
        /// Imports a PEM or DER certificate into the configured store and links it to the key in
        /// containerName, so the stored certificate has a private key.
        /// </summary>
        internal void a(byte[] certData, string containerName)
        {
            if (!ipm80cr.q)
            {
                IntPtr certContext = IntPtr.Zero;
                int keySpec = 1;
                ipm80f0 provider = new ipm80f0();
                try
                {
                    provider.a(this.cspName, containerName);
                    byte[] der = ipm80ca.b(certData, "CERTIFICATE");
                    ipm80ga store = new ipm80ga();
                    store.bg(this.storeType, this.storeName, this.storePassword);
                    store.a(der, 3, ref certContext);
                    try
                    {
                        // Links keySpec 1 of the container to the stored certificate handle;
                        // failures become error 282 and the handle is still released in the
                        // finally block.
                        ipm80ae.a(containerName, cspName, 0u, keySpec, 1u, certContext);
                    }
                    catch (ipm80i ex)
                    {
                        throw new ipm80go(ex, 282, ex.Message);
                    }
                    // The imported certificate is selected using its DER bytes instead of a
                    // subject string.
                    this.certificate = new ipm80ep(this.storeType, this.storeName, this.storePassword, der);
                }
                finally
                {
                    if (certContext != IntPtr.Zero)
                    {
                        ipm80j.a(certContext);
                    }
                }
            }
            else
            {
                // The container must already exist; otherwise error 221 is thrown before the
                // certificate is parsed.
                var info = new CspKeyContainerInfo(new CspParameters(1, this.cspName, containerName));
                if (!info.Accessible)
                {
                    string msg = "Could not find key: a key with that name does not exist.";
                    throw new ipm80go(221, msg);
                }
                var parameters = new CspParameters(1, this.cspName, containerName);
                parameters.KeyNumber = this.keyType;
                var rsa = new RSACryptoServiceProvider(parameters);
                byte[] der = ipm80ca.b(certData, "CERTIFICATE");
                var cert = new X509Certificate2(der);
                // Attaching the RSA provider gives the certificate its private key before it is
                // added to the store selected by storeType.
                cert.PrivateKey = rsa;
                X509Store store = new X509Store(ipm80ca.b(this.storeName), (this.storeType == 0) ? StoreLocation.CurrentUser : StoreLocation.LocalMachine);
                store.Open(OpenFlags.ReadWrite);
                store.Add(cert);
                store.Close();
            }
        }

        /// <summary>
        /// Lists every key container of the configured CSP, reporting each key pair found with its
        /// algorithm and bit length. Only the native branch supports this; the managed branch
        /// throws error 702.
        /// </summary>
        internal string v()
        {
            if (!ipm80cr.q)
            {
                uint contextFlags = 0xF0000000u;
                uint enumFlags = 1u;
                byte[] buffer = new byte[1000];
                // The length offered is one less than the buffer, so the last byte stays zero and
                // ReadString always finds a terminator.
                int length = buffer.Length - 1;
                output = new StringWriter();
                ipm80f0 provider = new ipm80f0();
                provider.a(cspName, (string)null, contextFlags);
                string containerName = "";
                // The first call uses flag 1 and later calls use 0, so enumeration starts at the
                // first container and then moves on; the loop ends when the call returns false.
                while (ipm80j.aoh(provider.c(), 2u, buffer, ref length, enumFlags))
                {
                    dw();
                    enumFlags = 0u;
                    containerName = this.ReadString(buffer);
                    ipm80f0 container = new ipm80f0();
                    try
                    {
                        container.a(this.cspName, containerName, 0u);
                        if (container.a(1))
                        {
                            this.a(container, 1, containerName);
                        }
                        if (container.a(2))
                        {
                            this.a(container, 2, containerName);
                        }
                    }
                    catch
                    {
                        // A container that cannot be opened is still reported, with key spec 0, an
                        // empty algorithm and 0 bits.
                        this.a(containerName, 0, "", 0);
                    }
                    // The enumeration call overwrites length with the returned size, so it is
                    // restored before the next call.
                    length = buffer.Length - 1;
                }
                return this.output.ToString();
            }
            else
            {
                throw new ipm80go(702, "Functionality not available");
            }
        }

        /// <summary>
        /// Returns the text before the first zero byte, as found by ipm80f2.b with a one-byte zero
        /// terminator.
        /// </summary>
        private string ReadString(byte[] buffer)
        {
            int length;
            byte[] terminator = new byte[1];
            length = ipm80f2.b(buffer, terminator);
            return ipm80ca.d(buffer, 0, length);
        }

        /// <summary>
        /// Reports one key of a container: the algorithm name comes from query 7 and the bit length
        /// from the first four bytes returned by query 9; a failed query leaves the empty name or
        /// 0.
        /// </summary>
        internal void a(ipm80f0 container, int keySpec, string containerName)
        {
            // A container without a key handle is skipped and not reported.
            if (container.e() != IntPtr.Zero)
            {
                int bits = 0;
                byte[] buffer = new byte[1000];
                int length = buffer.Length;
                string algorithm = "";
                if (ipm80j.aoi(container.e(), 7u, buffer, ref length, 0u))
                {
                    algorithm = ipm80y.a(ipm80j.a(3u, buffer, 0));
                }
                if (ipm80j.aoi(container.e(), 9u, buffer, ref length, 0u))
                {
                    bits = BitConverter.ToInt32(buffer, 0);
                }
                this.a(containerName, keySpec, algorithm, bits);
            }
        }

        internal void j()
        {
            Reset();
        }

        /// <summary>
        /// Restores the defaults for selection, store and password fields and makes a new default
        /// container name; keyLength, keyType, validityDays, cspName, certComment and outputFormat
        /// keep their current values.
        /// </summary>
        private void Reset()
        {
            this.reservedValue = ipm80cr.ny;
            this.exponent = 65537;
            this.a((ipm80ep)null);
            this.storeType = 0;
            this.storeName = ipm80ca.f("MY");
            this.storePassword = ipm80cr.ny;
            this.reservedText = ipm80cr.ny;
            this.extraOptions = ipm80cr.ny;
            this.generatedKeyLength = 1024;
            // The default container name is the current tick count, so each reset produces a
            // different name.
            b("" + System.DateTime.Now.Ticks);
        }

        /// <summary>
        /// Lists the current user's certificate stores. Natively each store arrives through the
        /// OnStoreFound callback, and a failed enumeration throws error 279. The managed branch
        /// returns the names read from the registry.
        /// </summary>
        internal string t()
        {
            output = new StringWriter();
            if (!ipm80cr.q)
            {
                if (!ipm80j.a(65536, System.IntPtr.Zero, System.IntPtr.Zero, storeEnumerated))
                {
                    dw();
                    string msg = string.Format("Error enumerating certificate stores: {0}", ipm80d.b());
                    throw new ipm80go(279, msg);
                }
            }
            else
            {
                // Here the returned text is the CRLF-joined list from ListStores, not the output
                // writer, though each name is written to the writer too.
                return this.ListStores(Microsoft.Win32.Registry.CurrentUser);
            }

            return output.ToString();
        }

        /// <summary>
        /// Same as t() but for the local machine's stores, using flag value 131072 natively and the
        /// LocalMachine registry root otherwise.
        /// </summary>
        internal string i()
        {
            output = new StringWriter();
            if (!ipm80cr.q)
            {
                if (!ipm80j.a(131072, System.IntPtr.Zero, System.IntPtr.Zero, storeEnumerated))
                {
                    dw();
                    string msg = string.Format("Error enumerating certificate stores: {0}", ipm80d.b());
                    throw new ipm80go(279, msg);
                }
                return output.ToString();
            }
            else
            {
                return this.ListStores(Microsoft.Win32.Registry.LocalMachine);
            }
        }

        /// <summary>
        /// Reads the subkey names under Software\Microsoft\SystemCertificates of root, reports each
        /// through g and joins them with CRLF; a missing key returns ipm80cr.ny.
        /// </summary>
        private string ListStores(Microsoft.Win32.RegistryKey root)
        {
            Microsoft.Win32.RegistryKey key = root.OpenSubKey("Software\\Microsoft\\SystemCertificates");
            if (key == null)
            {
                return ipm80cr.ny;
            }
            string result = ipm80cr.ny;
            string[] names = key.GetSubKeyNames();
            int index = 0;
            while (index < names.Length)
            {
                string name = ipm80ca.g(names[index]);
                this.g(name);
                // A separator goes only before names after the first, e.g. names "My" and "Root"
                // give "My\r\nRoot".
                result += (result.Length > 0 ? "\r\n" : ipm80cr.ny) + name;
                index++;
            }
            key.Close();
            return result;
        }

        /// <summary>
        /// Lists every certificate in the configured store with subject, issuer, serial number and
        /// whether it has a private key, returning the collected lines.
        /// </summary>
        internal string l()
        {
            output = new StringWriter();

            if (!ipm80cr.q)
            {
                ((ipm80cr)this).d(null);
                // The selection is saved and restored in finally, because each reported
                // certificate is selected for the duration of its event.
                ipm80ep saved = certificate;
                try
                {
                    certificate = null;
                    ipm80ga store = new ipm80ga();
                    store.bg(storeType, storeName, storePassword);
                    int encoding = 65537;
                    IntPtr current = IntPtr.Zero;
                    IntPtr previous = IntPtr.Zero;
                    while (true)
                    {
                        dw();
                        // Passing the previous handle back continues the enumeration; a zero
                        // handle means the store has no more certificates.
                        current = store.a(encoding, 0, previous);
                        previous = current;
                        if (current == IntPtr.Zero)
                        {
                            break;
                        }
                        dw();
                        string subject = ipm80y.c(current);
                        string issuer = ipm80y.i(current);
                        string serialNumber = ipm80y.d(current);
                        int keySpec = 0;
                        // A positive key spec read from the certificate's property means a private
                        // key is available, which becomes the hasPrivateKey flag.
                        ipm80j.a(current, 6, System.IntPtr.Zero, ref keySpec);
                        byte[] encoded = ipm80y.o(current);
                        encoded = ipm80ca.c(encoded, "CERTIFICATE");
                        // Selecting the current item while the event fires lets event handlers act
                        // on it through the selection.
                        certificate = new ipm80ep(storeType, storeName, storePassword, subject);
                        a(encoded, subject, issuer, serialNumber, keySpec > 0);
                    }
                }
                finally
                {
                    certificate = saved;
                }
            }
            else
            {
                try
                {
                    // Any failure while opening or reading the store becomes error 271 with the
                    // original message added.
                    ipm80is store = this.CreateStore();
                    ipm80ep[] certs = store.aw();
                    foreach (ipm80ep cert in certs)
                    {
                        a(cert.ai(), cert.am(), cert.j(), cert.w(), cert.ak());
                    }
                }
                catch (Exception ex)
                {
                    throw new ipm80go(271, "Cannot open certificate store: " + ex.Message);
                }
            }

            return output.ToString();
        }

        /// <summary>
        /// Chooses the store implementation: the native branch always uses ipm80ga, while the
        /// managed branch maps store types 2 and 3 to ipm80gj, 6 and above to ipm80ce, and 0 and 1
        /// to ipm80is.
        /// </summary>
        private ipm80is CreateStore()
        {
            ipm80is store = null;

            if (!ipm80cr.q)
            {
                store = new ipm80ga();
            }
            else if (this.storeType == 3 || this.storeType == 2)
            {
                store = new ipm80gj();
            }
            else if (this.storeType >= 6)
            {
                store = new ipm80ce();
            }
            else if (this.storeType == 0 || this.storeType == 1)
            {
                store = new ipm80is();
            }
            else
            {
                // Store types 4, 5 and negative values have no managed store and throw error 271.
                throw new ipm80go(271, "Store type not supported.");
            }

            store.bg(storeType, storeName, storePassword);
            return store;
        }

        /// <summary>
        /// Reports every certificate in the chain of the selected certificate, with chain status
        /// values, and returns the collected lines; with nothing selected it throws error 272.
        /// </summary>
        internal string n()
        {
            string msg;

            if (certificate == null)
            {
                msg = "A certificate must be specified prior to this operation.";
                throw new ipm80go(272, msg);
            }
            output = new StringWriter();
            if (!ipm80cr.q)
            {
                ((ipm80cr)this).d(null);
                IntPtr chainContext = IntPtr.Zero;
                try
                {
                    IntPtr certContext = certificate.i();
                    if (certContext == IntPtr.Zero)
                    {
                        // When the selection has no certificate handle, an empty string is
                        // returned and nothing is reported.
                        return "";
                    }
                    try
                    {
                        chainContext = ipm80ae.j(certContext);
                    }
                    catch (ipm80i ex)
                    {
                        throw new ipm80go(ex, 274, ex.Message);
                    }
                    IntPtr chain = ipm80ae.i(chainContext);
                    int chainCount = ipm80ae.h(chainContext);
                    // Walks each simple chain and, within it, each element until the count is
                    // reached or an element has no certificate handle, moving to the next element
                    // and next chain by pointer.
                    for (int i = 0; i < chainCount; i++)
                    {
                        dw();
                        IntPtr element = ipm80ae.f(chain);
                        int elementCount = ipm80ae.e(chain);
                        for (int j = 0; j < elementCount && ipm80ae.d(element) != IntPtr.Zero; j++)
                        {
                            string subject = "";
                            string issuer = "";
                            dw();
                            IntPtr elementContext = ipm80ae.d(element);
                            subject = ipm80y.c(elementContext);
                            issuer = ipm80y.i(elementContext);
                            string serialNumber = ipm80y.d(elementContext);
                            byte[] encoded = ipm80y.o(elementContext);
                            encoded = ipm80ca.c(encoded, "CERTIFICATE");
                            // The status pair is read from the chain context, so every element of
                            // the chain is reported with the same two values.
                            nsoftware.Sys.Internal.Public.ipm80a flags = ipm80ae.b(chainContext);
                            this.a(encoded, subject, issuer, serialNumber, flags.a, flags.b);
                            element = ipm80ae.c(element);
                        }
                        chain = ipm80ae.g(chain);
                    }
                }
                finally
                {

                    if (chainContext != IntPtr.Zero)
                    {
                        // The chain context is released only when it was built.
                        ipm80j.b(chainContext);
                    }
                }
            }
            else
            {
                // The managed branch reports the chain certificates from certificate.ah() with
                // status and info both 0.
                ipm80ep[] chainCerts = certificate.ah();
                foreach (ipm80ep cert in chainCerts)
                {
                    a(cert.ai(), cert.am(), cert.j(), cert.w(), 0, 0);
                }
            }
            return output.ToString();
        }

        /// <summary>
        /// Native callback for each store found: reports the name, then returns true to continue
        /// only while base.u is null.
        /// </summary>
        private bool OnStoreFound(IntPtr name, uint flags, IntPtr storeInfo, IntPtr reserved, IntPtr arg)
        {
            g(Marshal.PtrToStringUni(name));
            return base.u == null;
        }

        /// <summary>
        /// Forwards a chain element to the owner and writes subject, issuer, serial and the two
        /// status values, the last two in hex, e.g. status 32 becomes "20".
        /// </summary>
        internal virtual void a(byte[] encoded, string subject, string issuer, string serialNumber, int status, int info)
        {
            if (owner != null)
            {
                owner.c(encoded, subject, issuer, serialNumber, status, info);
            }
            output.WriteLine("{0}\t{1}\t{2}\t{3:x}\t{4:x}", subject, issuer, serialNumber, status, info);

        }

        /// <summary>
        /// Forwards a store certificate to the owner and writes a tab-separated line whose last
        /// column is True or False for the private key.
        /// </summary>
        internal virtual void a(byte[] encoded, string subject, string issuer, string serialNumber, bool hasPrivateKey)
        {
            if (owner != null)
            {
                owner.d(encoded, subject, issuer, serialNumber, hasPrivateKey);
            }
            output.WriteLine("{0}\t{1}\t{2}\t{3}", subject, issuer, serialNumber, hasPrivateKey);
        }

        /// <summary>
        /// Forwards a key container entry to the owner and writes name, key spec, algorithm and bit
        /// length as one tab-separated line.
        /// </summary>
        internal virtual void a(string containerName, int keySpec, string algorithm, int bits)
        {
            if (owner != null)
            {
                owner.f(containerName, keySpec, algorithm, bits);
            }
            output.WriteLine("{0}\t{1}\t{2}\t{3}", containerName, keySpec, algorithm, bits);
        }

        /// <summary>
        /// Errors go only to the owner; nothing is written to the output text.
        /// </summary>
        public override void d1(int code, string message)
        {
            if (owner != null)
            {
                owner.e(code, message);
            }
        }

        /// <summary>
        /// Forwards a store name to the owner and writes it as its own line in the output text.
        /// </summary>
        internal virtual void g(string name)
        {
            if (owner != null)
            {
                owner.g(name);
            }
            output.WriteLine(name);
        }
    }
}
