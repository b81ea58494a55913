/*
 * Handles the main mail window's menus, toolbar buttons, tray icon, mailbox tree and mail list
 * grid. Starting a mail check builds a PopDownloader for account 0, stores it in dlMailObj, sets
 * checkMail, and rewires the check button's Click so the next press calls the stop handler
 * instead. The handlers share window state: curMbox is the mailbox shown, currentUniqueID is the
 * selected mail, arrayUIDEmail holds the UID behind each grid row, and arrayPartEmail holds the
 * parts behind each part label. Many menu, tray and timer handlers pass null arguments to a small
 * set of main handlers: check mail, new mail, options, print, export and reply.
 */
using System;
using System.Drawing;
using System.Resources;
using System.Reflection;
using System.IO;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using Options;
using MailStore;
using System.Threading;
using System.Text;
using nsoftware.IPWorks;
using nsoftware.IPWorksSMIME;
using System.Net.Mail;
namespace LannevioV3
{
	public partial class MainWindow : Form 
	{
		#region menu quitter
		/// <summary>
		/// Exits the whole application, not just this form; the tray menu's close item does the
		/// same.
		/// </summary>
		void quitterToolStripMenuItem_Click(object sender, EventArgs e)
		{
			Application.Exit();
		}
		#endregion
		#region menu option
		void optionsToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// The options window is shown modeless, so Show returns at once and option.load()
			// below runs while that window is still open, not after the user closes it.
			OptionWindow op = new OptionWindow(addressBook,option,userWorkFolder);
			op.Owner = this;
			op.Show();
			option.load();
			
		}
		#endregion
		
		
		#region toolStripButtonCheckMail_Click
		/// <summary>
		/// Reached from the button, the menus and the auto-check timer. If a retrieval is running,
		/// every downloader is stopped first. checkMail is then tested again, so a new retrieval
		/// starts only if stopping has already cleared the flag. A timer tick during a running
		/// retrieval therefore stops it rather than starting a second one.
		/// </summary>
		void toolStripButtonCheckMail_Click(object sender, EventArgs e)
		{

			
			if ( checkMail == true )
			{
				toolStripButtonStopDownload_Click(sender,e);
			}
			if ( checkMail == false ) 
			{
				// Turns the check button into a stop button. Its image, tooltip and Click handler
				// are swapped; removing the check handler before adding the stop handler leaves
				// exactly one handler on the button.
				toolStripButtonCheckMail.Image = ((System.Drawing.Image)(resourcesManager.GetObject("toolStripButtonAnnulerRechercher.Image")));
				toolStripButtonCheckMail.ImageTransparentColor = System.Drawing.Color.Magenta;
				toolStripButtonCheckMail.Name = "toolStripButtonCheckMail";
				toolStripButtonCheckMail.Size = new System.Drawing.Size(34, 34);
				toolStripButtonCheckMail.TextImageRelation = System.Windows.Forms.TextImageRelation.TextAboveImage;
				toolStripButtonCheckMail.ToolTipText = "Arreter la releve";
				toolStripButtonCheckMail.Click -= new System.EventHandler(this.toolStripButtonCheckMail_Click);
				toolStripButtonCheckMail.Click += new System.EventHandler(this.toolStripButtonStopDownload_Click);
				

				// The options are reloaded just before account 0 and the "biologie" export
				// settings are read, so each check reads them afresh.
				option.load();
				// le nombre de compte ne peux etre que 0 dans cette version
				Options.ApiV3EmailParam a;
				Options.ApiV3ExportOptions optE;
				
				a = option.getEmailAccount(0);
			 
				optE = option.getExportOptions("biologie");
				// With no stored export settings, a default ApiV3ExportOptions is used so the
				// AutoExport test below still has an object to read.
				if ( optE == null )
				{
					optE = new ApiV3ExportOptions();
				}
				// controle arborecence exportation
				
				if ( a != null ) // controle qu' il y ait au moins 1 compte
				{
					// If auto-export is on but its folder is missing, no retrieval starts and
					// checkMail stays false, so the retrieveFinish call further down runs.
					if ( optE.AutoExport == true && Directory.Exists(optE.ExportPath) == false )
					{
						
						// The main window is hidden while the message box is up and shown again
						// after it is closed; the same pattern is used for later error boxes.
						this.Visible = false;
						MessageBox.Show(string.Format("Le dossier d'exportation n'existe pas, autoExportation désactivée\r\nDossier : {0} ",optE.ExportPath));
						this.Visible = true;
					}
					else 
					{
						// The downloader gets the inbox mailbox by reference, plus the options and
						// the chosen account; debug capture is turned on only when the account
						// asks for it.
						popDl = new PopDownloader(ref inboxMbox,option, a);
						if ( a.SavePopDLDebug == true )
						{
							popDl.Debug = true;
						}
						
						// utiliser pour afficher le nombre de message transferer
						popDl.onNewMail += handlerReceiveFinish;
						// utiliser pour la barre de transfer et avoir le telechargement mail par mail
						popDl.onReceiveMail +=  new MailReceiveHandler(mailReceive);
						// utiliser pour dire fin de transfer et changer les noms des boutons
						popDl.onRetrieveFinish += handlerRetrieveFinish;
						// gestion d'un erreur de releveva
						popDl.onRetrieveError += handlerError;
						// utiliser pour afficher les evenement reseaux ( utile pour debug )
						popDl.onChangeStatusText += handlerChangeStatusText;

						// Slot 0 is the only one filled here. The stop handler and abortAllThread
						// loop over the whole array, so they reach this downloader through it.
						dlMailObj[0] = popDl;
						// The flag is set only after retrieveMail has been called. If that call
						// throws, checkMail stays false even though the button already shows stop.
						popDl.retrieveMail(null);
						checkMail = true;
						toolStripStatusLabelActionRetrieveMail.Text = "Connexion au serveur ...";
						toolStripContainerMainContainer.BottomToolStripPanel.Show();
					}
				}	
				// aucune relève lancée (pas de compte, dossier d'exportation absent) : le bouton redevient "vérifier les courriers"
				if ( checkMail == false )
				{
					// Covers both no-start cases: no account was found, or the export folder is
					// missing.
					retrieveFinish();
				}
				

							
			}

		}
		#endregion
		#region mailReceive
		 /// <summary>
		 /// Progress callback from the downloader, with done and total in bytes. On a worker
		 /// thread, only messages of at least 1536000 bytes are passed to the UI thread; smaller
		 /// ones are dropped there. Worked case: done 768000 and total 1536000 become 750 KB and
		 /// 1500 KB on the UI thread, giving "Reception du message 50%".
		 /// </summary>
		 private void mailReceive( int done , int total )
        {
            if ( InvokeRequired )
            { 
				if ( total >= 1536000 )
				{
					MailReceiveFinishHandler del = new MailReceiveFinishHandler(
                        mailReceive);
	                object[] arg = new object[2] { done , total };
	                try 
	                {
		                // The worker blocks until the UI thread has run the update, so progress
		                // never queues up behind a busy UI. An abort or interrupt during the wait
		                // is caught and written to the console.
		                BeginInvoke(del, arg).AsyncWaitHandle.WaitOne() ;
	                } catch (ThreadAbortException e) { Console.WriteLine(" abort " ); } catch ( ThreadInterruptedException e ) { Console.WriteLine(" ThreadInterruptedException " );}
				}
            }
            else
            {
            	// The conversion to KB happens before the percentage, and done*100/total is
            	// integer division, so Math.Round receives an already truncated value. For
            	// example, 500 of 1500 KB gives 33.
            	done = done / 1024 ;// conversion octect vs KO
            	total = total / 1024 ; // conversion octect vs KO
            	if ( total >= 1536000 / 1024 )
            	{
					toolStripStatusLabelActionRetrieveMail.Text = string.Format("Reception du message {0}% ",Math.Round((double)(done*100/total)),done,total);
            	}
				// faut il afficher la barre de progression ?
				// si il y a un mail qui vient d'arriver
				if ( toolStripContainerMainContainer.BottomToolStripPanel.Visible == false )
				{
					
					// The bottom panel holding the status text is shown on the first progress call
					// if it is hidden.
					toolStripContainerMainContainer.BottomToolStripPanel.Show();
				}
            }
       }
        #endregion
        
