/*
 * Round-trips UTF-8 text through a password-keyed triple DES wrapper whose sizes come back through
 * pointers, hence the unsafe class. It expects -1 when other passwords decrypt, for both the
 * JalmeLor class and the global-namespace class of the same name.
 */
using System.Text;
using JalmeLor;
using Xunit;

namespace LannevioV3.Tests
{
	public unsafe class CryptTests
	{
		[Fact]
		public void TripleDesAllerRetourEtMauvaisMotDePasse()
		{
			byte[] clair = Encoding.UTF8.GetBytes("Résultat de biologie");
			byte[] chiffre = null, dechiffre = null;
			int size;
			Assert.Equal(0, new MyTripleDes("secret").crypt(clair, clair.Length, ref chiffre, &size));
			Assert.NotEqual(clair, chiffre);
			// size is passed both as the input length and as the output, so afterwards it holds
			// the decrypted length.
			Assert.Equal(0, new MyTripleDes("secret").unCrypt(chiffre, size, ref dechiffre, &size));
			Assert.Equal(clair, dechiffre);
			Assert.Equal(-1, new MyTripleDes("mauvais").unCrypt(chiffre, chiffre.Length, ref dechiffre, &size));
			// un bourrage qui n'est pas PKCS7 (ANSI X9.23, ISO 10126) n'est pas accepté pour un mauvais mot de passe
			Assert.Equal(-1, new MyTripleDes("mauvais5").unCrypt(chiffre, chiffre.Length, ref dechiffre, &size));
			Assert.Equal(-1, new global::MyTripleDes("mauvais5").unCrypt(chiffre, chiffre.Length, ref dechiffre, &size));
		}
	}
}
