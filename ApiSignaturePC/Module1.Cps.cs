/*
 * Declares the native entry points of the CPS card library and the C runtime allocator, plus
 * helpers that convert between bytes and uppercase hexadecimal text.
 * ApiSIGNGetCondensatEtSignature ties these together. It hashes the data with SHA-256 and
 * hex-encodes the digest. It then asks the card on the shared session sessionCPS to sign that
 * digest, decodes the hex PKCS#7 reply to bytes and writes the result as base64. FermerSessionCPS
 * closes that shared session and resets it to zero, so a second call does nothing.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Cryptography;

internal partial class Module1
{
	[SuppressUnmanagedCodeSecurity]
	[DllImport("portesdll.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	public unsafe static extern ushort CPS_GenereDefiAuthen(ushort numeroSession, ushort* infosCPS2HexFormat, byte* defiAuthentif, CPS_StatusService* status);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("portesdll.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	public unsafe static extern ushort CPS_PresCodePorteur(ushort numeroSession, byte* codePorteur, CPS_StatusService* status, ushort* carteBloquee);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("portesdll.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	public unsafe static extern ushort CPS_InformationsPS2(ushort numeroSession, CPS_InfosPS2* infosPS2CarteCps, CPS_StatusService* status, ushort* carteBloquee);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("portesdll.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	public unsafe static extern ushort CPS_VerifSign2(ushort numeroSession, ushort IdConfCert, byte* cadreSignatureHexFormat, ushort reference, byte* condensatSignifHexFormat, ushort IdConfCondensat, byte* chainePkcs7HexFormat, CPS_StatusService* status);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("portesdll.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	public unsafe static extern ushort CPS_LectureX509(ushort numeroSession, ushort communication, ushort* x509Taille, byte* x509, CPS_StatusService* status, ushort* carteBloque);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("portesdll.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	public unsafe static extern ushort CPS_OuvertureSession(sbyte* codeCarte, sbyte* deviceCarte, CPS_StatusService* status, ushort* handleSession, byte* numSerie);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("portesdll.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	public unsafe static extern ushort CPS_CalculSign2(ushort numeroSession, ushort IdConfCert, byte* DefiSignatureHex, ushort* IdConfCondensat, byte* SignatureHexFormatPkcs7, CPS_StatusService* status, ushort* carteBloquee);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("portesdll.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	public unsafe static extern ushort CPS_VerifAuthen2(ushort numeroSession, ushort IdConfCert, byte* chaineTex, ushort reference, byte* signatureHexFormat, ushort IdConfCondensat, byte* chainePkcs7HexFormat, CPS_StatusService* status);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("portesdll.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	public unsafe static extern ushort CPS_CalculAuthen2(ushort numeroSession, ushort IdConfCert, byte* DefiAuthentifHex, ushort* IdConfCondensat, byte* AuthentifHexFormatPkcs7, CPS_StatusService* status, ushort* carteBloquee);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("portesdll.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	public unsafe static extern ushort CPS_IntroductionCarte(ushort numeroSession, ushort tempoMs, CPS_StatusService* status, ushort* numeroSessionOut, ushort* carteBloquee, byte* numSerie);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("msvcrt.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	public static extern unsafe void* malloc(uint taille);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("portesdll.dll", SetLastError = true, CallingConvention = CallingConvention.StdCall)]
	public unsafe static extern ushort CPS_FermetureSession(ushort numeroSession, CPS_StatusService* status);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("msvcrt.dll", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	public unsafe static extern void free(void* bloc);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("msvcrt.dll", EntryPoint = "malloc", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	public unsafe static extern void* @new(uint taille);

	[SuppressUnmanagedCodeSecurity]
	[DllImport("msvcrt.dll", EntryPoint = "free", SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
	public unsafe static extern void delete(void* bloc);

	/// <summary>
	/// Turns a NUL-terminated hex string into raw bytes, two characters per byte. It writes a
	/// terminating zero after the bytes and stores the byte count in datalen. For example, "1A2B"
	/// gives 0x1A, 0x2B and datalen 2.
	/// </summary>
	internal unsafe static void Decimalise(byte* data, sbyte* resultat, int* datalen)
	{
		int i = 0;
		int n = 0;
		while (true)
		{
			byte* fin = data;
			while (*fin != 0)
			{
				fin++;
			}
			long length = fin - data;
			// Stops on an empty string or when fewer than two characters remain from position i,
			// so an odd final character is dropped.
			if (length == 0 || i >= length - 1)
			{
				break;
			}
			MySignHexToChar(data[i], data[i + 1], resultat + n);
			n++;
			i += 2;
		}
		resultat[n] = 0;
		*datalen = n;
	}

	/// <summary>
	/// Combines two hex digits into one byte. Codes from 65 upward are treated as letters and
	/// reduced by 55, so 'A' is 10; other codes are treated as digits and reduced by 48. '1' and
	/// 'A' give 1*16+10 = 26.
	/// </summary>
	internal unsafe static void MySignHexToChar(byte H, byte L, sbyte* c)
	{
		if (H >= 65)
		{
			H = (byte)(H - 55);
		}
		else
		{
			H = (byte)(H - 48);
		}
		*c = (sbyte)(H * 16);
		if (L >= 65)
		{
			L = (byte)(L - 55);
		}
		else
		{
			L = (byte)(L - 48);
		}
		*c = (sbyte)(*c + L);
	}

	// session CPS du programme, ouverte par ApiSignature.initialisation et fermée par FermerSessionCPS() à la sortie
	internal static ushort sessionCPS;

	/// <summary>
	/// Writes each input byte as two uppercase hex digits followed by a terminating zero, so
	/// resultat needs 2*datalen+1 bytes; 0x3C becomes "3C".
	/// </summary>
	internal unsafe static void Hexadecimalise(byte* data, int datalen, sbyte* resultat)
	{
		const string chiffres = "0123456789ABCDEF";
		for (int i = 0; i < datalen; i++)
		{
			// The high nibble comes first, then the low nibble on the next line.
			resultat[2 * i] = (sbyte)chiffres[data[i] >> 4];
			resultat[2 * i + 1] = (sbyte)chiffres[data[i] & 15];
		}
		resultat[2 * datalen] = 0;
	}

	// Condensat SHA-256 (hexadécimal) des données et sa signature par la carte de la session CPS (PKCS#7 en base64).
	internal unsafe static int ApiSIGNGetCondensatEtSignature(sbyte* donnees, long longueur, sbyte* condensat, sbyte* signature)
	{
		byte[] octets = new byte[longueur];
		Marshal.Copy((IntPtr)donnees, octets, 0, octets.Length);
		// A SHA-256 digest is 32 bytes, so condensat receives 64 hex characters plus a zero and
		// must hold at least 65 bytes.
		byte[] empreinte = SHA256.Create().ComputeHash(octets);
		fixed (byte* e = empreinte)
		{
			Hexadecimalise(e, empreinte.Length, condensat);
		}
		CPS_StatusService status;
		ushort idCondensat = 0;
		ushort bloquee = 0;
		// Holds the card's PKCS#7 reply in hex; the decoded buffer below is half this size because
		// two hex characters make one byte.
		byte* pkcs7Hex = (byte*)malloc(16384u);
		int ret = CPS_CalculSign2(sessionCPS, 2, (byte*)condensat, &idCondensat, pkcs7Hex, &status, &bloquee);
		*signature = 0;
		if (ret == 0)
		{
			byte* pkcs7 = (byte*)malloc(8192u);
			int taille = 0;
			Decimalise(pkcs7Hex, (sbyte*)pkcs7, &taille);
			byte[] der = new byte[taille];
			Marshal.Copy((IntPtr)pkcs7, der, 0, taille);
			// Base64 of n bytes takes 4*ceil(n/3) characters, so 3000 DER bytes give 4000; the
			// signature buffer must hold that many plus the zero.
			string base64 = Convert.ToBase64String(der);
			for (int i = 0; i < base64.Length; i++)
			{
				signature[i] = (sbyte)base64[i];
			}
			signature[base64.Length] = 0;
			free(pkcs7);
		}
		free(pkcs7Hex);
		// Returns the status of CPS_CalculSign2; a signature is written only when that status is
		// 0.
		return ret;
	}

	// A la fermeture du programme (MainWindow.cleanBeforeQuit) : ferme la session CPS encore ouverte.
	internal unsafe static void FermerSessionCPS()
	{
		if (sessionCPS != 0)
		{
			CPS_StatusService status;
			CPS_FermetureSession(sessionCPS, &status);
			sessionCPS = 0;
		}
	}
}