       #region abortAllThread
		/// <summary>
		/// Aborts any mailbox-initialisation thread that is still alive. For each downloader it
		/// then detaches the new-mail, finish, error and status handlers before calling Stop, so
		/// events raised while stopping do not reach this window through those handlers.
		/// </summary>
		public void abortAllThread()
		{
	    	if ( threadInitMbox != null )
			{
	           for ( int i = 0 ; i < threadInitMbox.Length; i++ )
		        {
					if ( threadInitMbox[i] != null && threadInitMbox[i].IsAlive == true )
					{
						threadInitMbox[i].Abort();
					}
		        }
	        	
			}
			if ( dlMailObj != null )
			{
				for ( int i = 0 ; i< dlMailObj.Length ;i++)
				{
					if ( dlMailObj[i] != null )
					{
						dlMailObj[i].onNewMail -= handlerReceiveFinish;
						dlMailObj[i].onRetrieveFinish -= handlerRetrieveFinish;
						dlMailObj[i].onRetrieveError -= handlerError;
						dlMailObj[i].onChangeStatusText -= handlerChangeStatusText;
						dlMailObj[i].Stop();
					
					}
				}
			}
		}
		#endregion
 
		
        #region menu debug

		 unsafe void fenetreDebugToolStripMenuItem_Click(object sender, EventArgs e)
		{
		
           // Reads debugInfo as a pointer to ints and turns the int at index 3 into a GCHandle. It
           // then shows that handle's Target as a Control. Nothing happens while debugInfo is
           // null.
           if ( debugInfo != null )
           {
           	// recuperation win forms control VerbosePrintWindows via le handle 
              	   GCHandle t1 = (GCHandle)new IntPtr(((int*)debugInfo)[3]);
               	  (t1.Target as Control).Show();
            
           	
            } 
		}
		#endregion
		 #region liste de toolstrip
			#region toolStripButtonStopDownload_Click 
        /// <summary>
        /// Only asks each non-null downloader to stop; it changes neither checkMail nor the button.
        /// dlMailObj must be non-null here, because unlike abortAllThread this loop does not test
        /// it.
        /// </summary>
        void toolStripButtonStopDownload_Click(object sender, EventArgs e)
		{

                for (int i = 0; i < dlMailObj.Length; 
                     i++)
                {
                	if ( dlMailObj[i]  != null )
                		dlMailObj[i].Stop();
                }

			
		}
		#endregion
		

