using System;
using System.Collections;
using System.IO;
using System.Text;

namespace MailStore
{
	// Chiffrement Apicrypt des messages et des pièces jointes par les fonctions de dllapi.dll (Module1),
	// avec les clefs du dossier {dossier des clefs}/clefs/{nom de clef}.1AA.
	public class EmailCryptUtilsWindowsWrapper : IDisposable
	{
		private string keyFolder;

		public unsafe EmailCryptUtilsWindowsWrapper()
		{
			sbyte* chemin = stackalloc sbyte[1024];
			// The library writes the default folder into a 1024-byte buffer. On a nonzero result
			// the folder stays empty until setApicryptFolder is called.
			keyFolder = Module1.APICheminParDefaut(chemin) == 0 ? chaine(chemin) : "";
		}

		public int setApicryptFolder(string param_keyFolder)
		{
			keyFolder = param_keyFolder;
			return 0;
		}

		public int getApicryptFolder(ref string param_keyFolder)
		{
			param_keyFolder = keyFolder;
			return 0;
		}

		// Noms des clefs présentes dans {keyFolder}/clefs (nom du fichier sans son extension).
		public int getApicryptKeyList(ref ArrayList keys)
		{
			keys = new ArrayList();
			string dossier = Path.Combine(keyFolder, "clefs");
			if (!Directory.Exists(dossier))
			{
				// A missing folder is not an error: the list is empty and the result is 0.
				return 0;
			}
			foreach (string fichier in Directory.GetFiles(dossier))
			{
				string nom = Path.GetFileNameWithoutExtension(fichier);
				// A base name with several extensions is listed once (x.1AA and x.bak give "x").
				// Empty names and names starting with a dot are skipped.
				if (nom.Length > 0 && !nom.StartsWith(".") && !keys.Contains(nom))
				{
					keys.Add(nom);
				}
			}
			keys.Sort();
			return 0;
		}

		// 0 = déchiffré, 1 = texte non chiffré par Apicrypt (clearText = text), négatif = aucune clef ne convient ou bloc corrompu.
		public unsafe int decryptApicrypt(string text, ref string clearText)
		{
			sbyte* resultat = null;
			int ret;
			// Buffers are pinned only for the duration of the call.
			fixed (byte* donnees = octets(text), dossier = octets(keyFolder), id = octets(""))
			{
				ret = Module1.APIDecrypterMem4((sbyte*)donnees, &resultat, (sbyte*)dossier, (sbyte*)id);
			}
			if (ret == 0)
			{
				// resultat is allocated by the library and released by APICApicDisposePtr whatever
				// the outcome. clearText is left unchanged on a negative result.
				clearText = chaine(resultat);
			}
			else if (ret == 1)
			{
				clearText = text;
			}
			if (resultat != null)
			{
				Module1.APICApicDisposePtr(resultat);
			}
			return ret;
		}

		// Chiffre text pour l'expéditeur userKey et chaque destinataire de to, cc et bcc ; 0 = chiffré.
		public unsafe int cryptApicrypt(string text, string userKey, string to, string cc, string bcc, ref string cryptedText)
		{
			sbyte* resultat = null;
			int ret;
			fixed (byte* donnees = octets(text), clef = octets(userKey), dossier = octets(keyFolder), a = octets(to), copie = octets(cc), copieCachee = octets(bcc))
			{
				ret = Module1.APICcrypterMem2((sbyte*)donnees, &resultat, (sbyte*)clef, (sbyte*)dossier, (sbyte*)a, (sbyte*)copie, (sbyte*)copieCachee);
			}
			if (ret == 0)
			{
				// cryptedText changes only on 0.
				cryptedText = chaine(resultat);
			}
			if (resultat != null)
			{
				Module1.APICApicDisposePtr(resultat);
			}
			return ret;
		}

		// Déchiffre la pièce jointe encryptedFile dans destFolder, sous son nom d'origine.
		public unsafe int decryptPJ(string encryptedFile, string destFolder)
		{
			fixed (byte* source = octets(encryptedFile), destination = octets(destFolder), dossier = octets(keyFolder))
			{
				return Module1.APIDecrypterPJ((sbyte*)source, (sbyte*)destination, (sbyte*)dossier, 0);
			}
		}

		public unsafe int cryptPJ(string sourceFile, string destFile, string userKey)
		{
			fixed (byte* source = octets(sourceFile), destination = octets(destFile), clef = octets(userKey), dossier = octets(keyFolder))
			{
				return Module1.APICrypterPieceJointe((sbyte*)source, (sbyte*)destination, (sbyte*)clef, (sbyte*)dossier, 0, 0);
			}
		}

		// texte de l'accusé typeAccuse (« reception ») du message messageId ; 0 = fait
		public unsafe int genererAccuse(string typeAccuse, string messageId, ref string accuse)
		{
			// The reply must fit in 1024 bytes, including its terminating zero. accuse changes
			// only on 0.
			sbyte* reponse = stackalloc sbyte[1024];
			int ret;
			fixed (byte* type = octets(typeAccuse), id = octets(messageId))
			{
				ret = Module1.APIGenererAccuse((sbyte*)type, (sbyte*)id, reponse);
			}
			if (ret == 0)
			{
				accuse = chaine(reponse);
			}
			return ret;
		}

		public void Dispose()
		{
			// Holds nothing to release.
			GC.SuppressFinalize(this);
		}

		// chaîne C (UTF-8, terminée par un zéro) ; null devient une chaîne vide
		private static byte[] octets(string s)
		{
			// The extra byte stays zero and serves as the C terminator. Example: "é" gives 3
			// bytes, C3 A9 00.
			byte[] b = new byte[Encoding.UTF8.GetByteCount(s ?? "") + 1];
			Encoding.UTF8.GetBytes(s ?? "", 0, (s ?? "").Length, b, 0);
			return b;
		}

		private static unsafe string chaine(sbyte* s)
		{
			int n = 0;
			// Reads up to the first zero byte, so the buffer must contain one.
			while (s[n] != 0)
			{
				n++;
			}
			return new string(s, 0, n, Encoding.UTF8);
		}
	}
}
