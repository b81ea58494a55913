using System;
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

		public event WindowCloseHandler onWindowsClose;

		public FrmAutoComplete(string param_ldapServer, string param_baseDn)
		{
			ldapServer = param_ldapServer;
			baseDn = param_baseDn;
			FormBorderStyle = FormBorderStyle.None;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.Manual;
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

		public void request(string text)
		{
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