		#region saveAll
		void toolStripButtonSaveAll_Click(object sender, EventArgs e)
		{
			// Saves only the mailbox currently shown, not every mailbox.
			curMbox.saveAll();
			
			
		}
		#endregion
        #region toolStripButtonAnnulerRechercher_Click
        		void toolStripButtonAnnulerRechercher_Click(object sender, EventArgs e)
		{
        			// Ends a search: the mailbox goes back to all of its mails, the view is
        			// redrawn, and then the search text is emptied.
        			curMbox.useAllEmailContext();
        			refreshCurrentView();
        			toolStripTextBoxSearch.Text ="";
		}
		#endregion
		#region dataGrideMailList
		private void dataGridViewMailList_RowLeave(object sender, DataGridViewCellEventArgs e)
		{
			
		}
		
		
		void dataGridViewMailList_RowsAdded(object sender, DataGridViewRowsAddedEventArgs e)
		{
			
			  	// Re-tags every row, not only the new ones, with the UID at the same index. Row i
			  	// and arrayUIDEmail[i] must therefore describe the same mail, and arrayUIDEmail
			  	// needs at least as many entries as the grid has rows, because this loop sits
			  	// outside the try.
			  	for ( int i = 0 ; i < dataGridViewMailList.Rows.Count;i++ )
			  	{
			  		dataGridViewMailList.Rows[i].Tag = arrayUIDEmail[i];
			  	}
			  	// si un mail a été dejà ete selectionne on le reselectionne pour simuler la stabilite de la dataGridMail
			  	try 
			  	{
				  	if ( currentUniqueID != null )
				  	{
				  		// If the previously selected UID is no longer listed, IndexOf returns -1
				  		// and Rows[-1] throws. The empty catch then leaves the grid without a
				  		// restored selection.
				  		int j = Array.IndexOf(arrayUIDEmail,currentUniqueID);
				  		int z = dataGridViewMailList.SelectedRows.Count;
				  		// The current cell is moved first and the old selection cleared after; z
				  		// is counted before the move. Row j then ends up as the only selected row.
				  		dataGridViewMailList.CurrentCell = dataGridViewMailList.Rows[j].Cells[0]; 
				  		if ( z > 0 )
				  		{
					  		dataGridViewMailList.ClearSelection();
				  		}
				  		dataGridViewMailList.Rows[j].Selected = true ;
				  		
				  	}
			  	} catch ( Exception ex)
			  	{
			  		
			  	}
			  		

		}

		private void dataGridViewMailList_SelectionChanged(object sender, EventArgs e)
		{
			
		}
			
		#endregion

		private void toolStripLabel7_Click(object sender, EventArgs e)
		{
			
		}

		#endregion
		#region treeViewMboxList_AfterSelect
				
				void changeMailPart(Object sender, EventArgs e)
				{
					// Each part label carries in its Tag the int index of its part in
					// arrayPartEmail.
					ToolStripLabel tsl = (ToolStripLabel)sender;
					MailPartWrapper mp;
					string fileName = null;
					SaveFileDialog save;
					byte[] part = null;
					FileStream leFile = null;

					
					// Works only while the mail named by currentUniqueID can still be found in
					// curMbox.
					if(curMbox.getMailFromUniqueID(currentUniqueID) != null) 
					{
						mp = (MailPartWrapper)arrayPartEmail[(int)tsl.Tag];
						if ( mp != null )
						{
							string disposition;
							disposition = null;
							mp.getContentDisposition(ref disposition);
							// The comparison is exact and case-sensitive. "inline" and
							// "attachment" parts are saved to disk; any other disposition,
							// including null, is displayed by showPartThr on a new thread.
							if ( String.Compare(disposition,"inline") == 0 || String.Compare(disposition,"attachment") == 0 )
							{
								// The name falls back from the file name to the attachment name,
								// then to "Non Disponible". Both getters must leave a non-null
								// string, since Length is read right after each call.
								mp.getFileName(ref fileName);
								if ( fileName.Length == 0 )
								{
									mp.getPjName(ref fileName);
									if ( fileName.Length == 0 )
									{
										fileName = "Non Disponible";
									}
								}
								save = new SaveFileDialog();
								save.Filter		= "Tous | *.* ";
								
								StringBuilder s = new StringBuilder();
								s.AppendFormat("Séléctionez le dossier pour enregistrer le fichier \"{0}\" ",fileName);
								save.Title		= s.ToString();
							
								save.FileName  	= fileName;
								save.ValidateNames = true;
								if ( save.ShowDialog() == DialogResult.OK )
								{
									StringBuilder fN = new StringBuilder();
									fN.AppendFormat("{0}",save.FileName);
									
									try
									{
										mp.getDecodedContent(ref part);
									
										try
										{
											 // CreateNew fails with an IOException when the file
											 // already exists, and the file is then reopened with
											 // Truncate so it is overwritten. For example, saving
											 // "a.pdf" twice replaces the first copy.
											 leFile = new FileStream(fN.ToString(),FileMode.CreateNew);
										
										}
										catch ( IOException e1)
										{
											 leFile = new FileStream(fN.ToString(),FileMode.Truncate);
										
										}
									
										BinaryWriter  writer = new BinaryWriter(leFile);
										writer.Write(part);
										writer.Close();
										leFile.Close();
										// When the option is on, the saved file is opened through
										// the shell, so the program associated with its extension
										// opens it.
										if ( option.GlobalOptions.OpenPJAfterSave == true )
										{
											// on utilise le programme associe par spip
											System.Diagnostics.Process p = new System.Diagnostics.Process();
											System.Diagnostics.ProcessStartInfo installProcessStartInfo = new System.Diagnostics.ProcessStartInfo (fN.ToString());
											installProcessStartInfo.UseShellExecute = true;
											installProcessStartInfo.CreateNoWindow |= true;
											p.StartInfo = installProcessStartInfo;
											p.Start();
										}
									}
									catch ( Exception e1)
									{
										// A file that was opened before the failure is closed
										// before the error message is shown.
										if ( leFile != null )
										{
											leFile.Close();
										}
										this.Visible = false;
									
										MessageBox.Show(string.Format("Impossible de sauvegarder le fichier {0}",save.FileName));
										this.Visible = true;
									}

								}
							 	
							}
							else 
							{
								// The thread receives a two-item array: the part and a null second
								// item.
								Thread mt = new Thread(new ParameterizedThreadStart(showPartThr));
								object[] t = new object[2] {mp,null};
								mt.Start(t);

							}
						}
						
		
					}
				}
		#endregion

