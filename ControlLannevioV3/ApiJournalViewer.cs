/*
 * Displays two read-only virtual-mode grids of sent and received message journal entries, fetched
 * over HTTP for a key chosen in a combo box. The key names come from a key folder given to the
 * constructor. Selecting a key, showing the control, the five-minute timer or the refresh button
 * hashes the matching key file and starts a worker thread. That thread builds a daily token,
 * downloads the journal and parses its RX and TX sections into valueRx and valueTx. The worker
 * then marshals status text and grid row counts to the UI thread, and the grids pull each cell's
 * text from those two lists on demand.
 */
using ControlLannevioV3;
using System.Threading;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Net;
using nsoftware;
using nsoftware.IPWorks;
using System.Xml;
using System.Xml.XPath;
using System.IO;
using System.Security.Cryptography;

namespace ControlLannevioV3
{

	public partial class ApiJournalViewer : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Builds the controls, fills the combo box with the key names found in the given folder
		/// and selects the first one. The control is hidden before that selection, so
		/// SelectedIndexChanged, which requires Visible, starts no fetch while valueRx and valueTx
		/// are still null. The first fetch waits until the control becomes visible.
		/// </summary>
		public ApiJournalViewer (string param_apicryptKeyFolder)
		{
			try {

				InitializeComponent ();
				this.Visible = false;

				// Must be set before getApicryptKeyList, which hands it to the wrapper.
				apicryptFolder = param_apicryptKeyFolder;

				ArrayList keyFileList = new ArrayList ();
				getApicryptKeyList (ref keyFileList);

				// on peuple la combobox des clefs
				for (int i = 0; i < keyFileList.Count; i++)
					comboBoxKeyList.Items.Add (keyFileList [i]);

				// With no key files the combo box stays empty and its Text is empty, and the
				// selection, tick and visibility handlers all check that before fetching.
				if (keyFileList.Count > 0) {
					comboBoxKeyList.SelectedIndex = 0;
				}

				// Created before the control can become visible, so they exist when
				// refreshDataGrid first reads their Count.
				valueRx = new ArrayList ();
				valueTx = new ArrayList ();
				refreshThr = null;
				// 300000 ms is five minutes; the timer only starts once a fetch is started, not
				// here.
				timerRefresh.Interval = 300000; // 5 min


			} finally {

			}

		}

		/// <summary>
		/// GET HttpWebRequest
		/// </summary>
		/// <param name="url"></param>
		/// <returns></returns>
		private string getHttpContent (string url)
		{
			// Sends a GET to url and reads the whole body as UTF-8. Any failure is swallowed,
			// including a network error or an error status that makes GetResponse throw, and the
			// method then returns the empty string. In fetchDataFromServer that empty string makes
			// IndexOf return -1, so the parse fails into its catch.
			string str = null;
			System.IO.StreamReader reader;
			System.IO.Stream receiveStream;
			System.Net.HttpWebResponse response = null;
			System.Net.HttpWebRequest request = null;
			response = null;
			receiveStream = null;
			reader = null;
			str = "";
			try {
				request = System.Net.WebRequest.Create (url) as System.Net.HttpWebRequest;
				response = request.GetResponse () as System.Net.HttpWebResponse;
				receiveStream = response.GetResponseStream ();
				reader = new System.IO.StreamReader (receiveStream, System.Text.Encoding.UTF8);
				str = reader.ReadToEnd ();

			} catch (System.Exception) {

			} finally {
				// Closing the response releases the connection together with its response stream.
				if (response != null)
					response.Close ();
			}

			return str;
		}

		// liste des clefs Apicrypt du dossier apicryptFolder (dossier clefs)
		private int getApicryptKeyList (ref ArrayList param_keyList)
		{
			// The wrapper is pointed at apicryptFolder, fills param_keyList, and is disposed by
			// the using block once its return value has been passed back.
			using (MailStore.EmailCryptUtilsWindowsWrapper crypt = new MailStore.EmailCryptUtilsWindowsWrapper ()) {
				crypt.setApicryptFolder (apicryptFolder);
				return crypt.getApicryptKeyList (ref param_keyList);
			}
		}

		/// <summary>
		/// param_keyName: chemin de la clef
		/// retourne un string md5 de la clef
		/// </summary>
		/// <param name="param_keyName"></param>
		/// <param name="param_md5"></param>
		private int getKeyMd5 (string param_keyName, ref string param_md5)
		{
			// Reads the key file, skips its fixed 224-byte header and hashes only the remaining
			// bytes with MD5. The digest comes back as 32 uppercase hex characters without
			// separators. On any failure, such as a missing file or one shorter than 224 bytes
			// (which makes the array length negative), it shows a message box and returns -1 with
			// param_md5 left as it was.
			System.IO.FileStream f = null;
			System.Security.Cryptography.MD5 md5 = null;
			System.IO.BinaryReader br = null;
			try {
				byte[] xml_bytearray = null;
				xml_bytearray = new byte[1];

				byte[] hash = null;
				hash = new byte[1];

				byte[] header = null;
				header = new byte[224]; // header est de 224 caracteres
				f = new System.IO.FileStream (param_keyName, System.IO.FileMode.Open, System.IO.FileAccess.Read);
				br = new System.IO.BinaryReader (f);
				// Sized to the body after the header; a 1000-byte file gives 776 bytes to hash.
				xml_bytearray = new byte[(int)(f.Length - 224)];
				// The header is read only to move past it; its bytes are not used.
				br.Read (header, 0, 224);
				int c = (int)(f.Length - 224);
				br.Read (xml_bytearray, 0, c);

				md5 = System.Security.Cryptography.MD5.Create ();
				md5.ComputeHash (xml_bytearray);
				hash = md5.Hash;

				// BitConverter yields dash-separated pairs such as "A1-B2-..."; removing the
				// dashes leaves the compact hex form that fetchDataFromServer appends to the date.
				param_md5 = BitConverter.ToString (hash, 0);
				param_md5 = param_md5.Replace ("-", "");
			} catch (System.Exception) {
				System.Windows.Forms.MessageBox.Show ("Impossible d'acceder a la clef ");
				return -1;
			} finally {
				if (f != null)
					f.Close ();
			}
			return 0;
		}

