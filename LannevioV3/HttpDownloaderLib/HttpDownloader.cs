/*
 * Downloads a URL as UTF-8 text while a small waiting window is shown, and blocks the caller until
 * the transfer ends. getData then gives the text and an error code.
 */
using System;
using System.Drawing;
using System.Net;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace HttpDownloaderLib
{
	// téléchargement HTTP d'un texte, avec une fenêtre d'attente
	public class HttpDownloader
	{
		private string url;
		private string data;
		/// <summary>
		/// 0 after success, -1 once a download has failed; in that case data stays empty.
		/// </summary>
		private int erreur;

		public HttpDownloader(string param_url)
		{
			url = param_url;
			data = "";
		}

		public void startDownloadWithText(string text)
		{
			Form frm = new Form();
			Label label = new Label();
			label.Dock = DockStyle.Fill;
			label.TextAlign = ContentAlignment.MiddleCenter;
			label.Text = text;
			frm.Controls.Add(label);
			frm.ClientSize = new Size(320, 60);
			frm.FormBorderStyle = FormBorderStyle.FixedDialog;
			frm.ControlBox = false;
			frm.StartPosition = FormStartPosition.CenterScreen;
			frm.Text = "Téléchargement";
			frm.Show();

			bool fini = false;
			WebClient client = new WebClient();
			client.Encoding = Encoding.UTF8;
			client.DownloadStringCompleted += delegate(object sender, DownloadStringCompletedEventArgs e)
			{
				if (e.Error == null)
					data = e.Result;
				else
					erreur = -1;
				fini = true;
			};
			client.DownloadStringAsync(new Uri(url));
			// Pumps messages every 20 ms, so the window repaints and the completion handler,
			// posted back to the calling UI thread, can run and set fini.
			while (!fini)
			{
				Application.DoEvents();
				Thread.Sleep(20);
			}
			frm.Close();
		}

		public int getData(ref string param_data)
		{
			param_data = data;
			return erreur;
		}
	}
}