		#region getMboxlist
				private void treeViewMboxList_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
				{
					// Any mouse button, including the right button, moves the tree selection to
					// the clicked node.
					treeViewMboxList.SelectedNode = e.Node;
				}
						
				
			// affiche box mail selectionne
		void treeViewMboxList_AfterSelect(object sender, TreeViewEventArgs e)
		{
			// on cache le visualiseur de journal realtime
			if ( splitContainerMainView.Panel2.Controls.Contains(this.splitContainerMailList) == false )
			{
						// The journal viewer may have replaced the mail list in the right panel;
						// the list is put back before a mailbox is shown.
						journalViewer.Visible = false;
					splitContainerMainView.Panel2.Controls.Clear();
				splitContainerMainView.Panel2.Controls.Add (this.splitContainerMailList);
			}
			
			// Nodes without a Tag leave curMbox as it was, but that mailbox is still reloaded
			// below. If the first node ever selected has no Tag, curMbox must already be set.
			if ( e.Node.Tag  != null )
			{
				Assembly exe;
			
				exe = Assembly.GetExecutingAssembly();
			
			
				curMbox = (MailGestWrapper) e.Node.Tag;
				this.treeViewMboxList.SelectedNode = e.Node;
				if ( curMbox == inboxMbox )
				{
					// The title shows the mailbox name and the assembly's major and minor version;
					// version 3.2 on a node named "Archive" gives "Archive - LannevioV3 3.2". The
					// inbox always uses the fixed name "Courrier entrant".
					this.Text = string.Format("{0} - LannevioV3 {1}.{2}","Courrier entrant",exe.GetName().Version.Major , exe.GetName().Version.Minor);
					this.SendAgainToolStripMenuItem.Visible = false;
				}
				else if ( curMbox == outboxMbox )
				{
					this.Text = string.Format("{0} - LannevioV3 {1}.{2}",e.Node.Text,exe.GetName().Version.Major , exe.GetName().Version.Minor);
					// The send-again menu item is visible only while the outbox is shown.
					this.SendAgainToolStripMenuItem.Visible = true;
				}
				else if ( curMbox == trashMbox )
				{
					this.Text = string.Format("{0} - LannevioV3 {1}.{2}",e.Node.Text,exe.GetName().Version.Major , exe.GetName().Version.Minor);
					this.SendAgainToolStripMenuItem.Visible = false;
				}
				else 
				{
					this.Text = string.Format("{0} - LannevioV3 {1}.{2}",e.Node.Text,exe.GetName().Version.Major , exe.GetName().Version.Minor);
					this.SendAgainToolStripMenuItem.Visible = false;
				}
				
			}
			curMbox.useAllEmailContext();
			refreshCurrentView();
			
	
			
			
		}
		#endregion
		#region dataGridViewMailList_DataError
		/// <summary>
		/// Having any DataError handler stops DataGridView from showing its default error dialog;
		/// this one does nothing else.
		/// </summary>
		void dataGridViewMailList_DataError(object sender, DataGridViewDataErrorEventArgs e)
		{
			// gere l'erasage brutal d'un mail alors qu'il est en cours d'affichage
		}
		
