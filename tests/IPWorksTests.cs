/*
 * Exercises the IPWorks S/MIME components: default and assigned properties read back, and each
 * component's operation is rejected under an invented runtime licence with its own exception type.
 * It also checks that a handler subscribing to an event, on an object whose InvokeThrough is a
 * control owned by another thread, finishes without deadlock.
 */
using System;
using System.Threading;
using System.Windows.Forms;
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

		[Fact]
		public void AbonnementDansUnEvenementRelayeParLInterface()
		{
			// un fil d'interface avec sa boucle de messages, un autre qui lève l'événement par InvokeThrough
			Control interfaceUtilisateur = null;
			ManualResetEvent prete = new ManualResetEvent(false);
			bool arret = false;
			// Mono fait passer la synchronisation des formulaires (fin d'un WebClient...) par le fil qui l'a créée
			// le premier : ce doit être celui des tests, qui dure, et non le fil d'interface qui s'arrête
			new WindowsFormsSynchronizationContext();
			Thread filInterface = new Thread(() => {
				interfaceUtilisateur = new Control();
				interfaceUtilisateur.CreateControl();
				prete.Set();
				// Pumps the control's messages every 10 ms until the test sets arret, so calls
				// marshalled to it can run.
				while (!arret) { Application.DoEvents(); Thread.Sleep(10); }
				interfaceUtilisateur.Dispose();
			});
			filInterface.IsBackground = true;
			filInterface.Start();
			// Waits up to 10 s for the control to exist before it is used as InvokeThrough.
			Assert.True(prete.WaitOne(10000));
			Sfilemailer mailer = new Sfilemailer();
			mailer.InvokeThrough = interfaceUtilisateur;
			// Inside the OnStartTransfer handler, another handler is subscribed to OnEndTransfer;
			// the worker thread then calls a(0) and must return within 10 s.
			mailer.OnStartTransfer += (s, e) => mailer.OnEndTransfer += (s2, e2) => { };
			Thread filTravail = new Thread(() => ((nsoftware.core.IFilemailerEvents)mailer).a(0));
			filTravail.IsBackground = true;
			filTravail.Start();
			bool fini = filTravail.Join(10000);
			// The UI loop is stopped before the assertion, so a failing test still ends that
			// thread.
			arret = true;
			Assert.True(fini, "interblocage entre le fil de travail et l'interface");
			filInterface.Join(10000);
		}

		static void Refusee<T>(Action methode) where T : IPWorksSMIMEException
		{
			// Assert.Throws requires exactly type T, not a subclass, and the message must mention
			// the licence.
			T e = Assert.Throws<T>(methode);
			Assert.Contains("licence", e.Message);
		}
	}
}
