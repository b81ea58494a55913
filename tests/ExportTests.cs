/*
 * Drives the main window through its menu handlers to export biology results, letters, attachments
 * and whole messages to files, and to import messages back, then checks the files and mailboxes.
 * Each test goes through lancerAvec, which answers the first-launch window, stores the given
 * messages in the inbox, refreshes and selects every row, and then hands the window and its
 * options to the test body. The test body sets export options and calls handlers by name. Windows
 * that open meanwhile go to a per-test handler, which fills Mono file dialogs by reflection or
 * records MessageBox texts; the asserts run once lancer returns.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using MailStore;
using Options;
using Xunit;
using static LannevioV3.Tests.MainWindowTests;

namespace LannevioV3.Tests
{
	// exportations (biologie, courrier, pièces jointes, EML) et importations de messages, par les menus du programme
	public class ExportTests
	{
		/// <summary>
		/// Flags for reading private instance members of Mono's dialog classes by reflection.
		/// </summary>
		const BindingFlags PRIVE = BindingFlags.NonPublic | BindingFlags.Instance;
		const string PRE = "LABORATOIRE CENTRAL - HelloCom\r\nEnvoi du 09/12/2026\r\n";
		/// <summary>
		/// One patient's HPRIM block: a twelve-line header with last and first name on lines two
		/// and three, the report text, the coded result between the LAB markers, and its own end
		/// marker.
		/// </summary>
		const string RES1 = "4521\r\nDUPONT\r\nJean\r\n1 rue des Lilas\r\n\r\n75001 PARIS\r\n01/02/1950\r\n150027500100112\r\nD123\r\n09/12/2026\r\nP01\r\nDr MARTIN\r\n"
			+ "Glycemie a jeun : 1,05 g/l\r\n****LAB****\r\nRES|Glycemie|GLY|N|1.05|g/l\r\n****FINLAB****\r\n****FIN****\r\n";
		const string RES2 = "4522\r\nDURAND\r\nMarie\r\n3 place Bellecour\r\n\r\n69002 LYON\r\n15/06/1975\r\n275066900200134\r\nD124\r\n09/12/2026\r\nP01\r\nDr MARTIN\r\n"
			+ "Cholesterol total : 2,10 g/l\r\n****LAB****\r\nRES|Cholesterol|CHOL|N|2.10|g/l\r\n****FINLAB****\r\n****FIN****\r\n";
		/// <summary>
		/// End-of-file marker; the split export appends it to every per-patient file.
		/// </summary>
		const string FINFICHIER = "****FINFICHIER****\r\n";
		const string PJ = "From: confrere@apicrypt.test\r\nTo: medecin@apicrypt.test\r\nSubject: Compte rendu\r\nDate: Wed, 9 Dec 2026 12:00:00 +0000\r\nMIME-Version: 1.0\r\n"
			+ "Content-Type: multipart/mixed; boundary=\"b1\"\r\n\r\n--b1\r\nContent-Type: text/plain\r\n\r\nVoici le compte rendu.\r\n--b1\r\n"
			+ "Content-Type: application/pdf; name=\"cr.pdf\"\r\nContent-Disposition: attachment; filename=\"cr.pdf\"\r\nContent-Transfer-Encoding: base64\r\n\r\nJVBERi0xLjQK\r\n--b1\r\n"
			+ "Content-Type: text/plain; name=\"note.txt\"\r\nContent-Disposition: attachment; filename=\"note.txt\"\r\nContent-Transfer-Encoding: quoted-printable\r\n\r\nNote =C3=A0 lire\r\n--b1--\r\n";
		string documents;

		public ExportTests()
		{
			documents = nouveauDossier();
			// les dialogues de fichiers de Mono gardent là leur dernier dossier : disparu, ils ouvrent un MessageBox
			File.Delete(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".mono", "mwf_config"));
		}

		static string eml(string sujet, string corps)
		{
			return "From: labo@apicrypt.test\r\nTo: medecin@apicrypt.test\r\nSubject: " + sujet + "\r\nDate: Wed, 9 Dec 2026 10:00:00 +0000\r\nMIME-Version: 1.0\r\n"
				+ "Content-Type: text/plain; charset=iso-8859-1\r\nContent-Transfer-Encoding: 8bit\r\n\r\n" + corps;
		}

		/// <summary>
		/// Creates a named folder beside the documents folder, not inside it, and returns its full
		/// path; an existing folder is reused.
		/// </summary>
		string dossier(string nom)
		{
			string d = Path.GetFullPath(Path.Combine(documents, "..", nom));
			Directory.CreateDirectory(d);
			return d;
		}

		// premier lancement ; les messages rangés dans la boite d'entrée affichée, tous sélectionnés, puis verifier
		static void lancerAvec(string[] emls, Action<Form> repondre, Action<MainWindow, GestionOption> verifier)
		{
			lancer(delegate(Form f)
			{
				if (f is FrmFirstLaunch)
					premierLancement(f);
				else
					repondre(f);
			}, delegate(MainWindow mw)
			{
				foreach (string e in emls)
				{
					// Each EML text is parsed into a message and stored in the inbox mailbox; the
					// refresh makes the grid list them, and selecting all rows makes the menu
					// exports act on every message.
					EmailWrapper m = new EmailWrapper(true);
					m.initFromEml(e, e.Length);
					champ<MailGestWrapper>(mw, "inboxMbox").putEmail(m);
				}
				mw.refreshCurrentView();
				champ<DataGridView>(mw, "dataGridViewMailList").SelectAll();
				verifier(mw, champ<GestionOption>(mw, "option"));
			});
		}

		// une boite d'ouverture ou d'enregistrement de Mono (CommonDialog.DialogForm) validée avec le nom donné
		static void fichierChoisi(Form f, string nom)
		{
			if (f.GetType().Name != "DialogForm")
				return;
			// The dialog form keeps its FileDialog in the private owner field; setting the file
			// name box and invoking the open/save button handler acts as if the name were typed
			// and the button clicked.
			FileDialog d = (FileDialog)f.GetType().GetField("owner", PRIVE).GetValue(f);
			((ComboBox)typeof(FileDialog).GetField("fileNameComboBox", PRIVE).GetValue(d)).Text = nom;
			typeof(FileDialog).GetMethod("OnClickOpenSaveButton", PRIVE).Invoke(d, new object[] { null, EventArgs.Empty });
		}

		// texte d'un MessageBox de Mono, null pour une autre fenêtre
		static string message(Form f)
		{
			return f.GetType().Name == "MessageBoxForm" ? (string)f.GetType().GetField("msgbox_text", PRIVE).GetValue(f) : null;
		}

		[Fact]
		public void ExportBiologieDecoupeLesResultatsHprimEtGardeLaPreEnteteSurDemande()
		{
			string decoupe = dossier("decoupe"), entier = dossier("entier");
			lancerAvec(new string[] { eml("Resultats", PRE + RES1 + RES2 + FINFICHIER) }, delegate { }, delegate(MainWindow mw, GestionOption option)
			{
				ApiV3ExportOptions bio = option.getExportOptions("biologie");
				bio.ExportPath = decoupe;
				bio.ExportExt = "hpm";
				bio.ExportLastNameFirstName = true;
				option.GlobalOptions.SplitEmailMultiHPRIM = true;
				appeler(mw, "exportAsBiologieToolStripMenuItem_Click", null, EventArgs.Empty);

				bio.ExportPath = entier;
				bio.ExportExt = "txt";
				bio.ExportLastNameFirstName = false;
				bio.ExportFileName = "Resutext";
				bio.ExportPreHPRIM = true;
				option.GlobalOptions.SplitEmailMultiHPRIM = false;
				appeler(mw, "exportAsBiologieToolStripMenuItem_Click", null, EventArgs.Empty);
			});
			// The split export gives one file per patient, numbered from 001 and followed by first
			// then last name; the Resutext prefix already comes from the options as loaded, since
			// ExportFileName is only set for the second pass.
			Assert.Equal(new string[] { "Resutext001_Jean_DUPONT.hpm", "Resutext002_Marie_DURAND.hpm" }, Directory.GetFiles(decoupe).Select(Path.GetFileName).OrderBy(n => n));
			// Each split file holds one patient block plus the end-of-file marker, with no
			// pre-header.
			Assert.Equal(RES1 + FINFICHIER, File.ReadAllText(Path.Combine(decoupe, "Resutext001_Jean_DUPONT.hpm")));
			Assert.Equal(RES2 + FINFICHIER, File.ReadAllText(Path.Combine(decoupe, "Resutext002_Marie_DURAND.hpm")));
			Assert.Equal(new string[] { "Resutext001.txt" }, Directory.GetFiles(entier).Select(Path.GetFileName));
			// The unsplit export with ExportPreHPRIM keeps the body as received, pre-header
			// included, in a single numbered file.
			Assert.Equal(PRE + RES1 + RES2 + FINFICHIER, File.ReadAllText(Path.Combine(entier, "Resutext001.txt")));
		}

		[Fact]
		public void ExportCourrierSansEnteteDemandeLePatientSaufSansDialogue()
		{
			string courrier = dossier("courrier"), corps = "Cher confrère,\r\nje vous adresse Mme PETIT.\r\n";
			lancerAvec(new string[] { eml("Lettre", corps) }, delegate(Form f)
			{
				// Only the patient dialog is answered: its first two text boxes take the last and
				// first name.
				if (f.Text != "Entête HPRIM")
					return;
				TextBox[] t = f.Controls.OfType<TextBox>().ToArray();
				t[0].Text = "PETIT";
				t[1].Text = "Anne";
				f.DialogResult = DialogResult.OK;
			}, delegate(MainWindow mw, GestionOption option)
			{
				ApiV3ExportOptions autre = option.getExportOptions("autre");
				autre.ExportPath = courrier;
				autre.ExportExt = "txt";
				// A message without an HPRIM header, exported from the menu, asks for the patient
				// through that dialog.
				appeler(mw, "ExportAsAutreToolStripMenuItem_Click", null, EventArgs.Empty);
				// comme l'exportation automatique après une relève : sans dialogue
				MainWindow.exporter(champ<MailGestWrapper>(mw, "inboxMbox").getMailFromUniqueID(champ<string[]>(mw, "arrayUIDEmail")[0]), autre, option);
			});
			Encoding ansi = Encoding.GetEncoding(1252);
			// Read as Windows-1252: the export prepends a twelve-line header holding only the
			// entered names on lines two and three, then appends the end marker and the
			// end-of-file marker to the letter.
			Assert.Equal("\r\nPETIT\r\nAnne\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n\r\n" + corps + "****FIN****\r\n" + FINFICHIER, File.ReadAllText(Path.Combine(courrier, "00000001.txt"), ansi));
			// The export without a dialog writes the letter unchanged to the next numbered file.
			Assert.Equal(corps, File.ReadAllText(Path.Combine(courrier, "00000002.txt"), ansi));
		}

		[Fact]
		public void ExportDesPiecesJointesDecodees()
		{
			string pj = dossier("pj");
			lancerAvec(new string[] { PJ }, delegate { }, delegate(MainWindow mw, GestionOption option)
			{
				option.getExportOptions("pj").ExportPath = pj;
				appeler(mw, "exportAllPJToolStripMenuItem_Click", null, EventArgs.Empty);
				appeler(mw, "exportAllPJToolStripMenuItem_Click", null, EventArgs.Empty);
			});
			// The second export does not overwrite: each name gets a _1 suffix before the
			// extension.
			Assert.Equal(new string[] { "cr.pdf", "cr_1.pdf", "note.txt", "note_1.txt" }, Directory.GetFiles(pj).Select(Path.GetFileName).OrderBy(n => n));
			// The base64 part is decoded to bytes, and the quoted-printable copy is decoded as
			// UTF-8 text, accented letter included.
			Assert.Equal(Encoding.ASCII.GetBytes("%PDF-1.4\n"), File.ReadAllBytes(Path.Combine(pj, "cr.pdf")));
			Assert.Equal("Note à lire", File.ReadAllText(Path.Combine(pj, "note_1.txt")));
		}

		[Fact]
		public void DossierDExportationAbsentSignaleEtPasCree()
		{
			string absent = Path.GetFullPath(Path.Combine(documents, "..", "absent")), dit = null;
			lancerAvec(new string[] { PJ }, delegate(Form f)
			{
				if (message(f) == null)
					return;
				dit = message(f);
				f.Close();
			}, delegate(MainWindow mw, GestionOption option)
			{
				option.getExportOptions("pj").ExportPath = absent;
				appeler(mw, "exportAllPJToolStripMenuItem_Click", null, EventArgs.Empty);
			});
			Assert.Equal("Le dossier d'exportation n'existe pas\r\nDossier : " + absent, dit);
			// The export reports the missing folder and does not create it.
			Assert.False(Directory.Exists(absent));
		}

		[Fact]
		public void ExportEmlPuisImportRendLeMemeMessage()
		{
			string original = eml("Lettre", "Bien à vous\r\n"), fichier = Path.Combine(dossier("eml"), "lettre.eml"), relu = null;
			// Every file dialog, the save for the export and the open for the import, receives the
			// same path.
			lancerAvec(new string[] { original }, f => fichierChoisi(f, fichier), delegate(MainWindow mw, GestionOption option)
			{
				// Sets the current row so that the single-message EML export acts on that message.
				champ<DataGridView>(mw, "dataGridViewMailList").CurrentCell = champ<DataGridView>(mw, "dataGridViewMailList").Rows[0].Cells[0];
				appeler(mw, "ExporterMessageEml_click", null, EventArgs.Empty);
				TreeView arbre = champ<TreeView>(mw, "treeViewMboxList");
				// With the Corebeille node selected, the import that follows lands in trashMbox,
				// where it is read back.
				arbre.SelectedNode = arbre.Nodes[0].Nodes.Cast<TreeNode>().First(n => n.Text == "Corebeille");
				appeler(mw, "messageTexteToolStripMenuItem_Click", null, EventArgs.Empty);
				MailGestWrapper corbeille = champ<MailGestWrapper>(mw, "trashMbox");
				corbeille.getMailOriginFromUniqueID(champ<string[]>(mw, "arrayUIDEmail")[0]).getMailContent(ref relu);
			});
			// The file equals the bytes that versOctets gives for the message, and the reimported
			// original text equals the source.
			Assert.Equal(EmailWrapper.versOctets(original), File.ReadAllBytes(fichier));
			Assert.Equal(original, relu);
		}

		[Fact]
		public void ImportEmlChiffreDechiffreEtRefuseSansClef()
		{
			string clefs = dossier("clefs"), autres = dossier("autres"), emls = dossier("chiffres");
			// Four random 1024-byte key files, each under a clefs subfolder: labo and medecin in
			// one root, x and y in another root that the program is never pointed at.
			Random hasard = new Random();
			foreach (string[] c in new string[][] { new string[] { clefs, "labo" }, new string[] { clefs, "medecin" }, new string[] { autres, "x" }, new string[] { autres, "y" } })
			{
				byte[] clef = new byte[1024];
				hasard.NextBytes(clef);
				Directory.CreateDirectory(Path.Combine(c[0], "clefs"));
				File.WriteAllBytes(Path.Combine(c[0], "clefs", c[1] + ".126"), clef);
			}
			// un message chiffré pour medecin, un autre pour une clef que le programme n'a pas
			foreach (string[] c in new string[][] { new string[] { clefs, "labo", "medecin", "bon.eml" }, new string[] { autres, "x", "y", "inconnu.eml" } })
			{
				EmailCryptUtilsWindowsWrapper u = new EmailCryptUtilsWindowsWrapper();
				u.setApicryptFolder(c[0]);
				string chiffre = null;
				Assert.Equal(0, u.cryptApicrypt(RES1 + FINFICHIER, c[1], c[2] + "@apicrypt.test", "", "", ref chiffre));
				// Line endings are made uniform CRLF: CRLF first becomes LF, then every LF becomes
				// CRLF, so lone LFs are converted and existing CRLFs are not doubled.
				File.WriteAllText(Path.Combine(emls, c[3]), eml("Chiffre " + c[1], chiffre.Replace("\r\n", "\n").Replace("\n", "\r\n")));
			}
			// A first launch that only stores the key folder in the saved options, so the next
			// launch starts with it.
			lancerAvec(new string[0], delegate { }, delegate(MainWindow mw, GestionOption option)
			{
				option.ParamApicrypt.KeyPath = clefs;
				option.save();
			});

			string dit = null, patient = null, securite = null, texte = null;
			int importes = 0;
			lancer(delegate(Form f)
			{
				// Two quoted paths separated by a space select both files in the open dialog.
				fichierChoisi(f, "\"" + Path.Combine(emls, "bon.eml") + "\" \"" + Path.Combine(emls, "inconnu.eml") + "\"");
				if (message(f) != null)
				{
					dit = message(f);
					f.Close();
				}
				else
					motDePasse(MDP, delegate { })(f);
			}, delegate(MainWindow mw)
			{
				appeler(mw, "messagesEMLChiffresToolStripMenuItem_Click", null, EventArgs.Empty);
				string[] uids = champ<string[]>(mw, "arrayUIDEmail");
				importes = uids.Length;
				EmailWrapper m = champ<MailGestWrapper>(mw, "inboxMbox").getMailFromUniqueID(uids[0]);
				m.getNomPatient(ref patient);
				m.getSecurityType(ref securite);
				m.getMailContent(ref texte);
			});
			// inconnu.eml has no matching key here, so it is reported and skipped; bon.eml is
			// imported decrypted, and its HPRIM body gives the patient name.
			Assert.Equal("Aucune clef Apicrypt ne déchiffre le message " + Path.Combine(emls, "inconnu.eml") + ", il n'est pas importé", dit);
			Assert.Equal(1, importes);
			Assert.Equal("DUPONT", patient);
			Assert.Equal("Apicrypt", securite);
			Assert.Contains("Glycemie a jeun", texte);
		}
	}
}
