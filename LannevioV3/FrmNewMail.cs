/*
 * Small always-on-top window showing a new-mail text, placed near the lower right corner of the
 * primary screen's working area.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace LannevioV3
{
	// alerte nouveau message (champ popupNewMail de MainWindow, option PopupOnNewMail), en bas à droite de l'écran
	public class FrmNewMail : Form
	{
		public FrmNewMail(string texte)
		{
			Label label = new Label();
			label.Text = texte;
			label.Location = new Point(15, 15);
			label.AutoSize = true;
			Button buttonOk = new Button();
			buttonOk.Text = "OK";
			buttonOk.Location = new Point(165, 50);
			buttonOk.Click += delegate { Close(); };
			Controls.AddRange(new Control[] { label, buttonOk });
			AcceptButton = buttonOk;
			ClientSize = new Size(255, 85);
			FormBorderStyle = FormBorderStyle.FixedToolWindow;
			ShowInTaskbar = false;
			TopMost = true;
			StartPosition = FormStartPosition.Manual;
			Rectangle ecran = Screen.PrimaryScreen.WorkingArea;
			// Width and Height cover the whole window. With a working area ending at x 1920 and a
			// window 270 pixels wide, Left is 1640, leaving a 10-pixel gap.
			Location = new Point(ecran.Right - Width - 10, ecran.Bottom - Height - 10);
			Text = "Nouveau courrier";
		}
	}
}
