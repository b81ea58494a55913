/*
 * Handles mailbox actions in the main mail window: moving selected messages between mailboxes,
 * creating and deleting user mailboxes, edit commands sent to the embedded browser, a delayed
 * search, rebuilding the message grid and exporting a message as an EML file. Creation stores each
 * new MailGestWrapper in four places: the tree node Tag, mBoxAutre, and the Tag of two "move to"
 * menu items. The move handler reads its destination back from that menu item Tag. Deletion undoes
 * these links by matching the mailbox name. changeStatusBarText and stopBrowser re-post themselves
 * to the UI thread when called from another thread.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Windows;
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Net.Mail;
using System.Threading;
using System.Diagnostics;

using MailStore;
using nsoftware.IPWorks;
using nsoftware.IPWorksSSL;
using MutexApicrypt;
using ControlLannevioV3;
using Options;
using HttpDownloaderLib;
using JalmeLor;
using nsoftware.IPWorksSMIME;

namespace LannevioV3
{
	public partial class MainWindow : System.Windows.Forms.Form
	{
		/// <summary>
		/// Moves each selected grid row's message into the mailbox held in the clicked menu item's
		/// Tag. For each row it fetches the raw content, reparses it into a new EmailWrapper, adds
		/// it to the destination and removes it from the current mailbox.
		/// </summary>
		private void moveMessageToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			DataGridViewSelectedRowCollection t;
			int i;
			EmailWrapper msgToMove;
			FrmWait frm;
			int count;
			string emailContent=null;
			// The destination is read from the sender's Tag, which the mailbox creation code sets
			// to the new MailGestWrapper, so this handler needs a real menu item as sender and
			// cannot be forwarded with null.
			MailGestWrapper mBoxDest=(MailGestWrapper)((ToolStripMenuItem)sender).Tag;
			string sourceMbox=null;
			curMbox.getNomBal (ref sourceMbox);
			
			// Si aucun mail , on quitte
			if (numberOfMail==0) {
				this.ResumeLayout(false);
				return;
			}
			frm=new FrmWait();
			t=dataGridViewMailList.SelectedRows;
			// on affiche la féclare qu'apres 5 mails sélectionnés
			if (t.Count>5) frm.Show();
			// The window stays disabled for the whole loop so the user cannot change the selection
			// or the current mailbox while rows are being moved.
			this.Enabled=false;
			
			
			frm.updateProgressBar(0);
			Hashtable tabDest=new Hashtable(65);
			count=0;
			for (i=0;i<t.Count;i++) {
				frm.setText(string.Format("Déplacement du message {0} sur {1}",i+1,t.Count));
				// count grows by 100 per message, so with 4 selected rows the values passed are 0,
				// 25, 50 and 75.
				frm.updateProgressBar(count/t.Count);
				// The row Tag carries the message's unique ID, which finds the stored message in
				// the current mailbox and fills emailContent with its raw text.
				curMbox.getMailOriginFromUniqueID((string)t[i].Tag).getMailContent(ref emailContent);
				// on le charge en mémoire a partit du contenu du mail
				// on vide l'identifiant unique du mesage pour sa future insersion dans la bonne boite
				if (emailContent!=null) {
					msgToMove=new EmailWrapper(true);
					msgToMove.initFromEml(emailContent,emailContent.Length);
					if (msgToMove!=null) {
						msgToMove.setIDUnique("");
						// putEmail runs before removeEmail, so the message is in the destination
						// before it is removed from the source.
						mBoxDest.putEmail(msgToMove);
						curMbox.removeEmail((string)t[i].Tag);
						msgToMove.Dispose();
					}
				}
				count=count+100;
				
			}
			GC.Collect();
			this.Enabled=true;
			frm.Close();
			refreshCurrentView();
		}
		private void selectionnerToutToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			// These edit commands act on the HTML document shown in the reading pane. Document is
			// used directly, so a document must be loaded.
			webBrowserShowMailMultiPart.Document.ExecCommand("selectAll",false,null);
		}
		void copierToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			webBrowserShowMailMultiPart.Document.ExecCommand("copy",false,null);
		}
		void collerToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			webBrowserShowMailMultiPart.Document.ExecCommand("paste",false,null);
		}
		void couperToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			webBrowserShowMailMultiPart.Document.ExecCommand("cut",false,null);
		}
		/// <summary>
		/// The toolbar buttons and duplicate menu items below forward to the matching menu handlers
		/// with null sender and arguments, so those handlers must not depend on either.
		/// </summary>
		void toolStripButtonCut_Click(object sender, System.EventArgs e)
		{
			couperToolStripMenuItem_Click(null,null);
		}
		void toolStripButtonCopy_Click(object sender, System.EventArgs e)
		{
			copierToolStripMenuItem_Click(null,null);
		}
		void toolStripButtonPaste_Click(object sender, System.EventArgs e)
		{
			collerToolStripMenuItem_Click(null,null);
		}
		void toolStripButtonAddressBook_Click(object sender, System.EventArgs e)
		{
			carnetDadresseToolStripMenuItem_Click(null,null);
		}
		void répondreToolStripMenuItem_Click_1(object sender, System.EventArgs e)
		{
			toolStripButtonReply_Click(null,null);
		}
		void transmettreToolStripMenuItem1_Click(object sender, System.EventArgs e)
		{
			transToolStripMenuItem_Click(null,null);
		}
		void supprimerToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			toolStripButtonRemove_Click(null,null);
		}
		void retraiterToolStripMenuItem1_Click(object sender, System.EventArgs e)
		{
			retraiterToolStripMenuItem_Click(null,null);
		}
		void sToolStripMenuItem_Click(object sender, EventArgs e)
		{
			selectionnerToutToolStripMenuItem_Click(null,null);
		}
		
		void copierToolStripMenuItem1_Click(object sender, System.EventArgs e)
		{
			copierToolStripMenuItem_Click(null,null);
		}
		/// <summary>
		/// Creates a user mailbox from the name entered in FrmNewBalName. It rejects reserved and
		/// existing names, records the mailbox in the options and saves them, then configures the
		/// store: mutex, key, name and crypt utilities, then the TOC. Finally it adds the mailbox
		/// to the tree, to mBoxAutre and to both move menus.
		/// </summary>
		void créerUneNouvelleBoiteToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			Mbox t;
			MailGestWrapper newMBox;
			string name;
			System.Windows.Forms.ToolStripMenuItem treeMenuItem,deplaceMenuItem;
			System.Windows.Forms.TreeNode newNode;
			int i,error1,error3,error4,error5,error6;
			MutexApicrypt.ApiMutexWindowsWrapper balGestMutex;
			string mBoxName=null;
			FrmNewBalName frm=new FrmNewBalName();
			// Nothing is created when the name dialog reports a cancel, and an empty name is
			// ignored as well.
			if (!frm.getIsCancel())
			{
				option.load();
				name=frm.getNomBal();
				if (name.Length!=0)
				{
					// Reserved names are compared case-sensitively, so "entrée" passes this check
					// while "Entrée" is refused. The loop over mBoxAutre below ignores case, so
					// "Projet" is refused when "projet" already exists.
					if (string.Compare(name,"Entrée")==0) {
						// The main window is hidden while the message box is shown and made
						// visible again afterwards; the same pattern wraps each message box in
						// this file.
						Visible=false;
						MessageBox.Show("La boite existe déjà");
						Visible=true;
						return;
					}
					if (string.Compare(name,"Sortie")==0){
						Visible=false;
						MessageBox.Show("La boite existe déjà");
						Visible=true;
						return;
					}
					if (string.Compare(name,"Corebeille")==0){
						Visible=false;
						MessageBox.Show("La boite existe déjà");
						Visible=true;
						return;
					}
					for (i=0;i<mBoxAutre.Count;i++)
					{
						((MailGestWrapper)mBoxAutre[i]).getNomBal(ref mBoxName);
						if (string.Compare(name,mBoxName,true)==0){
							Visible=false;
							MessageBox.Show("La boite existe déjà");
							Visible=true;
							return;
						}
					}
					
					newMBox=new MailGestWrapper();
					// on ajoute le chemin courant
					newMBox.setWorkFolder(userWorkFolder);
					// t is the configuration record saved with the options, while newMBox is the
					// runtime store object; both carry the same name.
					t=new Mbox();
					t.Name=name;
					t.TypeMbox=TypeMbox.TYPE_MBOX_OTHER;
					// on ajoute la balise a la configuration en cours
					option.addMbox(t);
					option.save();
					// Each mailbox gets its own mutex wrapper, kept in localMutexPool and passed
					// along with the shared globalMutex.
					balGestMutex=new MutexApicrypt.ApiMutexWindowsWrapper();
					localMutexPool.Add(balGestMutex);
					error6=newMBox.setApiMutex(globalMutex,balGestMutex);
					// Each setup call returns 0 on success. Any other code is reported through
					// errorMailGest, with the mailbox name, and the application exits. By then the
					// mailbox has already been saved to the options.
					if (error6!=0) { errorMailGest(error6,t.Name);Application.Exit();return;}
					error5=newMBox.setCryptKey(cryptKey);
					if (error5 != 0) {errorMailGest(error5,t.Name);Application.Exit();return;}
					error4=newMBox.setNomBal(name);
					if (error4!=0) {errorMailGest(error4,t.Name);Application.Exit();return;}
					error3=newMBox.setEmailCryptUtils(unCrypt);
					if (error3!=0) {errorMailGest(error3,t.Name);Application.Exit();return;}
					// il faut faire un setCryptKey avant le chargement du toc
					error1=newMBox.loadTocFile();
					// loadTocFile may return 0 or -2 and the mailbox is still added; any other
					// code is fatal.
					if ((error1 != 0)  && (error1!=-2)) {errorMailGest(error1,t.Name);Application.Exit();return;}
					newNode=new System.Windows.Forms.TreeNode( string.Format("{0}",t.Name) );
					newNode.Tag=newMBox;
					
					newNode.ImageIndex=4;
					newNode.SelectedImageIndex=4;
					// New mailboxes become children of the first root node, and deletion removes
					// nodes from that same collection.
					treeViewMboxList.Nodes[0].Nodes.Add(newNode);
					mBoxAutre.Add(newMBox);
					
					// ajout dans le menu déplacer vers
					treeMenuItem=new System.Windows.Forms.ToolStripMenuItem();
					treeMenuItem.Text=t.Name;
					treeMenuItem.Tag=newMBox;
					// Both menu items use moveMessageToolStripMenuItem_Click and carry newMBox in
					// Tag, where that handler finds its destination. Their Text is the mailbox
					// name, which deletion uses to find them.
					treeMenuItem.Click+=new System.EventHandler(moveMessageToolStripMenuItem_Click);
					deplacerVersToolStripMenuItem.DropDown.Items.Add(treeMenuItem);
					// ajout dans le menu déplacer message vers
					deplaceMenuItem=new System.Windows.Forms.ToolStripMenuItem();
					deplaceMenuItem.Text=t.Name;
					deplaceMenuItem.Tag=newMBox;
					deplaceMenuItem.Click+=new System.EventHandler(moveMessageToolStripMenuItem_Click);
					menuDeplacerToolStripMenuItem.DropDown.Items.Add(deplaceMenuItem);
				}
			}
		}
		/// <summary>
		/// Deletes the selected mailbox after a Yes/No confirmation. The configuration record is
		/// found by name and the three system mailbox types are refused. Then the node, the record
		/// and the wrapper in mBoxAutre are removed, the store is destroyed and its .db file
		/// deleted. The matching menu items go last, and the view switches to the first mailbox.
		/// </summary>
		void supprimerToolStripMenuItem1_Click(object sender, System.EventArgs e)
		{
			string mBoxName=null;
			ToolStripItem menuItem;
			Mbox mtSelected=null;
			int j,k,i;
			MailGestWrapper mtGest;
			string mBoxNameTmp=null;
			// With no node selected there is nothing to delete.
			if (treeViewMboxList.SelectedNode==null) {
				return;
			}
			if (MessageBox.Show("Attention la suppression d'une boite est définitive. Tous les messages contenus dans cette boite seront supprimés , voulez-vous continer ?","Suppression",MessageBoxButtons.YesNo)==DialogResult.No)
			{
				return;
			}
			mtSelected=null;
			// The node Tag holds the MailGestWrapper set at creation; a node whose Tag is null
			// leads to no action.
			mtGest=(MailGestWrapper)treeViewMboxList.SelectedNode.Tag;
			if (mtGest!=null) {
				
				mBoxName="";
				mtGest.getNomBal(ref mBoxName);
				// The configuration record is looked up by the name read from the wrapper, and its
				// TypeMbox decides whether deletion is allowed.
				option.getMboxFromName(mBoxName,ref mtSelected);
				// sécurité on arrive jamais là 
				if (mtSelected==null) {
					
					Visible=false;
					MessageBox.Show("impossible de trouver cette boite");
					Visible=true;
				}
				// Out, in and CBE mailboxes are protected; only other types go on to be deleted.
				if (mtSelected.TypeMbox==TypeMbox.TYPE_MBOX_OUT ||
				    mtSelected.TypeMbox==TypeMbox.TYPE_MBOX_IN ||
				    mtSelected.TypeMbox==TypeMbox.TYPE_MBOX_CBE) {
					Visible=false;
					MessageBox.Show("Vous ne pouvez pas supprimer cette boite");
					Visible=true;
					return;
				}
				try
				{
					// on supprime la boite de la ihm
					treeViewMboxList.Nodes[0].Nodes.Remove(treeViewMboxList.SelectedNode);
					option.removeMbox(mtSelected);
					option.save();
					
					// The match ignores case, like the duplicate check at creation, and stops at
					// the first hit.
					for (i=0;i<mBoxAutre.Count;i++) {
						((MailGestWrapper)mBoxAutre[i]).getNomBal(ref mBoxNameTmp);
						if (string.Compare(mBoxName,mBoxNameTmp,true)==0) {
							mBoxAutre.RemoveAt(i);
							break;
						}
					}
					try {
						// destroy runs before the file is deleted. The file is the mailbox name
						// plus ".db" in userWorkFolder, so mailbox "Projet" maps to Projet.db.
						mtGest.destroy();
						if (File.Exists(Path.Combine(userWorkFolder,mBoxName+".db")))
						{
							File.Delete(Path.Combine(userWorkFolder,mBoxName+".db"));
						}
					} catch (DirectoryNotFoundException d) {
						// Returning here skips the menu cleanup and the reselection. The tree,
						// options and mBoxAutre changes made above are kept.
						Visible=false;
						MessageBox.Show(string.Format(" Impossible de supprimer la boite\r\n\r\n{0}",d.ToString()));
						Visible=true;
						return;
					} catch (Exception ex) {
						Visible=false;
						MessageBox.Show(string.Format(" Impossible de supprimer la boite\r\n\r\n{0}",ex.ToString()));
						Visible=true;
						return;
					}
					
					// on supprime la boite du menu deplacer
					for (k=0;k<menuDeplacerToolStripMenuItem.DropDownItems.Count;k++)
					{
						// Menu items are matched by exact, case-sensitive text, unlike the
						// case-insensitive match on mBoxAutre; only the first match in each menu
						// is removed.
						menuItem=menuDeplacerToolStripMenuItem.DropDownItems[k];
						if (string.Compare(menuItem.Text,mBoxName)==0) {
							menuDeplacerToolStripMenuItem.DropDownItems.Remove(menuItem);
							break;
						}
					}
					// After both menus are cleaned, the first child of the first root is passed to
					// the AfterSelect handler so that mailbox is displayed.
					for (j=0;j<deplacerVersToolStripMenuItem.DropDownItems.Count;j++) {
						menuItem=deplacerVersToolStripMenuItem.DropDownItems[j];
						if (string.Compare(menuItem.Text,mBoxName)==0) {
							deplacerVersToolStripMenuItem.DropDownItems.Remove(menuItem);
							break;
						}
					}
					// la boite d'entrée est affichée à la place de la boite supprimée
					treeViewMboxList_AfterSelect(treeViewMboxList, new TreeViewEventArgs(treeViewMboxList.Nodes[0].Nodes[0]));
				} catch (System.Exception excep) {
					// Any other failure during removal is reported with the mailbox name and the
					// full exception text.
					Visible=false;
					MessageBox.Show(string.Format("Impossible de supprimer la bal : {0} \r\n\r\n{1}",mBoxName,excep.ToString()));
					Visible=true;
				}
				
				
			}
		}
		void ImportationAnnuaireAPartirDunFichierToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			new FrmImportAnnuFromFile(addressBook);
		}
		void importationAnnuaireEnLigneToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			new FrmImportAnnuaireOnline(addressBook,option,this.userWorkFolder).ShowDialog();
		}
		void createNewBalToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			créerUneNouvelleBoiteToolStripMenuItem_Click(null,null);
		}
		void exporterToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			exportAsBiologieToolStripMenuItem_Click(null,null);
		}
		
		/// <summary>
		/// Stopping and restarting the timer on every text change delays the search until typing
		/// pauses for a full second. For example, three keystrokes 300 ms apart give a single tick
		/// one second after the last one.
		/// </summary>
		void toolStripTextBoxSearch_TextChanged(object sender, System.EventArgs e)
		{
			timerFindInToc.Stop();
			timerFindInToc.Interval=1000;
			timerFindInToc.Start();
			
		}
		/// <summary>
		/// Rebuilds the mail list as a new DBufferedDataGridView in the first panel and applies
		/// styles, columns and handlers. VirtualMode is on, so cell contents come from
		/// dataGridViewMailList_CellValueNeeded rather than from stored values. Exceptions during
		/// setup are caught and ignored.
		/// </summary>
		void initDBufferedDataGridView() {
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
			try {
				if (this.dataGridViewMailList!=null) {
					// Disposing a WinForms control also detaches it from its parent, so calling
					// this again leaves only the new grid in the panel.
					this.dataGridViewMailList.Dispose();
				}
				this.dataGridViewMailList=new DBufferedDataGridView();
				this.splitContainerMailList.Panel1.Controls.Add(this.dataGridViewMailList);
				this.dataGridViewMailList.AllowUserToAddRows = false;
				this.dataGridViewMailList.AllowUserToDeleteRows = false;
				this.dataGridViewMailList.AllowUserToOrderColumns = true;
				this.dataGridViewMailList.AllowUserToResizeRows = false;
				
				dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.TopLeft;
				dataGridViewCellStyle5.BackColor = System.Drawing.Color.AliceBlue;
				dataGridViewCellStyle5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
				dataGridViewCellStyle5.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
				this.dataGridViewMailList.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle5;
				this.dataGridViewMailList.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
				this.dataGridViewMailList.BackgroundColor = System.Drawing.SystemColors.Control;
				this.dataGridViewMailList.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
				this.dataGridViewMailList.CausesValidation = false;
				this.dataGridViewMailList.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.None;
				this.dataGridViewMailList.ClipboardCopyMode = System.Windows.Forms.DataGridViewClipboardCopyMode.Disable;
				this.dataGridViewMailList.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
				this.dataGridViewMailList.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
				// The column objects are fields, and every rebuilt grid receives the same
				// instances.
				this.dataGridViewMailList.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {   Etat, Date, from, subject, nomPatient, prenomPatient, sign, type, size, pj});
				this.dataGridViewMailList.ContextMenuStrip = this.contextMenuStripDataGridView;
				this.dataGridViewMailList.Dock = System.Windows.Forms.DockStyle.Fill;
				// Together with ReadOnly, only code can change cells; the user can select rows but
				// not edit them.
				this.dataGridViewMailList.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
				this.dataGridViewMailList.GridColor = System.Drawing.SystemColors.Control;
				this.dataGridViewMailList.ImeMode = System.Windows.Forms.ImeMode.Off;
				this.dataGridViewMailList.Location = new System.Drawing.Point(0, 0);
				this.dataGridViewMailList.MultiSelect = true;
				this.dataGridViewMailList.Name = "dataGridViewMailList";
				this.dataGridViewMailList.ReadOnly = true;
				this.dataGridViewMailList.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
				this.dataGridViewMailList.RowHeadersVisible = false;
				this.dataGridViewMailList.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.AutoSizeToAllHeaders;
				dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.TopLeft;
				dataGridViewCellStyle6.BackColor = System.Drawing.Color.WhiteSmoke;
				dataGridViewCellStyle6.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
				this.dataGridViewMailList.RowsDefaultCellStyle = dataGridViewCellStyle6;
				this.dataGridViewMailList.RowTemplate.ReadOnly = true;
				this.dataGridViewMailList.RowTemplate.Resizable = System.Windows.Forms.DataGridViewTriState.False;
				this.dataGridViewMailList.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
				this.dataGridViewMailList.ShowCellErrors = false;
				this.dataGridViewMailList.ShowCellToolTips = false;
				this.dataGridViewMailList.ShowEditingIcon = false;
				this.dataGridViewMailList.ShowRowErrors = false;
				this.dataGridViewMailList.Size = new System.Drawing.Size(845, 247);
				this.dataGridViewMailList.TabIndex = 0;
				this.dataGridViewMailList.Tag = "Check mail";
				this.dataGridViewMailList.VirtualMode = true;
				this.dataGridViewMailList.ColumnHeaderMouseDoubleClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dataGridViewMailList_ColumnHeaderMouseDoubleClick);
				// A single click on a column header runs the same handler as a double click.
				this.dataGridViewMailList.ColumnHeaderMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dataGridViewMailList_ColumnHeaderMouseDoubleClick);
				this.dataGridViewMailList.CellValueNeeded += new System.Windows.Forms.DataGridViewCellValueEventHandler(this.dataGridViewMailList_CellValueNeeded);
				this.dataGridViewMailList.RowsAdded += new System.Windows.Forms.DataGridViewRowsAddedEventHandler(this.dataGridViewMailList_RowsAdded);
				this.dataGridViewMailList.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.dataGridViewMailList_DataError);
				this.dataGridViewMailList.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dataGridViewMailList_KeyDown);
				this.dataGridViewMailList.CellEnter+=cellClickEvent;
				this.dataGridViewMailList.SelectionChanged += new System.EventHandler(this.dataGridViewMailList_SelectionChanged);
				this.dataGridViewMailList.ColumnWidthChanged+=new System.Windows.Forms.DataGridViewColumnEventHandler(dataGridViewMailList_ColumnWidthChanged);
			} catch (System.Exception) {
				
			}
		}	
		
		void MainWindow_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			
			
		}
		
		/// <summary>
		/// Runs once per pause in typing because it stops its own timer first. Empty search text
		/// clears the reading pane and restores the full message set through useAllEmailContext
		/// before refreshing. Other text clears the pane and starts findInMailThr on a separate
		/// thread with below-normal priority.
		/// </summary>
		void timerFindInToc_Tick(object sender, EventArgs e)
		{
			
			timerFindInToc.Stop();
			if (toolStripTextBoxSearch.Text.Length==0) {
				webBrowserShowMailMultiPart.AllowNavigation=true;
				webBrowserShowMailMultiPart.DocumentText="";
				toolStripLabelSubject.Text="";
				toolStripLabelFrom.Text="";
				toolStripLabelTo.Text="";
				toolStripLabelDate.Text="";
				toolStripPJList.Items.Clear();
				toolStripContainerEmail.BottomToolStripPanelVisible=false;
				curMbox.useAllEmailContext() ;
				refreshCurrentView();
				toolStripTextBoxSearch.Text="";
				
			} else if (toolStripTextBoxSearch.Text.Length>0)
			{
				webBrowserShowMailMultiPart.AllowNavigation=true;
				webBrowserShowMailMultiPart.DocumentText="";
				toolStripLabelSubject.Text="";
				toolStripLabelFrom.Text="";
				toolStripLabelTo.Text="";
				toolStripLabelDate.Text="";
				toolStripPJList.Items.Clear();
				toolStripContainerEmail.BottomToolStripPanelVisible=false;
				// on lance la recherche en tache de fond
				System.Threading.Thread t=new System.Threading.Thread(new System.Threading.ParameterizedThreadStart(findInMailThr));
				// The text is read on the UI thread and passed as the thread argument, so the
				// search thread does not read the text box itself.
				string str=toolStripTextBoxSearch.Text;
				FrmWait frm1=new FrmWait();
				// The form is kept in waitFrm so it can still be reached after this method
				// returns.
				waitFrm=frm1;
				frm1.Show();
				waitFrm.setText("Recherche en cours");
				waitFrm.playWithProgressBar();
				t.Name="Thread de recherche";
				t.Priority=System.Threading.ThreadPriority.BelowNormal;
				t.Start(str);
				// je ne peux pas utiliser de join car je copie une datagridview
				
			}
			
		}
		
		
		void rechercheRapToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			// Only sets fastSearch; no search is started here.
			fastSearch=true;
		}
		void rerchercheCompleteToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			MessageBox.Show("Attention la recherche dans le corps du message peut prendre quelques minutes");
			// Full search only clears fastSearch after the warning is shown; no search starts
			// here.
			this.fastSearch=false;
		}
		/// <summary>
		/// Stops the browser on the UI thread. From another thread it posts itself with BeginInvoke
		/// and returns at once, without waiting for the stop to happen.
		/// </summary>
		private void stopBrowser()
		{
			object[] o=new object[0];
			if (this.InvokeRequired) {
				stopBrowserHandler d=new stopBrowserHandler(stopBrowser);
				
				try
				{
					BeginInvoke(d,o);
					return;
				}
				catch(System.Threading.ThreadAbortException)
				{
					Console.WriteLine(" abort ");
					return;
				}
				catch(System.Threading.ThreadInterruptedException)
				{
					Console.WriteLine(" ThreadInterruptedException ");
					return;
				}
			}
			webBrowserShowMailMultiPart.Stop();
		}
		void webBrowserShowMailMultiPart_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
		{
			// Navigation is turned off once a document has loaded. Code that loads new content
			// first sets AllowNavigation back to true, as timerFindInToc_Tick does.
			webBrowserShowMailMultiPart.AllowNavigation=false;
			webBrowserOK=true;
		}
		
		/// <summary>
		/// Spreads the space left in the display rectangle evenly over the columns other than the
		/// one that was resized. For example, a width of 900 with columns summing to 850 over 10
		/// columns gives reste 50 and interWidth 5, so each of the other 9 columns grows by 5. A
		/// negative reste shrinks them instead.
		/// </summary>
		void dataGridViewMailList_ColumnWidthChanged(object sender, DataGridViewColumnEventArgs e)
		{
			try {
				// The handler detaches itself because each width change below would otherwise
				// raise this event again. Removing a new delegate works because delegates compare
				// equal by target and method.
				dataGridViewMailList.ColumnWidthChanged-=new DataGridViewColumnEventHandler(dataGridViewMailList_ColumnWidthChanged);
				int allWith=0;
				int interWidth=0;
				Rectangle r=dataGridViewMailList.DisplayRectangle;
				int reste=0;
				DataGridViewColumn c=e.Column;
				foreach(DataGridViewColumn g in dataGridViewMailList.Columns) {
					allWith=g.Width+allWith;
				}
				// on raméne les colonnes a la taille du panel parent
				reste=r.Width-allWith;
				// Integer division truncates toward zero, so a reste of 47 over 10 columns gives 4
				// per column and leaves 7 pixels unassigned.
				interWidth=reste/dataGridViewMailList.Columns.Count;
				
				foreach(DataGridViewColumn g in dataGridViewMailList.Columns) {
					if (string.Compare(g.Name,c.Name)!=0) {
						g.Width+=interWidth;
					}
				}
			} catch (System.Exception) {
			} finally {
				// largeur refusée ou non : le gestionnaire est remis
				dataGridViewMailList.ColumnWidthChanged+=new DataGridViewColumnEventHandler(dataGridViewMailList_ColumnWidthChanged);
			}
		}
		void splitContainerMainView_SplitterMoved(object sender, SplitterEventArgs e)
		{
			// Moving the main splitter re-runs the window's resize layout.
			MainWindow_Resize(null,null);
		}
		void aProposToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			new FrmAbout();
		}
		void aideToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			try {
				Process p=new Process();
				// The PDF path is doc/Doc_LannevioV3.pdf, relative to the folder of the running
				// assembly.
				ProcessStartInfo info=new ProcessStartInfo(Path.Combine(Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location),"doc","Doc_LannevioV3.pdf"));
				// UseShellExecute opens the PDF with whatever program is associated with that file
				// type; any failure only shows a message.
				info.UseShellExecute=true;
				info.CreateNoWindow=true;
				p.StartInfo=info;
				p.Start();
			} catch (System.Exception) {
				Visible=false;
				MessageBox.Show("Impossible d'ouvrir le fichier d'aide");
				Visible=true;
			}
		}
		/// <summary>
		/// Saves the raw content of the message in curMailContainer to a .eml file the user
		/// chooses. The subject, passed through cleanFileName, is the default name, so subject
		/// "Résultats" suggests Résultats.eml. Any failure outside the file creation shows a
		/// generic error.
		/// </summary>
		void ExporterMessageEml_click(object sender, System.EventArgs e)
		{
			SaveFileDialog d;
			string defaultName=null;
			StringBuilder path;
			StreamWriter s=null;
			StringBuilder s2;
			EmailWrapper m;
			string content=null;
			string id=null;
			try
			{
				
				curMailContainer.getIDUnique(ref id);
				m=curMbox .getMailOriginFromUniqueID(id);
				m.getSubject(ref defaultName);
				defaultName=cleanFileName(defaultName);
				d=new SaveFileDialog();
				d.Filter = "Message EML | *.eml";
				s2=new StringBuilder();
				s2.AppendFormat("Séléctionez le dossier pour enregistrer le Message \"{0}\" ",defaultName);
				d.Title = s2.ToString();
				d.FileName =string.Format("{0}.eml",defaultName);
				d.ValidateNames=true;
				if (d.ShowDialog()!=DialogResult.OK)
				{
					
					return;
				}
				path=new StringBuilder();
				// The format has a single placeholder, so path is exactly the file name chosen in
				// the dialog.
				path.AppendFormat("{0}",d.FileName,defaultName);
				m.getMailContent(ref content);
				
				try
				{
					// Code page 28591 is ISO-8859-1, and passing false overwrites an existing file
					// instead of appending to it.
					s=new StreamWriter(path.ToString(),false,Encoding.GetEncoding(28591));
					
				}
				catch (System.IO.IOException)
				{
					// Only an IOException while opening the file gets this message naming the
					// path; other exceptions reach the outer handler.
					Visible=false;
					MessageBox.Show(string.Format("Impossible de créer le fichier {0}",path.ToString()));
					Visible=true;
					return;
				}
				s.Write(content);
				s.Close();
			}
			catch (System.Exception)
			{
				Visible=false;
				MessageBox.Show("Erreur lors de la sauvegarde du message ");
				Visible=true;
			}
		}
		
		void toolStripContainerEmail_TopToolStripPanel_Click(object sender,EventArgs e)
		{
			
		}
		
		/// <summary>
		/// Sets the status label text and shows the bottom tool strip panel. From another thread it
		/// posts itself with BeginInvoke and waits at most 1000 ms for the UI thread to run it. It
		/// returns when that time runs out, whether or not the update has happened.
		/// </summary>
		public void changeStatusBarText(string s)
		{
			if (this.InvokeRequired)
			{
				ChangeStatusTextHandler dychangeStatusBarText = new ChangeStatusTextHandler(changeStatusBarText);
				object[] args = new object[1];
				args[0] = s;
				try
				{
					BeginInvoke(dychangeStatusBarText,args).AsyncWaitHandle.WaitOne(1000,true);
				}
				catch(System.Threading.ThreadAbortException)
				{
					// If the calling thread is aborted or interrupted during the wait, this only
					// writes to the console and returns.
					Console.WriteLine(" abort ");
					return;
				}
				catch(System.Threading.ThreadInterruptedException)
				{
					Console.WriteLine(" ThreadInterruptedException ");
					return;
				}
			}
			else
			{
				toolStripStatusLabelActionRetrieveMail.Text=s;
				toolStripContainerMainContainer.BottomToolStripPanel.Show();
			}
		}
	}
}