		/// <summary>
		/// Récupère le journal des échanges sur le serveur et remplit valueRx et valueTx
		/// </summary>
		/// <param name="param_xml"></param>

		private int fetchDataFromServer (string param_userKey, string param_md5, ref string param_xml)
		{
			// Runs on the worker thread started by fetchDataFromServerThr. It builds a per-day
			// token, downloads the journal, and rebuilds valueRx and valueTx from the RX and TX
			// sections. Whatever happens, the finally block clears the status label and pushes the
			// new list sizes to both grids through the UI thread. It returns 0 in every path;
			// errors show only as a message box.
			try {

				MD5 md5 = MD5.Create ();
				string str_to_hash = null;
				DateTime my_dt = System.DateTime.Now;
				// The token input is the local date as yyyy-MM-dd directly followed by the key
				// hash, e.g. "YYYY-MM-DD" plus 32 hex characters. So the token changes at each
				// local midnight while the key hash stays fixed.
				str_to_hash = string.Format ("{0}{1}", my_dt.ToString ("yyyy-MM-dd"), param_md5);

				// Hashing the combined string gives the value sent as md5sum; the key hash itself
				// is never put in the query.
				md5.ComputeHash (System.Text.Encoding.UTF8.GetBytes (str_to_hash));
				byte[] hash = md5.Hash;
				string value_md5 = BitConverter.ToString (hash, 0);

				value_md5 = value_md5.Replace ("-", "");

				string url;
				// The key name exactly as shown in the combo box goes into the lannevio parameter,
				// next to the daily token.
				url = string.Format ("http://journal.example/journal/affichageechanges.php?typeAuth=md5&lannevio={0}&md5sum={1}", param_userKey, value_md5);

				// From this worker thread each status call blocks until the UI thread has applied
				// the text.
				changeLabelInfoText ("Récupération des données");
                String s_xml = getHttpContent (url);
				changeLabelInfoText ("Analyse des données");

                // Both lists are emptied before parsing. If parsing throws part way, the final
                // refresh shows whatever rows had been added by then.
                valueRx.Clear ();
				valueTx.Clear ();
				// parser response 
				{
					// The RX section is cut out by text search, from "<RX>" up to and including
					// "</RX>" (the +5 is the length of "</RX>"), then wrapped in an <xml> root so
					// XmlReader sees a single document. Example: "<RX>" at 10 and "</RX>" at 90
					// take 85 characters, indices 10 through 94. If either tag is missing,
					// Substring throws into the catch below.
					int deb = s_xml.IndexOf ("<RX>");
					int fin = s_xml.IndexOf ("</RX>");

					string xml = string.Format ("<xml>{0}</xml>", s_xml.Substring (deb, fin - deb + 5));
					System.IO.StringReader reader = new System.IO.StringReader (xml);
					System.Xml.XmlReader r = System.Xml.XmlReader.Create (reader);
					while (r.Read ()) {
						switch (r.NodeType) {
						case System.Xml.XmlNodeType.Element:
							switch (r.Name) {
							// Each L element becomes one row: the inner loop consumes its children
							// up to the matching end tag. It keeps five strings whose positions 0
							// to 4 match the received grid's date, emitter, state, received-on and
							// subject columns.
							case "L":
								bool step_L = true;
								{
									string[] data_row = new string[5];
									string s_T = "";
									string s_E = "";
									string s_S = "";
									string s_DS = "";
									string s_SU = "";

									// ReadElementContentAsString already moves the reader past the
									// element it reads, so only the other branches call Read; an
									// extra Read there would skip the next sibling.
									while (step_L == true) {

										switch (r.NodeType) {
										case System.Xml.XmlNodeType.Element:
											if (r.Name == "T") {
												s_T = r.ReadElementContentAsString ();
												// Rewrites "YYYY-MM-DD hh:mm:ss" as "DD/MM/YYYY
												// hh:mm:ss": characters 8-9 are the day, 5-6 the
												// month, 0-3 the year, and everything from index 11
												// is the time. A T value shorter than 11 characters
												// makes Substring throw, ending the whole parse in
												// the catch.
												s_T = string.Format ("{0}/{1}/{2} {3}", s_T.Substring (8, 2), s_T.Substring (5, 2), s_T.Substring (0, 4), s_T.Substring (11, s_T.Length - 11));
											} else if (r.Name == "E") {
												s_E = r.ReadElementContentAsString ();
											} else if (r.Name == "S") {
												s_S = r.ReadElementContentAsString ();
											} else if (r.Name == "DS") {
												s_DS = r.ReadElementContentAsString ();
												// An empty DS is kept empty; a non-empty one gets
												// the same day/month/year rewrite as T and needs the
												// same minimum length.
												if (s_DS.Length > 0)
													s_DS = string.Format ("{0}/{1}/{2} {3}", s_DS.Substring (8, 2), s_DS.Substring (5, 2), s_DS.Substring (0, 4), s_DS.Substring (11, s_DS.Length - 11));
											} else if (r.Name == "SU") {
												s_SU = r.ReadElementContentAsString ();
											} else {
												// Any other child element is stepped over one node
												// at a time.
												r.Read ();
											}
											break;

										case System.Xml.XmlNodeType.EndElement:
											// Only the closing L completes a row, and a fresh
											// string[5] is made for each L, so list entries never
											// share an array.
											if (r.Name == "L") {
												step_L = false;
												data_row [0] = s_T;
												data_row [1] = s_E;
												data_row [2] = s_S;
												data_row [3] = s_DS;
												data_row [4] = s_SU;

												valueRx.Add (data_row);
											} else {
												r.Read ();
											}
											break;

										default:
											r.Read ();
											break;
										}
									}
								}
								break;
							}
							break;
						}
					}
					r.Close ();
				}

				{
					// Same extraction and parse as the RX block, applied to the TX section. Here
					// the second field is D, shown as the recipient in the sent grid, and the rows
					// go to valueTx.
					int deb_TX = s_xml.IndexOf ("<TX>");
					int fin_TX = s_xml.IndexOf ("</TX>");

					string xml = string.Format ("<xml>{0}</xml>", s_xml.Substring (deb_TX, fin_TX - deb_TX + 5));
					System.IO.StringReader reader = new System.IO.StringReader (xml);
					System.Xml.XmlReader r = System.Xml.XmlReader.Create (reader);
					while (r.Read ()) {
						switch (r.NodeType) {
						case System.Xml.XmlNodeType.Element:
							switch (r.Name) {
							case "L":
								bool step_L = true;
								{
									string[] data_row = new string[5];
									string s_T = "";
									string s_D = "";
									string s_S = "";
									string s_DS = "";
									string s_SU = "";

									while (step_L == true) {

										switch (r.NodeType) {
										case System.Xml.XmlNodeType.Element:
											if (r.Name == "T") {
												s_T = r.ReadElementContentAsString ();
												s_T = string.Format ("{0}/{1}/{2} {3}", s_T.Substring (8, 2), s_T.Substring (5, 2), s_T.Substring (0, 4), s_T.Substring (11, s_T.Length - 11));
											} else if (r.Name == "D") {
												s_D = r.ReadElementContentAsString ();
											} else if (r.Name == "S") {
												s_S = r.ReadElementContentAsString ();
											} else if (r.Name == "DS") {
												s_DS = r.ReadElementContentAsString ();
												if (s_DS.Length > 0)
													s_DS = string.Format ("{0}/{1}/{2} {3}", s_DS.Substring (8, 2), s_DS.Substring (5, 2), s_DS.Substring (0, 4), s_DS.Substring (11, s_DS.Length - 11));
											} else if (r.Name == "SU") {
												s_SU = r.ReadElementContentAsString ();
											} else {
												r.Read ();
											}

											break;
										case System.Xml.XmlNodeType.EndElement:
											if (r.Name == "L") {
												step_L = false;
												data_row [0] = s_T;
												data_row [1] = s_D;
												data_row [2] = s_S;
												data_row [3] = s_DS;
												data_row [4] = s_SU;

												valueTx.Add (data_row);
											} else {
												r.Read ();
											}
											break;

										default:
											r.Read ();
											break;
										}
									}
								}
								break;
							}
							break;
						}
					}
					r.Close ();

				}

			} catch (Exception e) {
				// Download and parse failures all land here, including a missing RX or TX section
				// and a too-short date.
				System.Windows.Forms.MessageBox.Show ("Erreur lors de la récupération des données");
			} finally {

				// Runs after success or error alike, so the label is reset and both grids are
				// resized to the current list counts.
				changeLabelInfoText ("");
				refreshDataGrid ();
			}

			return 0;
		}

