/*
 * Launches the real main window inside its own message loop and answers, from a timer, each dialog
 * it opens. It then runs checks on the loaded window and closes it, so the program's own startup
 * and closing code runs every time. Each test starts in a fresh temporary current directory whose
 * settings file sends the document folder to a docs subfolder, where the mailbox .db files and the
 * options XML are written. Tests chain launches, so what one launch writes is what the next one
 * reads. Parallel execution is off for the assembly because the current directory and application
 * state are process-wide.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using MailStore;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace LannevioV3.Tests
{
	// la fenêtre principale lancée comme par Main, ses dialogues remplis comme par l'utilisateur
	public class MainWindowTests
	{
		/// <summary>
		/// Typed at first launch and again at every later launch; the other test classes reuse it.
		/// </summary>
		internal const string MDP = "motdepasse1";
		/// <summary>
		/// Document folder named in the settings file; only its parent exists beforehand.
		/// </summary>
		string documents;

		public MainWindowTests()
		{
			// xUnit builds a new instance for every test, so each test gets its own folder and
			// current directory.
			documents = nouveauDossier();
		}

		// dossier courant neuf dont esoterique.xml désigne le dossier des documents, rendu
		internal static string nouveauDossier()
		{
			// A random name under the temp folder keeps one test's files apart from another's.
			string dossier = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
			string documents = Path.Combine(dossier, "docs");
			Directory.CreateDirectory(dossier);
			// MultiAccount is false here; the multi-account test rewrites this file with true
			// before its first launch.
			File.WriteAllText(Path.Combine(dossier, "esoterique.xml"),
				"<HiddenOptions><MultiAccount>false</MultiAccount><DocumentFolder>" + documents + "</DocumentFolder></HiddenOptions>");
			// The settings file is found through the current directory, a process-wide value that
			// the next test replaces.
			Directory.SetCurrentDirectory(dossier);
			return documents;
		}

		/// <summary>
		/// Looks the field up on the runtime type with private instance flags, so a private field
		/// declared only on a base class is not found; a wrong name gives a null FieldInfo and a
		/// NullReferenceException, and a wrong T gives an InvalidCastException.
		/// </summary>
		internal static T champ<T>(object o, string nom)
		{
			return (T)o.GetType().GetField(nom, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
		}

		internal static void appeler(object o, string nom, params object[] args)
		{
			// Handlers are called with (null, EventArgs.Empty); an exception inside arrives
			// wrapped in TargetInvocationException, and an overloaded name makes GetMethod throw
			// AmbiguousMatchException.
			o.GetType().GetMethod(nom, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(o, args);
		}

		// lance MainWindow ; chaque dialogue est passé à repondre, la fenêtre chargée à verifier puis fermée.
		// rend vrai si la fenêtre s'est affichée
		internal static bool lancer(Action<Form> repondre, Action<MainWindow> verifier)
		{
			MainWindow mw = new MainWindow();
			bool affichee = false;
			Exception erreur = null;
			// Shown fires only if the window actually appears; if startup closes it first,
			// verifier never runs and lancer returns false.
			mw.Shown += delegate { affichee = true; };
			// deux minuteries : Mono ne relance pas une minuterie pendant son propre top,
			// et verifier peut ouvrir des dialogues modaux
			Timer dialogues = new Timer(), verification = new Timer();
			// Both poll every 100 ms, so a dialog that stays open is handed to repondre again on
			// each tick, and responders must tolerate that.
			dialogues.Interval = verification.Interval = 100;
			dialogues.Tick += delegate
			{
				try
				{
					// The snapshot lets repondre close forms without changing the collection being
					// enumerated; hidden forms and the main window are skipped.
					foreach (Form f in Application.OpenForms.Cast<Form>().ToArray())
					{
						if (f != mw && f.Visible)
							repondre(f);
					}
				}
				catch (Exception ex)
				{
					// A failing responder stores its exception and ends the whole loop, which
					// closes every form, so Run returns and the error is rethrown below.
					erreur = ex;
					Application.Exit();
				}
			};
			verification.Tick += delegate
			{
				if (!affichee)
					return;
				// Stopping first means verifier runs once, even while its modal dialogs pump
				// messages.
				verification.Stop();
				try
				{
					verifier(mw);
				}
				catch (Exception ex)
				{
					// A failed check is only recorded; the window still closes normally, so
					// whatever the program saves on closing is on disk when lancer returns.
					erreur = ex;
				}
				mw.Close();
			};
			dialogues.Start();
			verification.Start();
			// Blocks until the main window closes, whether from the verification tick,
			// Application.Exit or the program itself.
			Application.Run(mw);
			dialogues.Dispose();
			verification.Dispose();
			// ExceptionDispatchInfo keeps the original stack trace, so the test reports the
			// assertion inside the callback.
			if (erreur != null)
				System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(erreur).Throw();
			return affichee;
		}

		internal static void premierLancement(Form f)
		{
			// Acts only on the first-launch form, and only once its textBoxComCPS reads OK; before
			// that it returns and the next tick tries again. Both password boxes get the same
			// value and the OK handler is called directly.
			FrmFirstLaunch ffl = f as FrmFirstLaunch;
			if (ffl == null || champ<TextBox>(ffl, "textBoxComCPS").Text != "OK")
				return;
			champ<TextBox>(ffl, "textBoxMdp").Text = MDP;
			champ<TextBox>(ffl, "textBoxConfirmeMDP").Text = MDP;
			appeler(ffl, "buttonOk_Click", null, EventArgs.Empty);
		}

		internal static Action<Form> motDePasse(string mdp, Action<ErrorForm> erreur)
		{
			// Error forms go to erreur and are then closed. The password prompt is recognised by
			// its title: its first text box gets mdp, and setting DialogResult closes it. Any
			// other form is left alone.
			return delegate(Form f)
			{
				if (f is ErrorForm)
				{
					erreur((ErrorForm)f);
					f.Close();
				}
				else if (f.Text == "LannevioV3")
				{
					f.Controls.OfType<TextBox>().First().Text = mdp;
					f.DialogResult = DialogResult.OK;
				}
			};
		}

		[Fact]
		public void PremierLancementPuisRelanceAvecLeBonEtUnMauvaisMotDePasse()
		{
			string x509 = null;
			Assert.True(lancer(premierLancement, delegate(MainWindow mw)
			{
				x509 = champ<Options.GestionOption>(mw, "option").GlobalOptions.X509;
			}));
			Assert.NotEmpty(x509);
			Assert.True(File.Exists(Path.Combine(documents, "Entrée.db")));

			int boites = 0;
			Assert.True(lancer(motDePasse(MDP, delegate { Assert.Fail("mot de passe refusé"); }), delegate(MainWindow mw)
			{
				boites = champ<TreeView>(mw, "treeViewMboxList").Nodes[0].Nodes.Count;
			}));
			// The three default mailboxes sit under the root node once the right password is
			// given.
			Assert.Equal(3, boites);

			string erreur = null;
			// Reset so that 0 holds whether the window never appears or appears with an empty tree
			// after the wrong password.
			boites = 0;
			lancer(motDePasse("mauvais", delegate(ErrorForm f) { erreur = f.Controls.OfType<TextBox>().First().Text; }), delegate(MainWindow mw)
			{
				boites = champ<TreeView>(mw, "treeViewMboxList").Nodes[0].Nodes.Count;
			});
			Assert.Equal(0, boites);
			// The error form's first text box holds the message, including the mailbox name and
			// the returned code.
			Assert.Contains("mauvais mot de passe )\r\nBoite : Entrée code -6", erreur);
		}

		/// <summary>
		/// The body lines carry patient identity and a lab section between the LAB markers; the
		/// list later shows them as name columns and the type Biologie.
		/// </summary>
		const string HPRIM = "From: labo@apicrypt.test\r\nTo: dr.martin@apicrypt.test\r\nSubject: Resultats\r\nDate: Mon, 7 Dec 2026 10:00:00 +0000\r\nMessage-ID: <1@labo>\r\nContent-Type: text/plain; charset=utf-8\r\n\r\n" +
			"123456\r\nDUPONT\r\nJean\r\n1 rue de la Paix\r\n\r\n75001 PARIS\r\n01/02/1960\r\n\r\n\r\n07/12/2026\r\nDr MARTIN\r\nDr MARTIN\r\n****LAB****\r\nGLY|Glycemie|1.02|g/l\r\n****FINLAB****\r\n****FIN****\r\n";
		/// <summary>
		/// Multipart message with a text part and one base64 attachment named cr.pdf.
		/// </summary>
		const string AVEC_PJ = "From: confrere@apicrypt.test\r\nTo: dr.martin@apicrypt.test\r\nSubject: Compte rendu\r\nDate: Tue, 8 Dec 2026 10:00:00 +0000\r\nMessage-ID: <2@confrere>\r\nMIME-Version: 1.0\r\n" +
			"Content-Type: multipart/mixed; boundary=\"b1\"\r\n\r\n--b1\r\nContent-Type: text/plain; charset=utf-8\r\n\r\nBonjour, voici le compte rendu.\r\n--b1\r\n" +
			"Content-Type: application/pdf; name=\"cr.pdf\"\r\nContent-Disposition: attachment; filename=\"cr.pdf\"\r\nContent-Transfer-Encoding: base64\r\n\r\nJVBERi0xLjQK\r\n--b1--\r\n";

		// premier lancement puis deux messages rangés dans la boite d'entrée avec le mot de passe choisi
		void boiteEntreeAvecDeuxMessages()
		{
			// An empty verifier closes the window as soon as it shows, which leaves the
			// first-launch mailboxes and password on disk.
			lancer(premierLancement, delegate { });
			MailGestWrapper entree = new MailGestWrapper();
			entree.setWorkFolder(documents);
			entree.setCryptKey(MDP);
			entree.setNomBal("Entrée");
			// The test stops here unless the table of contents loads with 0.
			Assert.Equal(0, entree.loadTocFile());
			foreach (string eml in new string[] { HPRIM, AVEC_PJ })
			{
				EmailWrapper mail = new EmailWrapper(true);
				mail.initFromEml(eml, eml.Length);
				entree.putEmail(mail);
			}
			entree.saveAll();
			entree.destroy();
		}

		static string heure(int jour)
		{
			// Converts 10:00 UTC on the given day to local time in the grid's format, so the
			// expected values hold in any time zone; at UTC+1 the day-7 message shows 11:00.
			return new DateTimeOffset(2026, 12, jour, 10, 0, 0, TimeSpan.Zero).LocalDateTime.ToString("dd/MM/yyyy HH:mm");
		}

		[Fact]
		public void LaBoiteMontreSesMessagesDansLaListe()
		{
			boiteEntreeAvecDeuxMessages();
			string[][] lignes = null;
			lancer(motDePasse(MDP, delegate { }), delegate(MainWindow mw)
			{
				DataGridView grille = champ<DataGridView>(mw, "dataGridViewMailList");
				lignes = grille.Rows.Cast<DataGridViewRow>().Select(r => new string[] {
					(string)r.Cells["from"].Value, (string)r.Cells["subject"].Value, (string)r.Cells["nomPatient"].Value,
					(string)r.Cells["prenomPatient"].Value, (string)r.Cells["type"].Value, (string)r.Cells["Date"].Value }).ToArray();
			});
			Assert.Equal(2, lignes.Length);
			// Newest first: row 0 is the day-8 message, which has no lab section, so its patient
			// and type cells hold empty strings.
			Assert.Equal(new string[] { "confrere@apicrypt.test", "Compte rendu", "", "", "", heure(8) }, lignes[0]);
			Assert.Equal(new string[] { "labo@apicrypt.test", "Resultats", "DUPONT", "Jean", "Biologie", heure(7) }, lignes[1]);
		}

		[Fact]
		public void ChoisirUnMessageMontreSesEntetesEtSesPiecesJointes()
		{
			boiteEntreeAvecDeuxMessages();
			string[] entetes = null, pj = null;
			lancer(motDePasse(MDP, delegate { }), delegate(MainWindow mw)
			{
				DataGridView grille = champ<DataGridView>(mw, "dataGridViewMailList");
				// Moving to row 1 and then back to row 0 makes row 0 a real change of current
				// cell, so its display path runs even if row 0 was current at load.
				grille.CurrentCell = grille.Rows[1].Cells[0];
				grille.CurrentCell = grille.Rows[0].Cells[0];
				entetes = new string[] { "toolStripLabelSubject", "toolStripLabelFrom", "toolStripLabelTo" }.Select(n => champ<ToolStripLabel>(mw, n).Text).ToArray();
				// Items not placed on the main strip are left out.
				pj = champ<ToolStrip>(mw, "toolStripPJList").Items.Cast<ToolStripItem>().Where(i => i.Placement == ToolStripItemPlacement.Main).Select(i => i.Text).ToArray();
			});
			Assert.Equal(new string[] { "Compte rendu", "confrere@apicrypt.test", "dr.martin@apicrypt.test" }, entetes);
			Assert.Equal(new string[] { "cr.pdf" }, pj);
			// en quittant, la boite et le message affichés sont enregistrés dans les options
			Options.GestionOption options = new Options.GestionOption(Path.Combine(documents, "LannevioV3.xml"));
			options.load();
			Assert.Equal("Entrée", options.ParamLastUse.LastMboxName);
			Assert.NotEmpty(options.ParamLastUse.LastMessageUniqueID);
		}

		[Fact]
		public void SupprimerEnvoieLeMessageALaCorbeille()
		{
			boiteEntreeAvecDeuxMessages();
			int restants = 0, corbeille = 0;
			lancer(motDePasse(MDP, delegate { }), delegate(MainWindow mw)
			{
				DataGridView grille = champ<DataGridView>(mw, "dataGridViewMailList");
				grille.ClearSelection();
				// Row 1, the older lab message, is the only selected row when the remove handler
				// runs.
				grille.Rows[1].Selected = true;
				appeler(mw, "toolStripButtonRemove_Click", null, EventArgs.Empty);
				restants = grille.RowCount;
				corbeille = champ<MailGestWrapper>(mw, "trashMbox").getEmailCount();
			});
			Assert.Equal(1, restants);
			Assert.Equal(1, corbeille);
		}

		[Fact]
		public void CreerUneBoiteLAjouteALArbreEtAuxOptions()
		{
			lancer(premierLancement, delegate { });
			string[] boites = null;
			lancer(delegate(Form f)
			{
				// The new-mailbox dialog gets the name Labo; every other dialog goes to the
				// password responder.
				if (f is FrmNewBalName)
				{
					f.Controls.OfType<TextBox>().First().Text = "Labo";
					f.DialogResult = DialogResult.OK;
				}
				else
					motDePasse(MDP, delegate { })(f);
			}, delegate(MainWindow mw)
			{
				appeler(mw, "créerUneNouvelleBoiteToolStripMenuItem_Click", null, EventArgs.Empty);
				boites = champ<TreeView>(mw, "treeViewMboxList").Nodes[0].Nodes.Cast<TreeNode>().Select(n => n.Text).ToArray();
			});
			// The new box is appended after the three default ones.
			Assert.Equal(new string[] { "Entrée", "Sortie", "Corebeille", "Labo" }, boites);
			Assert.True(File.Exists(Path.Combine(documents, "Labo.db")));
			Options.Mbox labo = null;
			Options.GestionOption options = new Options.GestionOption(Path.Combine(documents, "LannevioV3.xml"));
			options.load();
			options.getMboxFromName("Labo", ref labo);
			Assert.Equal(Options.TypeMbox.TYPE_MBOX_OTHER, labo.TypeMbox);
		}

		[Fact]
		public void SupprimerLaBoiteCliqueeDuBoutonDroitPuisMontrerEntree()
		{
			lancer(premierLancement, delegate { });
			Options.GestionOption options = new Options.GestionOption(Path.Combine(documents, "LannevioV3.xml"));
			options.load();
			// The two extra boxes are added through the options file only, before the launch that
			// reads them.
			foreach (string nom in new string[] { "Labo", "Archives" })
				options.addMbox(new Options.Mbox { Name = nom, FileName = nom + ".db", TypeMbox = Options.TypeMbox.TYPE_MBOX_OTHER });
			options.save();
			string[] boites = null;
			bool entree = false;
			lancer(delegate(Form f)
			{
				// The confirmation message box is answered Yes, found by its button text.
				if (f.GetType().Name == "MessageBoxForm")
					f.Controls.OfType<Button>().First(b => b.Text.Replace("&", "") == "Yes").PerformClick();
				else
					motDePasse(MDP, delegate { })(f);
			}, delegate(MainWindow mw)
			{
				TreeView arbre = champ<TreeView>(mw, "treeViewMboxList");
				// Labo (index 3) is selected while Archives (index 4) is right-clicked, so the
				// delete handler has to act on the clicked node and not the selected one; the
				// asserts check that Archives.db is gone and Labo.db kept.
				arbre.SelectedNode = arbre.Nodes[0].Nodes[3];
				// Invoking the tree's protected OnNodeMouseClick raises NodeMouseClick as a real
				// right click would.
				appeler(arbre, "OnNodeMouseClick", new TreeNodeMouseClickEventArgs(arbre.Nodes[0].Nodes[4], MouseButtons.Right, 1, 0, 0));
				appeler(mw, "supprimerToolStripMenuItem1_Click", null, EventArgs.Empty);
				boites = arbre.Nodes[0].Nodes.Cast<TreeNode>().Select(n => n.Text).ToArray();
				// After the delete, the current mailbox is the inbox wrapper itself, compared by
				// reference.
				entree = champ<MailGestWrapper>(mw, "curMbox") == champ<MailGestWrapper>(mw, "inboxMbox");
			});
			Assert.Equal(new string[] { "Entrée", "Sortie", "Corebeille", "Labo" }, boites);
			Assert.False(File.Exists(Path.Combine(documents, "Archives.db")));
			Assert.True(File.Exists(Path.Combine(documents, "Labo.db")));
			Assert.True(entree);
		}
	}
}
