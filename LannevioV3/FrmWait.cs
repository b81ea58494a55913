/*
 * Always-on-top waiting window with a label and a progress bar. Each update pumps messages, so the
 * window repaints even while the caller keeps the UI thread busy.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace LannevioV3
{
	// fenêtre d'attente avec barre de progression
	public class FrmWait : Form
	{
		private Label labelText;
		private ProgressBar progressBar;

		public FrmWait()
		{
			labelText = new Label();
			labelText.Dock = DockStyle.Top;
			labelText.Height = 30;
			labelText.TextAlign = ContentAlignment.MiddleCenter;
			progressBar = new ProgressBar();
			progressBar.Dock = DockStyle.Bottom;
			Controls.Add(labelText);
			Controls.Add(progressBar);
			ClientSize = new Size(320, 60);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			ControlBox = false;
			StartPosition = FormStartPosition.CenterScreen;
			Text = "Patientez";
			TopMost = true;
		}

		public void updateProgressBar(int percent)
		{
			progressBar.Style = ProgressBarStyle.Blocks;
			// Clamped to the bar's 0 to 100 range: 150 shows 100 and -5 shows 0. Setting Blocks
			// leaves marquee mode.
			progressBar.Value = Math.Max(0, Math.Min(100, percent));
			// Pumps messages so the change paints while the caller is still working.
			Application.DoEvents();
		}

		public void setText(string text)
		{
			labelText.Text = text;
			Application.DoEvents();
		}

		public void playWithProgressBar()
		{
			progressBar.Style = ProgressBarStyle.Marquee;
		}
	}
}
