/*
 * Calls the native card and encryption wrappers directly, without a window. The first test reads
 * the card's authentication certificate as hex text and tries a rejected and an accepted code. It
 * then signs data on the card and verifies the signature against SHA-256 digests. The second test
 * builds a temporary key tree, encrypts a text and a file, and checks which folders can decrypt
 * them. 0 is the success code asserted throughout; decryptApicrypt also returns 1 for text with
 * nothing to decrypt.
 */
using System;
using System.Collections;
using System.IO;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using ApiSignaturePC;
using MailStore;
using Xunit;

namespace LannevioV3.Tests
{
	public unsafe class NativeTests
	{
		[Fact]
		public void CarteCpsCertificatEtCodePorteur()
		{
			using (ApiSignaturePCWrapper carte = new ApiSignaturePCWrapper())
			{
				Assert.Equal(0, carte.checkIfCPS());
				// Native buffer that getX509Auth fills with a NUL-terminated hex string; it is
				// released with Module1.free at the end.
				sbyte* x509 = (sbyte*)Module1.malloc(25048 * 2);
				Assert.Equal(0, carte.getX509Auth(x509));
				// The sbyte* string constructor stops at the first zero byte.
				string hex = new string(x509);
				byte[] der = new byte[hex.Length / 2];
				for (int i = 0; i < der.Length; i++)
				{
					// Each pair of hex digits becomes one DER byte: "3082" gives 0x30, 0x82.
					der[i] = Convert.ToByte(hex.Substring(2 * i, 2), 16);
				}
				Assert.Contains("CN=Dr Test CPS", new X509Certificate2(der).Subject);
				// NUL-terminated ASCII codes, pinned so the native code gets stable pointers; the
				// wrong code is tried before the right one.
				fixed (byte* faux = Encoding.ASCII.GetBytes("0000\0"), bon = Encoding.ASCII.GetBytes("1234\0"))
				{
					Assert.NotEqual(0, carte.auth(x509, (sbyte*)faux));
					Assert.Equal(0, carte.auth(x509, (sbyte*)bon));
				}
				// signature par la carte puis vérification, par les surcharges à tableaux
				byte[] donnees = Encoding.ASCII.GetBytes("Resultat de biologie\0"), signature = new byte[8192];
				Assert.Equal(0, carte.SignMem(donnees, signature, new byte[1], 0, "1234"));
				byte[] certificat = Encoding.ASCII.GetBytes(hex + "\0");
				// SHA-256 of the text without the trailing NUL, as uppercase hex with
				// BitConverter's dashes removed, plus a NUL: bytes AB CD give "ABCD\0".
				Func<string, byte[]> condensat = t => Encoding.ASCII.GetBytes(BitConverter.ToString(SHA256.Create().ComputeHash(Encoding.ASCII.GetBytes(t))).Replace("-", "") + "\0");
				Assert.Equal(0, carte.ApiSIGNVerifySignature(condensat("Resultat de biologie"), signature, certificat));
				// The same signature checked against another text's digest must fail.
				Assert.NotEqual(0, carte.ApiSIGNVerifySignature(condensat("Resultat falsifie"), signature, certificat));
				Module1.free(x509);
			}
		}

		[Fact]
		public void ApicryptSeulLeDestinataireDechiffre()
		{
			string racine = Path.Combine(Path.GetTempPath(), "apicrypt-" + Guid.NewGuid().ToString("N"));
			// Key file names end in ".1" plus the last two digits of the current year.
			string annee = DateTime.Now.Year.ToString().Substring(2, 2);
			Random alea = new Random();
			Directory.CreateDirectory(Path.Combine(racine, "moi", "clefs"));
			foreach (string nom in new[] { "moi", "dupont", "martin" })
			{
				byte[] clef = new byte[512];
				alea.NextBytes(clef);
				Directory.CreateDirectory(Path.Combine(racine, nom, "clefs"));
				File.WriteAllBytes(Path.Combine(racine, nom, "clefs", nom + ".1" + annee), clef);
				// Each key is written to its owner's folder and copied into moi's folder, so moi
				// holds all three keys and the others hold only their own.
				File.WriteAllBytes(Path.Combine(racine, "moi", "clefs", nom + ".1" + annee), clef);
			}
			// Set before the wrapper is built; the key list below then shows the three keys held
			// in that folder.
			Environment.SetEnvironmentVariable("APICRYPT_KEYPATH", Path.Combine(racine, "moi"));
			using (EmailCryptUtilsWindowsWrapper crypt = new EmailCryptUtilsWindowsWrapper())
			{
				ArrayList clefs = null;
				Assert.Equal(0, crypt.getApicryptKeyList(ref clefs));
				Assert.Equal(new[] { "dupont", "martin", "moi" }, clefs.ToArray());

				string chiffre = null, clair = null;
				Assert.Equal(0, crypt.cryptApicrypt("Résultat : HbA1c 6,5 %", "moi", "Dr Dupont <dupont@medecin.fr>", "", null, ref chiffre));
				Assert.DoesNotContain("HbA1c", chiffre);

				crypt.setApicryptFolder(Path.Combine(racine, "dupont"));
				// Text before the encrypted block does not stop decryption in the recipient's
				// folder.
				Assert.Equal(0, crypt.decryptApicrypt("Bonjour\r\n" + chiffre, ref clair));
				Assert.Equal("Résultat : HbA1c 6,5 %", clair);
				crypt.setApicryptFolder(Path.Combine(racine, "martin"));
				Assert.True(crypt.decryptApicrypt(chiffre, ref clair) < 0);
				// Text with nothing encrypted returns 1 and is copied unchanged.
				Assert.Equal(1, crypt.decryptApicrypt("texte en clair", ref clair));
				Assert.Equal("texte en clair", clair);
				// Renaming the key in the block's header to the current folder's own key still
				// fails.
				Assert.True(crypt.decryptApicrypt(chiffre.Replace("\r\nClef: dupont ", "\r\nClef: martin "), ref clair) < 0);

				string pj = Path.Combine(racine, "bilan.pdf"), sortie = Path.Combine(racine, "sortie");
				File.WriteAllBytes(pj, new byte[] { 37, 80, 68, 70, 0, 255 });
				Directory.CreateDirectory(sortie);
				crypt.setApicryptFolder(Path.Combine(racine, "moi"));
				Assert.Equal(0, crypt.cryptPJ(pj, pj + ".apz", "moi"));
				Assert.Equal(0, crypt.decryptPJ(pj + ".apz", sortie));
				// The decrypted file takes back its original name in the output folder.
				Assert.Equal(File.ReadAllBytes(pj), File.ReadAllBytes(Path.Combine(sortie, "bilan.pdf")));
			}
			Directory.Delete(racine, true);
		}
	}
}