		/// <summary>
		/// Read xml element
		/// </summary>
		/// <param name="navigator"></param>
		private void navigate (XPathNavigator navigator)
		{

			XPathNavigator firstName;
			XPathNodeIterator h_content_to_parse;
			XPathNavigator h_content;
			XPathNodeIterator h_iterator;

			XPathExpression expr;
			h_iterator = null;
			h_content = null;
			h_content_to_parse = null;
			firstName = null;

			expr = navigator.Compile ("/root/rx");
			h_iterator = navigator.Select (expr);
			h_content = h_iterator.Current;
			h_content_to_parse = h_content.SelectDescendants (XPathNodeType.All, false);
			while (h_content_to_parse.MoveNext ()) {
				firstName = h_content_to_parse.Current;

				if (string.Compare ("RX", firstName.BaseURI) == 0) {
				} else if (string.Compare ("TX", firstName.BaseURI) == 0) {
				}

				MessageBox.Show (String.Format (" Base {0} {1}  ->{2}", firstName.BaseURI, firstName.Name, firstName.Value));
			}

		}

		/// <summary>
		/// Appel synchrone dans un thread de fetchDataFromServer
		/// </summary>
		/// <param name="param_args"></param>
		private void fetchDataFromServerThr (Object param_args)
		{
			// Thread entry point. The start argument is the object[3] built by the fetch paths:
			// key name, key hash, and a null string passed by reference to fetchDataFromServer.
			Object[] o;
			o = (Object[])param_args;
			string s_xml = (string)o [2];
			fetchDataFromServer ((string)o [0], (string)o [1], ref s_xml);
		}

