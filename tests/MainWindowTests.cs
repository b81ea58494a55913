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
		const string MDP = "motdepasse1";
		string documents;

		public MainWindowTests()
		{
			string dossier = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
			documents = Path.Combine(dossier, "docs");
			Directory.CreateDirectory(dossier);
			File.WriteAllText(Path.Combine(dossier, "esoterique.xml"),
				"<HiddenOptions><MultiAccount>false</MultiAccount><DocumentFolder>" + documents + "</DocumentFolder></HiddenOptions>");
			Directory.SetCurrentDirectory(dossier);
		}

		static T champ<T>(object o, string nom)
		{
			return (T)o.GetType().GetField(nom, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
		}

		static void appeler(object o, string nom, params object[] args)
		{
			o.GetType().GetMethod(nom, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(o, args);
		}

		// lance MainWindow ; chaque dialogue est passé à repondre, la fenêtre chargée à verifier puis fermée.
		// rend vrai si la fenêtre s'est affichée
		static bool lancer(Action<Form> repondre, Action<MainWindow> verifier)
		{
			MainWindow mw = new MainWindow();
			bool affichee = false;
			mw.Shown += delegate { affichee = true; };
			Timer t = new Timer();
			t.Interval = 100;
			t.Tick += delegate
			{
				foreach (Form f in Application.OpenForms.Cast<Form>().ToArray())
				{
					if (f != mw && f.Visible)
						repondre(f);
				}
				if (affichee)
				{
					t.Stop();
					verifier(mw);
					mw.Close();
				}
			};
			t.Start();
			Application.Run(mw);
			t.Dispose();
			return affichee;
		}

		static void premierLancement(Form f)
		{
			FrmFirstLaunch ffl = f as FrmFirstLaunch;
			if (ffl == null || champ<TextBox>(ffl, "textBoxComCPS").Text != "OK")
				return;
			champ<TextBox>(ffl, "textBoxMdp").Text = MDP;
			champ<TextBox>(ffl, "textBoxConfirmeMDP").Text = MDP;
			appeler(ffl, "buttonOk_Click", null, EventArgs.Empty);
		}

		static Action<Form> motDePasse(string mdp, Action<ErrorForm> erreur)
		{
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
			Assert.True(lancer(motDePasse(MDP, delegate { Assert.True(false, "mot de passe refusé"); }), delegate(MainWindow mw)
			{
				boites = champ<TreeView>(mw, "treeViewMboxList").Nodes[0].Nodes.Count;
			}));
			Assert.Equal(3, boites);

			string erreur = null;
			Assert.False(lancer(motDePasse("mauvais", delegate(ErrorForm f) { erreur = f.Controls.OfType<TextBox>().First().Text; }), delegate { }));
			Assert.Contains("mauvais mot de passe )\r\nBoite : Entrée code -6", erreur);
		}
	}
}
