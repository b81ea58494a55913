/*
 * Round-trips GestionOption through an XML file: one instance sets an account, the check delay, a
 * biology export path and a mailbox, then saves. A second instance on the same path loads and
 * checks them, then tests mailbox lookup and removal.
 */
using System.IO;
using Options;
using Xunit;

namespace LannevioV3.Tests
{
	public class OptionsTests
	{
		[Fact]
		public void OptionsEnregistreesPuisRelues()
		{
			// A random name keeps runs apart; the file is deleted only if every assertion passes.
			string path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".xml");
			GestionOption o = new GestionOption(path);
			ApiV3EmailParam compte = new ApiV3EmailParam();
			compte.MailFrom = "alice@apicrypt.test";
			o.addEmailAccount(compte);
			o.GlobalOptions.AutoCheckDelay = 15;
			o.getExportOptions("biologie").ExportPath = "/tmp/bio";
			Mbox perso = new Mbox();
			perso.Name = "Labo";
			o.addMbox(perso);
			o.save();

			GestionOption relu = new GestionOption(path);
			relu.load();
			Assert.Equal("alice@apicrypt.test", relu.getEmailAccount(0).MailFrom);
			Assert.Null(relu.getEmailAccount(1));
			Assert.Equal(15, relu.GlobalOptions.AutoCheckDelay);
			Assert.Equal("/tmp/bio", relu.getExportOptions("biologie").ExportPath);
			Assert.Null(relu.getExportOptions("inconnu"));
			// The added Labo plus three mailboxes the options create themselves.
			Assert.Equal(4, relu.ListMbox.Length);
			Mbox trouve = null;
			relu.getMboxFromName("Corebeille", ref trouve);
			Assert.Equal(TypeMbox.TYPE_MBOX_CBE, trouve.TypeMbox);
			relu.getMboxFromName("Labo", ref trouve);
			relu.removeMbox(trouve);
			relu.getMboxFromName("Labo", ref trouve);
			// The lookup overwrites the ref with null when no mailbox has that name.
			Assert.Null(trouve);
			File.Delete(path);
		}
	}
}
