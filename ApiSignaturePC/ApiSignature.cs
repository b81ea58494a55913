using System;

// Classe native ApiSignature (C++) : dialogue avec la carte CPS par les fonctions CPS_* de portesdll.dll (Module1).
// Les chaînes échangées avec la carte sont en hexadécimal majuscule, terminées par un zéro.
internal unsafe struct ApiSignature
{
	// numéro de la session CPS ouverte (0 = aucune) : premier champ, lu par getNumSession()
	public ushort numSession;
	public ushort carteBloquee;

	// Prend la session CPS du programme (ouverte au premier appel) et vérifie la présence de la carte (0 = carte présente).
	public int initialisation()
	{
		CPS_StatusService status;
		ushort session = 0;
		ushort bloquee = 0;
		byte* numSerie = stackalloc byte[64];
		// The session is taken once per instance; later calls go straight to the card check with
		// the stored number.
		if (numSession == 0)
		{
			// All instances share Module1.sessionCPS, so only the first initialisation in the
			// program opens a session.
			if (Module1.sessionCPS == 0)
			{
				if (Module1.CPS_OuvertureSession(null, null, &status, &session, numSerie) != 0)
				{
					return -1;
				}
				Module1.sessionCPS = session;
			}
			numSession = Module1.sessionCPS;
		}
		if (Module1.CPS_IntroductionCarte(numSession, 1000, &status, &session, &bloquee, numSerie) != 0)
		{
			return -2;
		}
		// Updated only when the card check succeeds; on -2 the previous value stays.
		carteBloquee = bloquee;
		return 0;
	}

	// Certificat X509 de la carte, en hexadécimal, dans auth.
	public int getX509Auth(sbyte* auth)
	{
		CPS_StatusService status;
		// On input this is the capacity of the 65535-byte buffer; on output it is the bytes read.
		// auth must hold 2 * taille + 1 bytes, up to 131071.
		ushort taille = 65535;
		ushort bloquee = 0;
		byte* x509 = (byte*)Module1.malloc(65535u);
		int ret = Module1.CPS_LectureX509(numSession, 0, &taille, x509, &status, &bloquee);
		*auth = 0;
		if (ret == 0)
		{
			Module1.Hexadecimalise(x509, taille, auth);
		}
		Module1.free(x509);
		return ret;
	}

	// Authentifie le porteur : code porteur présenté, puis défi signé par la carte et vérifié avec le certificat x509authHex.
	public int auth(sbyte* x509authHex, sbyte* CodePorteur)
	{
		CPS_StatusService status;
		ushort bloquee = 0;
		ushort idCondensat = 0;
		if (Module1.CPS_PresCodePorteur(numSession, (byte*)CodePorteur, &status, &bloquee) != 0)
		{
			return -1;
		}
		byte* defi = (byte*)Module1.malloc(256u);
		byte* reponse = (byte*)Module1.malloc(16384u);
		// Stays -2 unless all three steps succeed. && skips the later steps after the first
		// failure, and both buffers are still freed.
		int ret = -2;
		if (Module1.CPS_GenereDefiAuthen(numSession, null, defi, &status) == 0
			&& Module1.CPS_CalculAuthen2(numSession, 1, defi, &idCondensat, reponse, &status, &bloquee) == 0
			&& Module1.CPS_VerifAuthen2(numSession, 1, defi, 0, reponse, idCondensat, (byte*)x509authHex, &status) == 0)
		{
			ret = 0;
		}
		Module1.free(defi);
		Module1.free(reponse);
		return ret;
	}

	// Signe donnees avec la carte : resultat reçoit la signature PKCS#7 en base64 (idmessage et mode ne changent rien ici).
	public int SignMem(sbyte* donnees, sbyte* resultat, sbyte* idmessage, int mode, sbyte* codeporteur)
	{
		CPS_StatusService status;
		ushort bloquee = 0;
		if (Module1.CPS_PresCodePorteur(numSession, (byte*)codeporteur, &status, &bloquee) != 0)
		{
			return -1;
		}
		// SHA-256 in hex takes 65 of these 128 bytes: 64 characters plus the terminator.
		sbyte* condensat = stackalloc sbyte[128];
		// donnees must be zero-terminated. Its length is the count of bytes before the first zero,
		// 0 for an empty string.
		sbyte* fin = donnees;
		while (*fin != 0)
		{
			fin++;
		}
		// Signs with Module1.sessionCPS, not with numSession.
		return Module1.ApiSIGNGetCondensatEtSignature(donnees, fin - donnees, condensat, resultat);
	}

	// Vérifie la signature base64 du condensat hexadécimal avec le certificat x509hex (0 = valide).
	public int ApiSIGNVerifySignature(sbyte* condensathex, sbyte* signbase64, sbyte* x509hex)
	{
		CPS_StatusService status;
		byte[] signature;
		try
		{
			signature = Convert.FromBase64String(new string(signbase64));
		}
		catch (FormatException)
		{
			// -1 means malformed base64; -2 means the card API refused the verification.
			return -1;
		}
		// Two hex characters per byte plus the terminator, so a 256-byte signature needs 513.
		sbyte* signHex = (sbyte*)Module1.malloc((uint)(signature.Length * 2 + 1));
		fixed (byte* s = signature)
		{
			Module1.Hexadecimalise(s, signature.Length, signHex);
		}
		int ret = Module1.CPS_VerifSign2(numSession, 2, (byte*)signHex, 0, (byte*)condensathex, 0, (byte*)x509hex, &status);
		Module1.free(signHex);
		return ret == 0 ? 0 : -2;
	}
}
