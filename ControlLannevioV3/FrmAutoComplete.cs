/*
 * Borderless, topmost popup listing directory matches for typed text. request runs an anonymous
 * LDAP search, fills the list box alongside a list of addresses and resizes itself to the number
 * of results. A click on a line raises onWindowsClose with that line's address and hides the
 * popup. The owner places and shows it with setWidth, setLocation and showFrm.
 */
using System;
using System.Collections.Generic;
using System.DirectoryServices;
using System.Drawing;
using System.Windows.Forms;

namespace ControlLannevioV3
{
	// adresse choisie dans la liste de l'annuaire en ligne
	public delegate void WindowCloseHandler(string selectedEmail);

	// liste de suggestions de l'annuaire en ligne (LDAP) sous controlEmailFinder
	public class FrmAutoComplete : Form
	{
		private string ldapServer;
		private string baseDn;
		private ListBox listBoxResult;
		/// <summary>
		/// Kept in step with listBoxResult.Items: entry i is the address shown on line i, so the
		/// two are always cleared and filled together.
		/// </summary>
		private List<string> emails = new List<string>();

		public event WindowCloseHandler onWindowsClose;

		public FrmAutoComplete(string param_ldapServer, string param_baseDn)
		{
			ldapServer = param_ldapServer;
			baseDn = param_baseDn;
			FormBorderStyle = FormBorderStyle.None;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.Manual;
			TopMost = true;
			listBoxResult = new ListBox();
			listBoxResult.Dock = DockStyle.Fill;
			listBoxResult.Click += new EventHandler(listBoxResult_Click);
			Controls.Add(listBoxResult);
		}

		// l'adresse choisie part vers controlEmailFinder, la liste se ferme
		void listBoxResult_Click(object sender, EventArgs e)
		{
			// A click below the last line gives index -1; nothing is sent and the popup stays
			// open.
			if (listBoxResult.SelectedIndex < 0)
				return;
			if (onWindowsClose != null)
				onWindowsClose(emails[listBoxResult.SelectedIndex]);
			Hide();
		}

		public void setWidth(int width)
		{
			Width = width;
		}

		public void setLocation(Point p)
		{
			Location = p;
		}

		public void setVisible(bool visible)
		{
			Visible = visible;
		}

		public bool isVisible()
		{
			return Visible;
		}

		// recherche anonyme dans l'annuaire du texte tapé sur les noms et l'adresse
		public void request(string text)
		{
			listBoxResult.Items.Clear();
			emails.Clear();
			try
			{
				int schema = ldapServer.IndexOf("://");
				string serveur = (schema >= 0 ? ldapServer.Substring(schema + 3) : ldapServer).TrimEnd('/');
				// The text is matched as a substring of cn, sn, givenName or mail; only cn and
				// mail are loaded, and binding is anonymous.
				using (DirectoryEntry racine = new DirectoryEntry("LDAP://" + serveur + "/" + baseDn, null, null, AuthenticationTypes.Anonymous))
				using (DirectorySearcher recherche = new DirectorySearcher(racine, string.Format("(|(cn=*{0}*)(sn=*{0}*)(givenName=*{0}*)(mail=*{0}*))", text), new string[] { "cn", "mail" }))
				using (SearchResultCollection resultats = recherche.FindAll())
				{
					foreach (SearchResult r in resultats)
					{
						// Entries without a mail value are skipped so both lists stay aligned; a
						// missing cn shows as an empty name.
						if (r.Properties["mail"].Count == 0)
							continue;
						emails.Add(r.Properties["mail"][0].ToString());
						listBoxResult.Items.Add(string.Format("{0} <{1}>", r.Properties["cn"].Count > 0 ? r.Properties["cn"][0] : "", r.Properties["mail"][0]));
					}
				}
			}
			catch (Exception)
			{
			}
			// Height fits 1 to 8 rows plus 6 pixels: no result still gives one row, and 12 results
			// are capped at 8 rows.
			Height = Math.Min(Math.Max(emails.Count, 1), 8) * listBoxResult.ItemHeight + 6;
		}

		public void showFrm()
		{
			Show();
		}

		public void hideFrm()
		{
			Hide();
		}
	}
}