		/// <summary>
		/// Threadsafe changelabel
		/// </summary>
		/// <param name="param_text"></param>
		private delegate void ChangeLabelInfoTextHandler(string param_text);
		private void changeLabelInfoText(string param_text)
		{
			// Called from the worker, it re-posts itself to the UI thread with BeginInvoke and
			// blocks on the wait handle until the label is set, so status texts appear in call
			// order. Called on the UI thread, it sets the label directly. An abort or interrupt
			// while waiting is caught and written to the console.
			Object[] o = null;
			IAsyncResult r = null;

			// InvokeRequired required compares the thread ID of the
			// calling thread to the thread ID of the creating thread.
			// If these threads are different, it returns true.
			if (this.InvokeRequired)
			{    
				ChangeLabelInfoTextHandler d = new ChangeLabelInfoTextHandler(changeLabelInfoText);
				o = new Object[] {param_text};
				try
				{
					r = this.BeginInvoke(d, o);
					r.AsyncWaitHandle.WaitOne();

				} catch (System.Threading.ThreadAbortException te)
				{
					System.Console.WriteLine(" abort ");

				} catch (System.Threading.ThreadInterruptedException te)
				{
					System.Console.WriteLine(" ThreadInterruptedException ");
				}
			}
			else
			{
				labelInfo.Text = param_text;
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose (bool disposing)
		{
			// Only explicit disposal releases the components container, which owns timerRefresh;
			// base.Dispose then handles the child controls.
			if (disposing)
				this.disposeComponents ();
			base.Dispose (disposing);
		}

		private void disposeComponents ()
		{
			if (components != null) {
				components.Dispose ();
			}
		}

		#region Component Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent ()
		{
			// This container is passed to the Timer constructor below, so disposeComponents
			// disposes the timer along with it.
			components = new System.ComponentModel.Container ();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle ();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle ();
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel ();
			this.label2 = new System.Windows.Forms.Label ();
			this.label3 = new System.Windows.Forms.Label ();
			this.dataGridViewMsgSend = new System.Windows.Forms.DataGridView ();
			this.dateMsgSend = new System.Windows.Forms.DataGridViewTextBoxColumn ();
			this.destinataireMsgSend = new System.Windows.Forms.DataGridViewTextBoxColumn ();
			this.etatMsgSend = new System.Windows.Forms.DataGridViewTextBoxColumn ();
			this.suiviMsgSend = new System.Windows.Forms.DataGridViewTextBoxColumn ();
			this.sujetMsgSend = new System.Windows.Forms.DataGridViewTextBoxColumn ();
			this.dataGridViewMsgReceived = new System.Windows.Forms.DataGridView ();
			this.dateMsgReceive = new System.Windows.Forms.DataGridViewTextBoxColumn ();
			this.emetteurMsgReceive = new System.Windows.Forms.DataGridViewTextBoxColumn ();
			this.etatMsgReceive = new System.Windows.Forms.DataGridViewTextBoxColumn ();
			this.suiviMsgReceive = new System.Windows.Forms.DataGridViewTextBoxColumn ();
			this.sujetMsgReceive = new System.Windows.Forms.DataGridViewTextBoxColumn ();
			this.label1 = new System.Windows.Forms.Label ();
			this.comboBoxKeyList = new System.Windows.Forms.ComboBox ();
			this.labelInfo = new System.Windows.Forms.Label ();
			this.buttonRefresh = new System.Windows.Forms.Button ();
			this.timerRefresh = new System.Windows.Forms.Timer (this.components);
			this.tableLayoutPanel1.SuspendLayout ();
			((System.ComponentModel.ISupportInitialize)(this.dataGridViewMsgSend)).BeginInit ();
			((System.ComponentModel.ISupportInitialize)(this.dataGridViewMsgReceived)).BeginInit ();
			this.SuspendLayout ();
			// 
			// tableLayoutPanel1
			// 
			this.tableLayoutPanel1.ColumnCount = 3;
			// The first column auto-sizes to the title label; the other two split the rest about
			// 59/41 between the key combo box and the status label or refresh button.
			this.tableLayoutPanel1.ColumnStyles.Add (new System.Windows.Forms.ColumnStyle ());
			this.tableLayoutPanel1.ColumnStyles.Add (new System.Windows.Forms.ColumnStyle (System.Windows.Forms.SizeType.Percent, 58.55894F));
			this.tableLayoutPanel1.ColumnStyles.Add (new System.Windows.Forms.ColumnStyle (System.Windows.Forms.SizeType.Percent, 41.44106F));
			// Row 0 holds the title, key combo box and status label; row 1 the sent caption and
			// refresh button; row 2 the sent grid; row 3 the received caption; row 4 the received
			// grid. Both grids span all three columns.
			this.tableLayoutPanel1.Controls.Add (this.label2, 0, 1);
			this.tableLayoutPanel1.Controls.Add (this.label3, 0, 3);
			this.tableLayoutPanel1.Controls.Add (this.dataGridViewMsgSend, 0, 2);
			this.tableLayoutPanel1.Controls.Add (this.dataGridViewMsgReceived, 0, 4);
			this.tableLayoutPanel1.Controls.Add (this.label1, 0, 0);
			this.tableLayoutPanel1.Controls.Add (this.comboBoxKeyList, 1, 0);
			this.tableLayoutPanel1.Controls.Add (this.labelInfo, 2, 0);
			this.tableLayoutPanel1.Controls.Add (this.buttonRefresh, 2, 1);
			this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutPanel1.Location = new System.Drawing.Point (0, 0);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			this.tableLayoutPanel1.RowCount = 5;
			// Rows 0 and 3 are fixed at 20 pixels, row 1 auto-sizes, and the two grid rows split
			// the remaining height evenly.
			this.tableLayoutPanel1.RowStyles.Add (new System.Windows.Forms.RowStyle (System.Windows.Forms.SizeType.Absolute, 20F));
			this.tableLayoutPanel1.RowStyles.Add (new System.Windows.Forms.RowStyle ());
			this.tableLayoutPanel1.RowStyles.Add (new System.Windows.Forms.RowStyle (System.Windows.Forms.SizeType.Percent, 50F));
			this.tableLayoutPanel1.RowStyles.Add (new System.Windows.Forms.RowStyle (System.Windows.Forms.SizeType.Absolute, 20F));
			this.tableLayoutPanel1.RowStyles.Add (new System.Windows.Forms.RowStyle (System.Windows.Forms.SizeType.Percent, 50F));
			this.tableLayoutPanel1.Size = new System.Drawing.Size (949, 676);
			this.tableLayoutPanel1.TabIndex = 1;
			this.tableLayoutPanel1.VisibleChanged += new System.EventHandler (this.tableLayoutPanel1_VisibleChanged);
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point (3, 20);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size (79, 13);
			this.label2.TabIndex = 1;
			this.label2.Text = "Messages emis";
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point (3, 353);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size (84, 13);
			this.label3.TabIndex = 2;
			this.label3.Text = "Messages reçus";
			// 
			// dataGridViewMsgSend
			// 
			this.dataGridViewMsgSend.AllowUserToAddRows = false;
			this.dataGridViewMsgSend.AllowUserToDeleteRows = false;
			this.dataGridViewMsgSend.AllowUserToOrderColumns = true;
			this.dataGridViewMsgSend.AllowUserToResizeRows = false;
			dataGridViewCellStyle3.BackColor = System.Drawing.Color.AliceBlue;
			this.dataGridViewMsgSend.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle3;
			this.dataGridViewMsgSend.BackgroundColor = System.Drawing.SystemColors.Control;
			this.dataGridViewMsgSend.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.None;
			this.dataGridViewMsgSend.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			// These column Name values are matched as strings in
			// dataGridViewMsgSend_CellValueNeeded, so renaming a column here needs the same change
			// there.
			this.dataGridViewMsgSend.Columns.AddRange (new System.Windows.Forms.DataGridViewColumn[] {
            this.dateMsgSend,
            this.destinataireMsgSend,
            this.etatMsgSend,
            this.suiviMsgSend,
            this.sujetMsgSend});
			this.tableLayoutPanel1.SetColumnSpan (this.dataGridViewMsgSend, 3);
			this.dataGridViewMsgSend.Dock = System.Windows.Forms.DockStyle.Fill;
			// EditProgrammatically keeps users from editing any cell.
			this.dataGridViewMsgSend.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
			this.dataGridViewMsgSend.Location = new System.Drawing.Point (3, 54);
			this.dataGridViewMsgSend.Name = "dataGridViewMsgSend";
			this.dataGridViewMsgSend.RowHeadersVisible = false;
			this.dataGridViewMsgSend.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.dataGridViewMsgSend.Size = new System.Drawing.Size (943, 296);
			this.dataGridViewMsgSend.TabIndex = 3;
			// In virtual mode the grid stores no data: refreshDataGrid sets RowCount and each
			// visible cell is fetched through CellValueNeeded.
			this.dataGridViewMsgSend.VirtualMode = true;
			this.dataGridViewMsgSend.CellValueNeeded += new System.Windows.Forms.DataGridViewCellValueEventHandler (this.dataGridViewMsgSend_CellValueNeeded);
			// 
			// dateMsgSend
			// 
			this.dateMsgSend.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			// Weights 25, 25, 10 and 25, plus the default 100 of the subject column, give the
			// subject 100/185, about 54% of the width.
			this.dateMsgSend.FillWeight = 25F;
			this.dateMsgSend.HeaderText = "Date";
			this.dateMsgSend.Name = "dateMsgSend";
			// 
			// destinataireMsgSend
			// 
			this.destinataireMsgSend.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			this.destinataireMsgSend.FillWeight = 25F;
			this.destinataireMsgSend.HeaderText = "Destinataire";
			this.destinataireMsgSend.Name = "destinataireMsgSend";
			// 
			// etatMsgSend
			// 
			this.etatMsgSend.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			this.etatMsgSend.FillWeight = 10F;
			this.etatMsgSend.HeaderText = "Etat";
			this.etatMsgSend.Name = "etatMsgSend";
			// 
			// suiviMsgSend
			// 
			this.suiviMsgSend.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			this.suiviMsgSend.FillWeight = 25F;
			this.suiviMsgSend.HeaderText = "Reçu le";
			this.suiviMsgSend.Name = "suiviMsgSend";
			// 
			// sujetMsgSend
			// 
			this.sujetMsgSend.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			this.sujetMsgSend.HeaderText = "Sujet";
			this.sujetMsgSend.Name = "sujetMsgSend";
			// 
			// dataGridViewMsgReceived
			// 
			this.dataGridViewMsgReceived.AllowUserToAddRows = false;
			this.dataGridViewMsgReceived.AllowUserToDeleteRows = false;
			this.dataGridViewMsgReceived.AllowUserToResizeRows = false;
			dataGridViewCellStyle4.BackColor = System.Drawing.Color.AliceBlue;
			this.dataGridViewMsgReceived.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle4;
			this.dataGridViewMsgReceived.BackgroundColor = System.Drawing.SystemColors.Control;
			this.dataGridViewMsgReceived.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.None;
			this.dataGridViewMsgReceived.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			// Column names here are likewise matched as strings in
			// dataGridViewMsgReceived_CellValueNeeded.
			this.dataGridViewMsgReceived.Columns.AddRange (new System.Windows.Forms.DataGridViewColumn[] {
            this.dateMsgReceive,
            this.emetteurMsgReceive,
            this.etatMsgReceive,
            this.suiviMsgReceive,
            this.sujetMsgReceive});
			this.tableLayoutPanel1.SetColumnSpan (this.dataGridViewMsgReceived, 3);
			this.dataGridViewMsgReceived.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dataGridViewMsgReceived.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
			this.dataGridViewMsgReceived.Location = new System.Drawing.Point (3, 376);
			this.dataGridViewMsgReceived.Name = "dataGridViewMsgReceived";
			this.dataGridViewMsgReceived.RowHeadersVisible = false;
			this.dataGridViewMsgReceived.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.dataGridViewMsgReceived.Size = new System.Drawing.Size (943, 297);
			this.dataGridViewMsgReceived.TabIndex = 4;
			this.dataGridViewMsgReceived.VirtualMode = true;
			this.dataGridViewMsgReceived.CellValueNeeded += new System.Windows.Forms.DataGridViewCellValueEventHandler (this.dataGridViewMsgReceived_CellValueNeeded);
			// 
			// dateMsgReceive
			// 
			this.dateMsgReceive.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			this.dateMsgReceive.FillWeight = 25F;
			this.dateMsgReceive.HeaderText = "Date";
			this.dateMsgReceive.Name = "dateMsgReceive";
			// 
			// emetteurMsgReceive
			// 
			this.emetteurMsgReceive.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			this.emetteurMsgReceive.FillWeight = 25F;
			this.emetteurMsgReceive.HeaderText = "Emetteur";
			this.emetteurMsgReceive.Name = "emetteurMsgReceive";
			// 
			// etatMsgReceive
			// 
			this.etatMsgReceive.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			this.etatMsgReceive.FillWeight = 10F;
			this.etatMsgReceive.HeaderText = "Etat";
			this.etatMsgReceive.Name = "etatMsgReceive";
			// 
			// suiviMsgReceive
			// 
			this.suiviMsgReceive.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			this.suiviMsgReceive.FillWeight = 25F;
			this.suiviMsgReceive.HeaderText = "Reçu le";
			this.suiviMsgReceive.Name = "suiviMsgReceive";
			// 
			// sujetMsgReceive
			// 
			this.sujetMsgReceive.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			this.sujetMsgReceive.HeaderText = "Sujet";
			this.sujetMsgReceive.Name = "sujetMsgReceive";
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point (3, 0);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size (175, 13);
			this.label1.TabIndex = 5;
			this.label1.Text = "Journal des échanges pour la clef : ";
			// 
			// comboBoxKeyList
			// 
			this.comboBoxKeyList.FormattingEnabled = true;
			this.comboBoxKeyList.Location = new System.Drawing.Point (184, 3);
			this.comboBoxKeyList.Name = "comboBoxKeyList";
			this.comboBoxKeyList.Size = new System.Drawing.Size (196, 21);
			this.comboBoxKeyList.TabIndex = 6;
			// A new selection starts a fetch for that key, but only while the control is visible.
			this.comboBoxKeyList.SelectedIndexChanged += new System.EventHandler (this.comboBoxKeyList_SelectedIndexChanged);
			// 
			// labelInfo
			// 
			this.labelInfo.AutoSize = true;
			this.labelInfo.Dock = System.Windows.Forms.DockStyle.Fill;
			this.labelInfo.Location = new System.Drawing.Point (633, 0);
			this.labelInfo.Name = "labelInfo";
			this.labelInfo.Size = new System.Drawing.Size (313, 20);
			this.labelInfo.TabIndex = 7;
			this.labelInfo.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// buttonRefresh
			// 
			this.buttonRefresh.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonRefresh.Location = new System.Drawing.Point (871, 23);
			this.buttonRefresh.Name = "buttonRefresh";
			this.buttonRefresh.Size = new System.Drawing.Size (75, 25);
			this.buttonRefresh.TabIndex = 8;
			this.buttonRefresh.Text = "Actualiser";
			this.buttonRefresh.UseVisualStyleBackColor = true;
			// The button runs the same logic as a timer tick.
			this.buttonRefresh.Click += new System.EventHandler (this.buttonRefresh_Click);
			// 
			// timerRefresh
			// 
			this.timerRefresh.Tick += new System.EventHandler (this.timerRefresh_Tick);
			// 
			// ApiJournalViewer
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF (6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add (this.tableLayoutPanel1);
			this.Name = "ApiJournalViewer";
			this.Size = new System.Drawing.Size (949, 676);
			this.Load += new System.EventHandler (this.ApiJournalViewer_Load);
			// Showing the control starts a fetch and the timer; hiding it stops the timer.
			this.VisibleChanged += new System.EventHandler (this.ApiJournalViewer_VisibleChanged);
			this.tableLayoutPanel1.ResumeLayout (false);
			this.tableLayoutPanel1.PerformLayout ();
			((System.ComponentModel.ISupportInitialize)(this.dataGridViewMsgSend)).EndInit ();
			((System.ComponentModel.ISupportInitialize)(this.dataGridViewMsgReceived)).EndInit ();
			this.ResumeLayout (false);

		}

		#endregion

		/// <summary>
		/// Written only through changeLabelInfoText, which moves the update to the UI thread.
		/// </summary>
		Label labelInfo;
		/// <summary>
		/// Auto-refresh timer: each tick stops it while the refresh is started, then restarts it.
		/// </summary>
		System.Windows.Forms.Timer timerRefresh;
		/// <summary>
		/// Root of the key files: the key list is read from it, and each key file is opened from
		/// its "clefs" subfolder.
		/// </summary>
		string apicryptFolder;
		/// <summary>
		/// The most recently started worker; every fetch path aborts it if still alive before
		/// replacing it with a new thread.
		/// </summary>
		Thread refreshThr;
		/// <summary>
		/// Received rows, each a string[5] of date, emitter, state, received-on and subject, filled
		/// by the worker and read by the received grid.
		/// </summary>
		ArrayList valueRx;
		/// <summary>
		/// Sent rows with the same layout except that the recipient is second; read by the sent
		/// grid.
		/// </summary>
		ArrayList valueTx;
		TableLayoutPanel tableLayoutPanel1;
		Label label2;
		Label label3;
		DataGridView dataGridViewMsgSend;
		DataGridView dataGridViewMsgReceived;
		DataGridViewTextBoxColumn dateMsgSend;
		DataGridViewTextBoxColumn destinataireMsgSend;
		DataGridViewTextBoxColumn etatMsgSend;
		DataGridViewTextBoxColumn suiviMsgSend;
		DataGridViewTextBoxColumn sujetMsgSend;
		DataGridViewTextBoxColumn dateMsgReceive;
		DataGridViewTextBoxColumn emetteurMsgReceive;
		DataGridViewTextBoxColumn etatMsgReceive;
		DataGridViewTextBoxColumn suiviMsgReceive;
		DataGridViewTextBoxColumn sujetMsgReceive;
		Label label1;
		Button buttonRefresh;
		ComboBox comboBoxKeyList;
		private IContainer components;

		/// <summary>
		/// Selections made while the control is hidden, such as the constructor's first one, start
		/// nothing.
		/// </summary>
		private void comboBoxKeyList_SelectedIndexChanged (object sender, EventArgs e)
		{
			if (comboBoxKeyList.Text.Length == 0)
				return;

			if (comboBoxKeyList.Items.Count > 0 && this.Visible == true && comboBoxKeyList.Text.Length > 0) {
				string md5Value = null;
				// The key file path is the folder's clefs subfolder plus "<key>.1" followed by the
				// last two digits of the current year. If that file cannot be read, md5Value stays
				// null and is passed on as it is.
				getKeyMd5 (Path.Combine (apicryptFolder, "clefs", string.Format ("{0}.1{1}", comboBoxKeyList.Text, DateTime.Now.Year.ToString ().Substring (2, 2))), ref md5Value);

				// on lance le threads en mode synchrone. Si le thread existe on le bute avant .
				if (refreshThr != null && refreshThr.IsAlive == true)
					refreshThr.Abort ();
				// The new worker receives key name, key hash and a null string in an object[3];
				// the timer is then started so a refresh follows five minutes on.
				refreshThr = new Thread (new ParameterizedThreadStart (fetchDataFromServerThr));
				Object[] o;
				string s = null;
				o = new Object[3];
				o [0] = comboBoxKeyList.Text;
				o [1] = md5Value;
				o [2] = s;
				refreshThr.Start (o);
				timerRefresh.Start ();
			}
        }

		private void ApiJournalViewer_Load (object sender, EventArgs e)
		{
		}

		private void httpDownload_OnEndTransfer (object sender, HttpEndTransferEventArgs e)
		{
		}

		/// <summary>
		/// Supplies one cell of the sent grid from valueTx. The row is the string[5] at e.RowIndex,
		/// and the column's Name picks the position; e.g. "etatMsgSend" gives index 2. Any
		/// exception is swallowed, leaving that cell without a value.
		/// </summary>
		private void dataGridViewMsgSend_CellValueNeeded (object sender, DataGridViewCellValueEventArgs e)
		{
			string[] row;
			row = null;
			DataGridViewColumn column = null;

			try {
				if (valueTx == null) {
					dataGridViewMsgReceived.RowCount = 0;
					dataGridViewMsgReceived.Refresh ();
					return;
				}

				if (e.RowIndex > valueTx.Count)
					return;

				column = dataGridViewMsgSend.Columns [e.ColumnIndex];
				row = (string[])valueTx [e.RowIndex];

				if (column.Name == "dateMsgSend")
					e.Value = row [0];
				else if (column.Name == "destinataireMsgSend")
					e.Value = row [1];
				else if (column.Name == "etatMsgSend")
					e.Value = row [2];
				else if (column.Name == "suiviMsgSend")
					e.Value = row [3];
				else if (column.Name == "sujetMsgSend")
					e.Value = row [4];
			} catch (Exception e5) {

			}
		}

		/// <summary>
		/// Supplies one cell of the received grid from valueRx, picking the row position from the
		/// column's Name in the same way; e.g. "emetteurMsgReceive" gives index 1.
		/// </summary>
		private void dataGridViewMsgReceived_CellValueNeeded (object sender,
			DataGridViewCellValueEventArgs e)
		{
			string[] row;
			row = null;
			DataGridViewColumn column = null;

			try {
				if (valueRx == null) {
					dataGridViewMsgReceived.RowCount = 0;
					dataGridViewMsgReceived.Refresh ();
					return;
				}

				if (e.RowIndex > valueRx.Count)
					return;

				column = dataGridViewMsgReceived.Columns [e.ColumnIndex];
				row = (string[])valueRx [e.RowIndex];

				if (column.Name == "dateMsgReceive")
					e.Value = row [0];
				else if (column.Name == "emetteurMsgReceive")
					e.Value = row [1];
				else if (column.Name == "etatMsgReceive")
					e.Value = row [2];
				else if (column.Name == "suiviMsgReceive")
					e.Value = row [3];
				else if (column.Name == "sujetMsgReceive")
					e.Value = row [4];
			} catch (Exception e5) {

			}
		}

		private delegate void RefreshDataGridHandler ();
		/// <summary>
		/// Refresh la liste une fois apres la receptionnées. Verif de la synchro
		/// </summary>
		private void refreshDataGrid ()
		{
			// Called from the worker's finally block, it re-posts itself to the UI thread and
			// waits, because WinForms controls must be changed on the thread that created them. On
			// the UI thread it sets each grid's RowCount to its list's Count and repaints, so the
			// virtual grids ask again for every visible cell.
			IAsyncResult result = null;
			Object[] args = null;
			// InvokeRequired required compares the thread ID of the
			// calling thread to the thread ID of the creating thread.
			// If these threads are different, it returns true.
			if (this.InvokeRequired) {    
				RefreshDataGridHandler d = new RefreshDataGridHandler (refreshDataGrid);
				args = new Object[] {  };
				try {
					result = this.BeginInvoke (d, args);
					result.AsyncWaitHandle.WaitOne ();

				} catch (System.Threading.ThreadAbortException te) {
					System.Console.WriteLine (" abort ");

				} catch (System.Threading.ThreadInterruptedException te) {
					System.Console.WriteLine (" ThreadInterruptedException ");
				}
			} else {
				dataGridViewMsgReceived.RowCount = valueRx.Count;
				dataGridViewMsgReceived.Refresh ();
				dataGridViewMsgSend.RowCount = valueTx.Count;
				dataGridViewMsgSend.Refresh ();
			}
		}

		/// <summary>
		/// Stops the timer first so no tick fires while a refresh is being started, and restarts it
		/// at the end so the next run comes five minutes later. If the control is hidden or no key
		/// is selected it returns with the timer still stopped. Only a selection change or the
		/// control becoming visible starts it again.
		/// </summary>
		private void timerRefresh_Tick (object sender, EventArgs e)
		{
			timerRefresh.Stop ();
			if (!this.Visible)
				return;
			if (comboBoxKeyList.Text.Length == 0)
				return;

			if (comboBoxKeyList.Items.Count > 0) {
				string md5Value = null;
				// Same key file path and hash as in the selection handler.
				getKeyMd5 (Path.Combine (apicryptFolder, "clefs", string.Format ("{0}.1{1}", comboBoxKeyList.Text, DateTime.Now.Year.ToString ().Substring (2, 2))), ref md5Value);

				// on lance le threads en mode synchrone. Si le thread existe on le bute avant .
				if (refreshThr != null && refreshThr.IsAlive == true)
					refreshThr.Abort ();
				refreshThr = new Thread (new ParameterizedThreadStart (fetchDataFromServerThr));
				Object[] o;
				string s = null;
				o = new Object[3];
				o [0] = comboBoxKeyList.Text;
				o [1] = md5Value;
				o [2] = s;
				refreshThr.Start (o);
			}
			// Restarting here counts a fresh five minutes from this moment, including after a
			// button click.
			timerRefresh.Start ();
		}

		private void buttonRefresh_Click (object sender, EventArgs e)
		{
			// The null arguments are never read by the tick handler; a manual refresh also resets
			// the auto-refresh countdown.
			timerRefresh_Tick (null,null);
		}

		private void tableLayoutPanel1_VisibleChanged (object sender, EventArgs e)
		{

		}

		/// <summary>
		/// Showing the control with a key selected fetches at once and starts auto-refresh. Hiding
		/// it, or showing it with no key, stops the timer so no further fetch starts in the
		/// background.
		/// </summary>
		private void ApiJournalViewer_VisibleChanged (object sender, EventArgs e)
		{
			// si aucun dossier Apicrypt ouvert ne pas fetcher

			if (this.Visible == true && comboBoxKeyList.Text.Length > 0) {
				if (comboBoxKeyList.Items.Count > 0) {
					string md5Value = null;
					getKeyMd5 (Path.Combine (apicryptFolder, "clefs", string.Format ("{0}.1{1}", comboBoxKeyList.Text, DateTime.Now.Year.ToString ().Substring (2, 2))), ref md5Value);

					// on lance le threads en mode synchrone. Si le thread existe on le bute avant .
					if (refreshThr != null && refreshThr.IsAlive == true)
						refreshThr.Abort ();
					refreshThr = new Thread (new ParameterizedThreadStart (fetchDataFromServerThr));
					Object[] o;
					string s = null;
					o = new Object[3];
					o [0] = comboBoxKeyList.Text;
					o [1] = md5Value;
					o [2] = s;
					refreshThr.Start (o);
					timerRefresh.Start ();
				}
			} else {
				timerRefresh.Stop ();
			}
		}
	}
}
