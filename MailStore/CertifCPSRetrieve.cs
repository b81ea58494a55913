/*
 * Reads the X509 certificate from a CPS card and verifies the card holder code typed into a modal
 * dialog. The certificate is kept in X509 only when both steps succeed; on any failure X509 keeps
 * its previous value, "" at first. Inside one ApiSignaturePCWrapper the steps run in order: check
 * the card, ask for the code, read the certificate into an unmanaged buffer, pass that buffer and
 * the code to auth, then free the buffer.
 */
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using ApiSignaturePC;

namespace MailStore
{
	// Lecture du certificat X509 (hexadécimal) de la carte CPS, après saisie du code porteur dans une petite fenêtre.
	public class CertifCPSRetrieve
	{
		private string x509 = "";

		public string X509
		{
			get { return x509; }
		}

		// 0 = certificat lu dans X509 ; -1 carte absente, -2 saisie abandonnée, -3 code porteur refusé
		public unsafe int getCertificatForEmailWithGUI(string email)
		{
			using (ApiSignaturePCWrapper apiSignature = new ApiSignaturePCWrapper())
			{
				if (apiSignature.checkIfCPS() != 0)
				{
					MessageBox.Show("Carte CPS non trouvée");
					return -1;
				}
				string codePorteur = demanderCodePorteur(email);
				if (codePorteur == null)
				{
					return -2;
				}
				// Module1.free below releases this buffer on every path that reaches this line.
				// new string(myca) copies it up to its first zero byte, before the buffer is
				// freed.
				sbyte* myca = (sbyte*)Module1.malloc(25048 * 2);
				int ret = apiSignature.getX509Auth(myca);
				string certificat = (ret == 0) ? new string(myca) : "";
				// If getX509Auth fails, auth is skipped and ret stays nonzero, so the method also
				// returns -3.
				if (ret == 0)
				{
					// The trailing "\0" makes the ASCII code a zero-terminated C string for auth.
					fixed (byte* code = Encoding.ASCII.GetBytes(codePorteur + "\0"))
					{
						ret = apiSignature.auth(myca, (sbyte*)code);
					}
				}
				Module1.free(myca);
				if (ret != 0)
				{
					MessageBox.Show("Code porteur refusé");
					return -3;
				}
				x509 = certificat;
				return 0;
			}
		}

		// Fenêtre de saisie du code porteur ; null si abandon
		private static string demanderCodePorteur(string email)
		{
			using (Form fenetre = new Form())
			{
				Label label = new Label();
				TextBox textBoxCode = new TextBox();
				Button buttonOk = new Button();
				Button buttonAnnuler = new Button();
				label.Text = "Code porteur de la carte CPS pour " + email + " :";
				label.SetBounds(12, 12, 300, 20);
				textBoxCode.PasswordChar = '*';
				textBoxCode.SetBounds(12, 36, 300, 20);
				buttonOk.Text = "OK";
				buttonOk.DialogResult = DialogResult.OK;
				buttonOk.SetBounds(156, 66, 75, 23);
				buttonAnnuler.Text = "Annuler";
				buttonAnnuler.DialogResult = DialogResult.Cancel;
				buttonAnnuler.SetBounds(237, 66, 75, 23);
				fenetre.Text = "Carte CPS";
				fenetre.ClientSize = new Size(324, 100);
				fenetre.FormBorderStyle = FormBorderStyle.FixedDialog;
				fenetre.StartPosition = FormStartPosition.CenterScreen;
				fenetre.MinimizeBox = false;
				fenetre.MaximizeBox = false;
				fenetre.Controls.AddRange(new Control[] { label, textBoxCode, buttonOk, buttonAnnuler });
				fenetre.AcceptButton = buttonOk;
				fenetre.CancelButton = buttonAnnuler;
				// Any result other than OK, including Escape or closing the window, gives null,
				// which the caller turns into -2.
				return fenetre.ShowDialog() == DialogResult.OK ? textBoxCode.Text : null;
			}
		}
	}
}
