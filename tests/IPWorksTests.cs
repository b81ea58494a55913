using System;
using nsoftware.IPWorksSMIME;
using Xunit;

namespace LannevioV3.Tests
{
	public class IPWorksTests
	{
		[Fact]
		public void ProprietesDuComposantRelues()
		{
			Ssmtp smtp = new Ssmtp();
			Assert.Equal("3DES", smtp.EncryptingAlgorithm);
			Assert.Equal(60, smtp.Timeout);
			smtp.MailServer = "smtp.apicrypt.test";
			smtp.MailPort = 587;
			smtp.SendTo = "bob@apicrypt.test";
			smtp.Subject = "Résultats";
			Assert.Equal("smtp.apicrypt.test", smtp.MailServer);
			Assert.Equal(587, smtp.MailPort);
			Assert.Equal("bob@apicrypt.test", smtp.SendTo);
			Assert.Equal("Résultats", smtp.Subject);

			Smime smime = new Smime();
			smime.Message = "corps du message";
			Assert.Equal("corps du message", smime.Message);
			Assert.Equal("", smime.RuntimeLicense);
		}

		[Fact]
		public void MethodesRefuseesParLaLicence()
		{
			Smime smime = new Smime();
			smime.RuntimeLicense = "CLE-INVENTEE";
			Refusee<IPWorksSMIMESmimeException>(smime.Encrypt);
			Refusee<IPWorksSMIMESimapException>(new Simap().Connect);
			Refusee<IPWorksSMIMESsmtpException>(new Ssmtp().Send);
			Refusee<IPWorksSMIMESpopException>(new Spop().Connect);
			Refusee<IPWorksSMIMESfilemailerException>(new Sfilemailer().Send);
		}

		static void Refusee<T>(Action methode) where T : IPWorksSMIMEException
		{
			T e = Assert.Throws<T>(methode);
			Assert.Contains("licence", e.Message);
		}
	}
}