		#endregion
		#region cleanTmpFile
		private int cleanTmpFile()
		{
			DirectoryInfo di;
			FileInfo[] fi;
			try 
			{
				// Deletes the files in tempRep whose names start with "Lannevio_". It returns 0 on
				// success and -1 on any exception; files deleted before the failure stay deleted.
				di = new DirectoryInfo(tempRep);
				fi = di.GetFiles("Lannevio_*");
				for ( int i = 0 ; i < fi.Length ;i++ )
				{
					fi[i].Delete();
				}
				
				
			} catch ( Exception e) {
				
				return -1;
			}
			return 0;
			
		}
		#endregion
		#region errorMailGest
		/// <summary>
		/// Maps a mailbox error code to a French message naming the box and the code, and shows it
		/// in a modal ErrorForm. Known codes are -1 to -11, -101 to -112, -201 to -204, -301, -302,
		/// -401 and -402; for example, (-6, "inbox") reports a failed Toc decryption for box inbox,
		/// code -6. Any other code leaves mess null, and the form is still shown. The return value
		/// is 0 for every code.
		/// </summary>
		int errorMailGest(int errorCode,string bal)
		{
				string mess = null;
				if ( errorCode == -1 ) // erreur interne mailgest
				{
					mess = string.Format("Erreur grave appelez le support\r\nBoite : {0} code {1}",bal,-1);
				}
				else if ( errorCode == -2 )
				{
					mess = string.Format("Erreur fichier de stockage\r\nBoite : {0} code {1}",bal,-2);
				} 
				else if ( errorCode == -3 )
				{
					mess = string.Format("Fichier toc abimé\r\nBoite : {0} code {1}",bal,-3);
				} 
				else if ( errorCode == -4 )
				{
					mess = string.Format("Erreur version cryptage fichier de base\r\nBoite : {0} code {1}",bal,-4);
				} 
				else if ( errorCode == -5 )
				{
					mess = string.Format("Fichier toc Corrompu\r\nBoite : {0} code {1}",bal,-5);
				} 
				else if ( errorCode == -6 )
				{
					mess = string.Format("Impossible de decrypter le fichier Toc ( mauvais mot de passe )\r\nBoite : {0} code {1}",bal,-6);		
				} 
				else if ( errorCode == -7 )
				{
					mess = string.Format("Impossible de crypter le fichier Toc ( mauvais mot de passe )\r\nBoite : {0} code {1}",bal,-7);
				}
				else if ( errorCode == -8 )
				{
					mess = string.Format("Impossible d'ecrire les fichiers de stockage\r\nBoite : {0} code {1}",bal,-8);
				}
				else if ( errorCode == -9 ) 
				{
					mess = string.Format(" Erreur grave appelez le support\r\nBoite : {0} code {1}",bal,-9);
				}
				else if ( errorCode == -10 )
				{
					mess = string.Format("Erreur grave appelez le support\r\nBoite : {0} code {1}",bal,-10);
				}	
				else if ( errorCode == -11 ) 
				{
					mess = string.Format("Erreur grave appelez le support\r\nBoite : {0} code {1}",bal,-11);
				}
				else if ( errorCode == -101 )
				{
					mess = string.Format(" Erreur grave appelez le support\r\nBoite : {0} code {1}",bal,-101);
				}
				else if ( errorCode == -102 )
				{
					mess = string.Format("Fichier Toc corrompu appelez le support\r\nBoite : {0} code {1}",bal,-102);
				}
				else if ( errorCode == -103 )
				{
					mess = string.Format("Erreur grave appelez le support\r\nBoite : {0} code {1}",bal,-103);
				}
				else if ( errorCode == -104 )
				{
					mess = string.Format("Erreur grave appelez le support\r\nBoite : {0} code {1}",bal,-104);
				}	
				else if ( errorCode == -105 )
				{
					mess = string.Format("Erreur grave appelez le support\r\nBoite : {0} code {1}",bal,-105);
				}		
				else if ( errorCode == -106 )
				{
					mess = string.Format(" Erreur grave appelez le support\r\nBoite : {0} code {1}",bal,-106);
				}	
				else if ( errorCode == -107 )
				{
					mess = string.Format("Erreur grave appelez le support\r\nBoite : {0} code {1}",bal,-107);
				} 	
				else if ( errorCode == -108 )
				{
					mess = string.Format("Erreur grave appelez le support\r\nBoite : {0} code {1}",bal,-108);
				} 
				else if ( errorCode == -110 ) 
				{
					mess = string.Format(" Erreur grave appelez le support\r\nBoite : {0} code {1}",bal,-110);
				}
				else if ( errorCode == -109 )
				{
					mess = string.Format("Erreur grave appelez le support\r\nBoite : {0} code {1}",bal,-109);
				}
				else if ( errorCode == -111 )
				{
					mess = string.Format("Erreur grave appelez le support\r\nBoite : {0} code {1}",bal,-111);
				}
				else if ( errorCode == -112 )
				{
					mess = string.Format("Erreur grave appelez le support\r\nBoite : {0} code {1}",bal,-112);
				}
				else if ( errorCode == -201 )
				{
					mess = string.Format("Erreur grave appelez le support\r\nBoite : {0} code {1}",bal,-201);
				}
				else if ( errorCode == -202 )
				{
					mess = string.Format("Erreur grave appelez le support\r\nBoite : {0} code {1}",bal,-202);
				}
				else if ( errorCode == -204 )
				{
					mess = string.Format("Erreur grave appelez le support\r\nBoite : {0} code {1}",bal,-204);
				}
				else if ( errorCode == -203 )
				{
					mess = string.Format("Erreur grave appelez le support\r\nBoite : {0} code {1}",bal,-203);
				}
				else if ( errorCode == -301 )
				{
					mess = string.Format("Erreur grave appelez le support\r\nBoite : {0} code {1}",bal,-301);
				}
				else if ( errorCode == -302 )
				{
					mess = string.Format("Erreur grave appelez le support\r\nBoite : {0} code {1}",bal,-302);
				}
				else if ( errorCode == -401 )
				{
					mess = string.Format("Erreur grave appelez le support\r\nBoite : {0} code {1}",bal,-401);
				}
				else if ( errorCode == -402 )
				{
					mess = string.Format("Erreur grave appelez le support\r\nBoite : {0} code {1}",bal,-402);
				}
				new ErrorForm(mess).ShowDialog();
				return 0;
		}
		#endregion
		#region toolStripButtonCompact_Click

