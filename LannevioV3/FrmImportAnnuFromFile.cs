/*
 * Lets the user pick a directory XML file and adds its entries to the address book, reusing the
 * parsing and merge of FrmImportAnnuaireOnline. The constructor shows the dialog modally, so it
 * returns only once the user has imported or cancelled.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using MailStore;
using Options;

namespace LannevioV3
{
	// importation dans le carnet d'un fichier d'annuaire Apicrypt (le format de l'annuaire en ligne) ;
	// dialogue modal ouvert par le constructeur
	public class FrmImportAnnuFromFile : Form
	{
		private AddressBookWrapper addressBook;
		private TextBox textBoxFichier;

		public FrmImportAnnuFromFile(AddressBookWrapper param_addressBook)
		{
			addressBook = param_addressBook;
			Label label = new Label();
			label.Text = "Fichier de l'annuaire Apicrypt :";
			label.Location = new Point(10, 12);
			label.AutoSize = true;
			textBoxFichier = new TextBox();
			textBoxFichier.Location = new Point(10, 35);
			textBoxFichier.Width = 330;
			Button buttonParcourir = new Button();
			buttonParcourir.Text = "...";
			buttonParcourir.Width = 30;
			buttonParcourir.Location = new Point(345, 33);
			buttonParcourir.Click += new EventHandler(buttonParcourir_Click);
			Button buttonImporter = new Button();
			buttonImporter.Text = "Importer";
			buttonImporter.Location = new Point(215, 70);
			buttonImporter.Click += new EventHandler(buttonImporter_Click);
			Button buttonCancel = new Button();
			buttonCancel.Text = "Annuler";
			buttonCancel.Location = new Point(300, 70);
			buttonCancel.DialogResult = DialogResult.Cancel;
			Controls.AddRange(new Control[] { label, textBoxFichier, buttonParcourir, buttonImporter, buttonCancel });
			AcceptButton = buttonImporter;
			CancelButton = buttonCancel;
			ClientSize = new Size(385, 105);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			StartPosition = FormStartPosition.CenterScreen;
			Text = "Importation de l'annuaire depuis un fichier";
			// Blocks until the dialog closes; the caller only needs to construct the form.
			ShowDialog();
		}

		void buttonParcourir_Click(object sender, EventArgs e)
		{
			OpenFileDialog dialog = new OpenFileDialog();
			dialog.Filter = "annuaire Apicrypt (*.xml)|*.xml|tous les fichiers (*.*)|*.*";
			if (dialog.ShowDialog() == DialogResult.OK)
				textBoxFichier.Text = dialog.FileName;
		}

		void buttonImporter_Click(object sender, EventArgs e)
		{
			string chemin = textBoxFichier.Text;
			// A missing file is read as empty text, which fails XML parsing and yields null, so it
			// gets the same message as a file in another format.
			List<string[]> fiches = FrmImportAnnuaireOnline.lireAnnuaire(File.Exists(chemin) ? File.ReadAllText(chemin) : "");
			if (fiches == null)
			{
				MessageBox.Show(String.Format("{0} n'est pas un fichier d'annuaire Apicrypt.", chemin), "Annuaire Apicrypt");
				return;
			}
			// A file with the right root but no contact elements gives an empty list; nothing is
			// added, yet the book is still saved.
			FrmImportAnnuaireOnline.ajouterAuCarnet(addressBook, fiches);
			// Setting DialogResult closes the modal dialog; after a format error the dialog stays
			// open so another file can be chosen.
			DialogResult = DialogResult.OK;
		}
	}
}
