/*
 * Edits the address book through AddressBookWrapper. The list view mirrors the wrapper's contacts
 * by index, and selecting a row copies it into the name and e-mail boxes. The add, modify and
 * delete buttons change the wrapper, then call enregistrer, which saves the whole book and
 * rebuilds the list. List-view indices go straight to the wrapper, so the list has to be rebuilt
 * after every change to keep the positions matching.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using MailStore;
using Options;

namespace LannevioV3
{
	// carnet d'adresses : liste des contacts (nom, e-mail), ajout, modification et suppression, enregistrés aussitôt
	public class FrmAddressBook : Form
	{
		private AddressBookWrapper addressBook;
		private ListView listViewContacts;
		private TextBox textBoxNom;
		private TextBox textBoxEmail;

		public FrmAddressBook(AddressBookWrapper param_addressBook)
		{
			addressBook = param_addressBook;
			listViewContacts = new ListView();
			listViewContacts.View = View.Details;
			listViewContacts.FullRowSelect = true;
			listViewContacts.MultiSelect = false;
			// The selection stays visible while focus is in the text boxes.
			listViewContacts.HideSelection = false;
			listViewContacts.Columns.Add("Nom", 180);
			listViewContacts.Columns.Add("E-mail", 220);
			listViewContacts.Location = new Point(10, 10);
			listViewContacts.Size = new Size(420, 250);
			listViewContacts.SelectedIndexChanged += new EventHandler(listViewContacts_SelectedIndexChanged);
			Label labelNom = new Label();
			labelNom.Text = "Nom :";
			labelNom.Location = new Point(10, 273);
			labelNom.AutoSize = true;
			textBoxNom = new TextBox();
			textBoxNom.Location = new Point(60, 270);
			textBoxNom.Width = 370;
			Label labelEmail = new Label();
			labelEmail.Text = "E-mail :";
			labelEmail.Location = new Point(10, 301);
			labelEmail.AutoSize = true;
			textBoxEmail = new TextBox();
			textBoxEmail.Location = new Point(60, 298);
			textBoxEmail.Width = 370;
			Button buttonAjouter = new Button();
			buttonAjouter.Text = "Ajouter";
			buttonAjouter.Location = new Point(10, 335);
			buttonAjouter.Click += new EventHandler(buttonAjouter_Click);
			Button buttonModifier = new Button();
			buttonModifier.Text = "Modifier";
			buttonModifier.Location = new Point(95, 335);
			buttonModifier.Click += new EventHandler(buttonModifier_Click);
			Button buttonSupprimer = new Button();
			buttonSupprimer.Text = "Supprimer";
			buttonSupprimer.Location = new Point(180, 335);
			buttonSupprimer.Click += new EventHandler(buttonSupprimer_Click);
			Button buttonFermer = new Button();
			buttonFermer.Text = "Fermer";
			buttonFermer.Location = new Point(355, 335);
			buttonFermer.Click += delegate { Close(); };
			Controls.AddRange(new Control[] { listViewContacts, labelNom, textBoxNom, labelEmail, textBoxEmail, buttonAjouter, buttonModifier, buttonSupprimer, buttonFermer });
			ClientSize = new Size(440, 370);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			StartPosition = FormStartPosition.CenterScreen;
			Text = "Carnet d'adresses";
			remplirListe();
		}

		private void remplirListe()
		{
			// The same two strings are reused for each contact and filled by reference.
			string nom = "", email = "";
			listViewContacts.Items.Clear();
			for (int i = 0; i < addressBook.getContactCount(); i++)
			{
				addressBook.getContact(i, ref nom, ref email);
				listViewContacts.Items.Add(new ListViewItem(new string[] { nom, email }));
			}
		}

		void listViewContacts_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Clearing the selection also fires this event with no item; the text boxes keep their
			// last values then.
			if (listViewContacts.SelectedItems.Count == 0)
				return;
			textBoxNom.Text = listViewContacts.SelectedItems[0].SubItems[0].Text;
			textBoxEmail.Text = listViewContacts.SelectedItems[0].SubItems[1].Text;
		}

		// une fiche sans adresse e-mail est refusée
		private bool emailRenseigne()
		{
			// Only the e-mail is required: a blank or whitespace-only address shows a message and
			// blocks the change, while the name may be empty.
			if (textBoxEmail.Text.Trim().Length > 0)
				return true;
			MessageBox.Show("Un contact doit avoir une adresse e-mail.", "Carnet d'adresses");
			return false;
		}

		void buttonAjouter_Click(object sender, EventArgs e)
		{
			if (!emailRenseigne())
				return;
			// Both fields are trimmed before storage; nothing here rejects a duplicate address.
			addressBook.addContact(textBoxNom.Text.Trim(), textBoxEmail.Text.Trim());
			enregistrer();
		}

		void buttonModifier_Click(object sender, EventArgs e)
		{
			// Modify needs a selected row and an address; the row index is used as the contact
			// index.
			if (listViewContacts.SelectedIndices.Count == 0 || !emailRenseigne())
				return;
			addressBook.setContact(listViewContacts.SelectedIndices[0], textBoxNom.Text.Trim(), textBoxEmail.Text.Trim());
			enregistrer();
		}

		void buttonSupprimer_Click(object sender, EventArgs e)
		{
			if (listViewContacts.SelectedIndices.Count == 0)
				return;
			addressBook.removeContact(listViewContacts.SelectedIndices[0]);
			enregistrer();
		}

		private void enregistrer()
		{
			// A non-zero save result is reported, but the list is rebuilt either way, so it shows
			// the in-memory contents even when the file was not written.
			if (addressBook.save() != 0)
				MessageBox.Show("Impossible d'enregistrer le carnet d'adresses.", "Carnet d'adresses");
			remplirListe();
		}
	}
}