		 // compactage des fichiers
		void toolStripButtonCompact_Click(object sender, EventArgs e)
		{
			// Each compaction runs on the calling thread, one after another: inbox, outbox, trash,
			// then each non-null entry of mBoxAutre. The progress form is hidden only after the
			// last one.
			FormComptactMbox fc = new FormComptactMbox();
			fc.Show();
			this.inboxMbox.compact();
	       	this.outboxMbox.compact();
	       	this.trashMbox.compact();
	       	for ( int i = 0 ; i < mBoxAutre.Count ; i++ )
	       	{
	       		if ( mBoxAutre[i] != null )
	       			((MailGestWrapper)mBoxAutre[i]).compact();
	       	}
	        fc.Hide();
			
		}
		#endregion
		#region toolStripButtonNewMail_Click
		
	// nouveau mail
		void toolStripButtonNewMail_Click(object sender, EventArgs e)
		{
			// The composer uses account 0 and saves into the outbox. Its onEmailSent event
			// refreshes this window's view, and any failure while building it is reported with the
			// exception text.
			option.load();
			try
			{
				EmailComposer ec;
				
				Options.ApiV3EmailParam ep = option.getEmailAccount(0);
				ec = new EmailComposer(this.unCrypt,option,ep,outboxMbox,addressBook,option.GlobalOptions.SignatureFilePath,this.userWorkFolder);
				ec.onEmailSent += this.refreshCurrentView;
				ec.setWindowsTitle("Nouveau Message");
				ec.Show();
			
			} catch ( Exception ex)
			{
				MessageBox.Show(string.Format("Impossible de créer le message\r\n{0}",ex.Message));
			};
			
		}
		#endregion
		#region toolStripButtonOptions_Click
		
		void toolStripButtonOptions_Click(object sender, EventArgs e)
		{
			// Null sender and arguments are passed on; the target handler does not read them. The
			// other forwarding handlers below work the same way.
			this.optionsToolStripMenuItem_Click(null,null);
		}
		#endregion
		#region carnetDadresseToolStripMenuItem_Click
		
		//carnet d'adresse
		void carnetDadresseToolStripMenuItem_Click(object sender, EventArgs e)
		{
			FrmAddressBook frmAB = new FrmAddressBook(this.addressBook);
			frmAB.Show();
		}
		#endregion



		void toolStripButtonTest_Click(object sender, EventArgs e)
		{
			test tt = new test();
			tt.Show();
		}
		#region lancerUnAutoTestToolStripMenu

		void lancerUnAutoTestToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// Only constructs the auto-test form; this handler makes no Show call.
			FrmAutoTest frmFAT = new FrmAutoTest( this.apiSignature ,this.option,codePorteur,this.inboxMbox);
		}
		#endregion

		#region ImprimmerToolStripMenuItem_Click

		void imprimmerToolStripMenuItem_Click(object sender, EventArgs e)
		{
			
			
				// Prints whatever document the mail viewer browser holds at that moment.
				this.webBrowserShowMailMultiPart.Print();
		}
		#endregion
		#region LannevioV1ToolStripMenuItem_Click
		void messageDeLannevioV1ToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// Only constructs the import form, passing it the inbox; no Show call is made here.
			new FrmImportOldLannevio(this.inboxMbox);
		}
		#endregion
		#region toolStripButtonPrint_Click
		
		void toolStripButtonPrint_Click(object sender, EventArgs e)
		{
			this.imprimmerToolStripMenuItem_Click(null,null);
		}
		#endregion
       
        #region MarquerLuToolStripMenuItem_Click

        //marquer commme Lus
       void luToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// Sets status 1 on every selected mail and writes it back to the mailbox. The wait
			// form is shown only for more than 5 rows. ecart grows by 100 per row and is divided
			// by the row count before it grows, so with 10 rows the bar reads 0, 10 and so on up
			// to 90. Each row's Tag must be a UID string.
			DataGridViewSelectedRowCollection  dgvs = this.dataGridViewMailList.SelectedRows;
			FrmWait  fw = new FrmWait();
			int ecart = 0 ;
			// seuil ou nous affichons la boite d'attente
			if ( dgvs.Count > 5 )
			{
				fw.Show();
			}
			for ( int i = 0 ; i < dgvs.Count ;i++ )// pour chaque mail cocher
			{
				MailStore.EmailWrapper email = curMbox.getMailFromUniqueID((string) dgvs[i].Tag,0);
	            if (email != null)
	            {
	            	email.setEmailStatus(1);
	            	curMbox.updateEmail(email);
	            	fw.setText( string.Format("Changement de l'état du message {0} sur {1}", i+1, dgvs.Count) );
					fw.updateProgressBar(ecart/dgvs.Count);
	            	
	            }
	            ecart = ecart + 100 ;
			}
			if ( dgvs.Count > 5 )
			{
				fw.Close();
			}
	
			// The email cache is cleared before the grid redraws, so the new read state is shown.
			this.cleanEmailCache();
			this.dataGridViewMailList.Refresh();
		}
		#endregion
		#region toolStripButtonAutoTest_Click
		
		void toolStripButtonAutoTest_Click(object sender, EventArgs e)
		{
			this.lancerUnAutoTestToolStripMenuItem_Click(null,null);
		}
		#endregion
		#region reToolStripMenuItem_Click
		void reToolStripMenuItem_Click(object sender, EventArgs e)
		{
			
		}
		#endregion
		

		#region exporterToolStripMenuItemExportMsg_Click
		
		void exporterToolStripMenuItemExportMsg_Click(object sender, EventArgs e)
		{
			this.exportAsBiologieToolStripMenuItem_Click(sender,e);							
		}
		#endregion
		#region répondreToolStripMenuItem_Click
		
		void répondreToolStripMenuItem_Click(object sender, EventArgs e)
		{
			this.toolStripButtonReply_Click(null,null);
		}
		#endregion
		#region transferToolStripMenuItem_Click
		
		void toolStripButtonForward_Click(object sender, EventArgs e)
		{
			this.transToolStripMenuItem_Click(null,null);
		}
		#endregion
		#region toolStripButtonExporter_Click
		
		void toolStripButtonExporter_Click(object sender, EventArgs e)
		{
			this.exportAsBiologieToolStripMenuItem_Click(null,null);
		}
		#endregion

		#region nouveauMessageToolStripMenuItem_Click
		
		void nouveauMessageToolStripMenuItem_Click(object sender, EventArgs e)
		{
			this.toolStripButtonNewMail_Click(null,null);
		}
		#endregion
		#region reToolStripMenuItemCheckMail_Click
		
		void reToolStripMenuItemCheckMail_Click(object sender, EventArgs e)
		{
			this.toolStripButtonCheckMail_Click(null,null);
		}
		#endregion
		#region timerAutoCheckMail_Tick
		
		/// <summary>
		/// Each timer tick goes through the same start-or-stop logic as the check button.
		/// </summary>
		void timerAutoCheckMail_Tick(object sender, EventArgs e)
		{
			this.toolStripButtonCheckMail_Click(null,null);
		}
		#endregion

		#region MainWindow_Resize
		void MainWindow_Resize(object sender, EventArgs e)
		{
			// Keeps the mail-type label 20 pixels inside the browser's right edge. With a browser
			// 800 wide and a label 100 wide, the label goes to x 680, y 1.
			int dec = -20 - toolStripInfoTypeEmail.Width ; 
			
			Point p = new Point((webBrowserShowMailMultiPart.Width + dec),1);
			
			this.toolStripInfoTypeEmail.Location = p;
		
			try 
			{
				// gestion taille affichage
				// minimise dans le tray
				if ( WindowState == System.Windows.Forms.FormWindowState.Minimized )
				{
					// When minimised, the tray icon appears and the taskbar entry follows the
					// option; column widths are left untouched.
					notifyIconLannevio.Visible = true;
					ShowInTaskbar = this.option.GlobalOptions.ShowInTaskBarWhenMinimized;
					
				} else {
					Rectangle primaryMonitorSize = Screen.PrimaryScreen.Bounds;
					// Width and height are clamped separately to the primary screen.
					if (this.Width > primaryMonitorSize.Width)
					{
						this.Width = Screen.PrimaryScreen.Bounds.Width;
					}
					if (this.Height > primaryMonitorSize.Height)
					{
						this.Height = Screen.PrimaryScreen.Bounds.Height;
					}
					// Both grid handlers are detached while widths are set, so the width changes
					// made below do not trigger them; they are attached again after the loop.
					this.dataGridViewMailList.ColumnWidthChanged -= new System.Windows.Forms.DataGridViewColumnEventHandler(this.dataGridViewMailList_ColumnWidthChanged);
		            this.dataGridViewMailList.CellValueNeeded -= new System.Windows.Forms.DataGridViewCellValueEventHandler(this.dataGridViewMailList_CellValueNeeded);
		            this.SuspendLayout();
					Rectangle cWidth = this.dataGridViewMailList.DisplayRectangle; 
					int wD = cWidth.Width;
					foreach(DataGridViewColumn c in this.dataGridViewMailList.Columns) 
		            {
		        		if ( c.Name == "Etat" )
		        		{
		        				// Each column gets a fixed share of the grid's display width,
		        				// computed in integer arithmetic. With 1000 pixels, Date gets 150,
		        				// from 200 and subject 270; with 990, Etat gets 29. Columns with
		        				// other names keep their width.
		        				c.Width = ((wD*3)/100);
		        		}
		        		else if ( c.Name == "Date" )
		        		{
		        				c.Width = ((wD*15)/100);
		        		}
		        		else if ( c.Name == "from" )
		        		{
		        				c.Width = ((wD*20)/100);
		        		}
		        		else if ( c.Name == "nomPatient" )
		        		{
		        				c.Width = ((wD*10)/100);
		        		}
		        		else if ( c.Name == "prenomPatient" )
		        		{
		        				c.Width = ((wD*10)/100);
		        		}
		        		else if ( c.Name == "subject" )
		        		{
		        				c.Width = ((wD*27)/100);
		        		} 
		        		else if ( c.Name == "type" )
		        		{
		        				c.Width = ((wD*5)/100);
		        		}
		        		else if ( c.Name == "sign" )
		        		{
		        				c.Width = ((wD*5)/100);
		        		}
		        		else if ( c.Name == "size" )
		        		{
		        				c.Width = ((wD*3)/100);
		        		}
		        		else if ( c.Name == "pj" )
		        		{
		        				c.Width = ((wD*3)/100);
		        		}
						
		            }
					cWidth = this.dataGridViewMailList.DisplayRectangle; 
					wD = cWidth.Width;
					this.dataGridViewMailList.ColumnWidthChanged += new System.Windows.Forms.DataGridViewColumnEventHandler(this.dataGridViewMailList_ColumnWidthChanged);
		            this.dataGridViewMailList.CellValueNeeded += new System.Windows.Forms.DataGridViewCellValueEventHandler(this.dataGridViewMailList_CellValueNeeded);
					this.dataGridViewMailList.Refresh();
					this.ResumeLayout(false);
				  }
			}
			catch (Exception excpt ) {
				// largeur refusée (grille trop étroite) : la grille reprend ses gestionnaires et la fenêtre sa mise en page
				this.dataGridViewMailList.ColumnWidthChanged -= new System.Windows.Forms.DataGridViewColumnEventHandler(this.dataGridViewMailList_ColumnWidthChanged);
				// Removing before adding leaves each handler attached once, whether the exception
				// came before or after the normal re-attach.
				this.dataGridViewMailList.ColumnWidthChanged += new System.Windows.Forms.DataGridViewColumnEventHandler(this.dataGridViewMailList_ColumnWidthChanged);
				this.dataGridViewMailList.CellValueNeeded -= new System.Windows.Forms.DataGridViewCellValueEventHandler(this.dataGridViewMailList_CellValueNeeded);
				this.dataGridViewMailList.CellValueNeeded += new System.Windows.Forms.DataGridViewCellValueEventHandler(this.dataGridViewMailList_CellValueNeeded);
				this.ResumeLayout(false);
			}
		}
		#endregion
		#region réduire dans le tray
		
		
		void notifyIconLannevio_DoubleClick(object sender, EventArgs e)
		{
			// Restores the window from the tray, expands every mailbox node and brings the window
			// to the front; the tray icon stays visible.
			WindowState = System.Windows.Forms.FormWindowState.Normal;
			treeViewMboxList.ExpandAll();
			this.Activate();
		}
		#endregion
		#region notifyIconLannevio_DoubleClick
		void afficherToolStripMenuItem_Click(object sender, EventArgs e)
		{
			notifyIconLannevio_DoubleClick(null,null);
		}
		#endregion
		#region releverLeCourrierToolStripMenuItem_Click
		void releverLeCourrierToolStripMenuItem_Click(object sender, EventArgs e)
		{
			this.toolStripButtonCheckMail_Click(null,null);
		}
		#endregion
		#region nouveauMessageToolStripMenuItem1_Click
		void nouveauMessageToolStripMenuItem1_Click(object sender, EventArgs e)
		{
			this.toolStripButtonNewMail_Click(null,null);
		}
		#endregion
		#region fermerToolStripMenuItem_Click
		void fermerToolStripMenuItem_Click(object sender, EventArgs e)
		{
			Application.Exit();
		}
		#endregion

		 #region toolStripButtonTest_Click
        
        void toolStripButtonTest_Click_1(object sender, EventArgs e)
		{
        
		}
		#endregion
        
         #region dataGridViewMailList_KeyDown
        void dataGridViewMailList_KeyDown(object sender, KeyEventArgs e)
		{
			// The Delete key on the grid goes through the same path as the remove button.
			if ( e.KeyCode == System.Windows.Forms.Keys.Delete  )
			{
				this.toolStripButtonRemove_Click(null,null);
			}
		}
		#endregion
        #region retraiterToolStripMenuItem_Click
        		void retraiterToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// Re-initialises each selected mail through its UID tag, then refreshes the view once
			// after the loop.
			DataGridViewSelectedRowCollection dgvs = this.dataGridViewMailList.SelectedRows;
			for ( int i = 0 ; i < dgvs.Count ;i++ )// pour chaque mail cocher
			{
				curMbox.reInitEmailFromUniqueID((string) dgvs[i].Tag );	
			}
			refreshCurrentView();
		}
		#endregion
		#region toolStripButtonReInit_Click
		void toolStripButtonReInit_Click(object sender, EventArgs e)
		{
			this.retraiterToolStripMenuItem_Click(null,null);
		}
		#endregion
        #region nonLuToolStripMenuItem_Click

		/// <summary>
		/// Mirror of the mark-as-read handler with status 0. Its progress is computed straight from
		/// the row index: with 4 rows the bar reads 0, 25, 50 and 75.
		/// </summary>
		void nonLuToolStripMenuItem_Click(object sender, EventArgs e)
		{
			DataGridViewSelectedRowCollection  dgvs = this.dataGridViewMailList.SelectedRows;
			FrmWait  fw = new FrmWait();
			if ( dgvs.Count > 5 )
			{
				fw.Show();
			}
			for ( int i = 0 ; i < dgvs.Count ;i++ )// pour chaque mail cocher
			{
				
				MailStore.EmailWrapper email = curMbox.getMailFromUniqueID((string) dgvs[i].Tag ,0);
				if ( email != null )
				{
					email.setEmailStatus(0);
					curMbox.updateEmail(email);
					fw.setText( string.Format("Changement de l'état du message {0} sur {1}", i+1, dgvs.Count) );
					fw.updateProgressBar(i*100/dgvs.Count);
				}
			}
			if ( dgvs.Count > 5 )
			{
				fw.Close();
			}
			this.cleanEmailCache();
			this.dataGridViewMailList.Refresh();
		}
		
		#endregion
		#region MainWindow_Show

		void MainWindow_Shown(object sender, EventArgs e)
		{
			// Sizes the columns and places the type label once at first display, before any resize
			// by the user.
			MainWindow_Resize(null,null);
		}
		#endregion
	}
}
