namespace LannevioV3
{
    using System;
    using System.Windows.Forms;

    /// <summary>
    /// Window class which contains all controls
    /// </summary>
    public partial class MainWindow : Form
    {
        /// <remarks>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </remarks>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainWindow));
            System.Windows.Forms.TreeNode treeNode3 = new System.Windows.Forms.TreeNode("Boites aux lettres");
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.fichierToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.createNewBalToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemCheckMail = new System.Windows.Forms.ToolStripMenuItem();
            this.importerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.messageDeLannevioV1ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.messageTexteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.messagesEMLChiffresToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exporterToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.auFormatEMLToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.chercherUneMiseÀJourToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.quitterToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.editionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.couperToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.copierToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.collerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.selectionnerToutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.messageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.nouveauMessageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.repondreToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.transmettreToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exporterToolStripMenuItemExportMsg = new System.Windows.Forms.ToolStripMenuItem();
            this.retraiterToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.imprimmerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.marquerCommeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.luToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.nonLuToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.menuDeplacerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.outilsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.optionsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.importationAnnuaireToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ImporterAnnuEnLigneToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ImportationAnnuaireAPartirDunFichierToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.carnetDadresseToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.lancerUnAutoTestToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.reconstruireUneBoiteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.journalDesÉchangesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItempChangerSecurityParam = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.aideToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.aProposToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deplacerVersToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.BottomToolStripPanel = new System.Windows.Forms.ToolStripPanel();
            this.TopToolStripPanel = new System.Windows.Forms.ToolStripPanel();
            this.RightToolStripPanel = new System.Windows.Forms.ToolStripPanel();
            this.LeftToolStripPanel = new System.Windows.Forms.ToolStripPanel();
            this.ContentPanel = new System.Windows.Forms.ToolStripContentPanel();
            this.contextMenuStripDataGridView = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.répondreToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.transmettreToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.supprimerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.retraiterToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.exporterToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.SendAgainToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStripWebBrowser = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.sToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.copierToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStripTreeViewMbox = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.créerUneNouvelleBoiteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.supprimerToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.imageListTreeVeiwMbox = new System.Windows.Forms.ImageList(this.components);
            this.toolStripMailAction = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonCheckMail = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonSupprimer = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonNewMail = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonReply = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonForward = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonReInit = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonExporter = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonExporter_multiple = new System.Windows.Forms.ToolStripDropDownButton();
            this.exportAsBiologieToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ExportAsAutreToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exportAllPJToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripButtonPrint = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonAddressBook = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonCut = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonCopy = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonPaste = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripDropDownButtonSearchType = new System.Windows.Forms.ToolStripDropDownButton();
            this.rechercheRapToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.rerchercheCompleteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
            this.toolStripTextBoxSearch = new System.Windows.Forms.ToolStripTextBox();
            this.toolStripButtonAnnulerRechercher = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonOptions = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonAutoTest = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonJournalEchange = new System.Windows.Forms.ToolStripButton();
            this.popControl = new nsoftware.IPWorksSSL.Pops(this.components);
            this.imageListIconPJ = new System.Windows.Forms.ImageList(this.components);
            this.imageListEtatEmail = new System.Windows.Forms.ImageList(this.components);
            this.toolStripLabel2 = new System.Windows.Forms.ToolStripLabel();
            this.toolStripLabel3 = new System.Windows.Forms.ToolStripLabel();
            this.toolStripLabel4 = new System.Windows.Forms.ToolStripLabel();
            this.toolStripLabel5 = new System.Windows.Forms.ToolStripLabel();
            this.toolStripContainerMainContainer = new System.Windows.Forms.ToolStripContainer();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabelTxtDone = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabelActionRetrieveMail = new System.Windows.Forms.ToolStripStatusLabel();
            this.splitContainerMainView = new System.Windows.Forms.SplitContainer();
            this.treeViewMboxList = new System.Windows.Forms.TreeView();
            this.splitContainerMailList = new System.Windows.Forms.SplitContainer();
            this.dataGridViewMailList = new System.Windows.Forms.DataGridView();
            this.Etat = new System.Windows.Forms.DataGridViewImageColumn();
            this.Date = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.from = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.subject = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.nomPatient = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.prenomPatient = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.type = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.sign = new System.Windows.Forms.DataGridViewImageColumn();
            this.size = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.pj = new System.Windows.Forms.DataGridViewImageColumn();
            this.panelMailMultiPart = new System.Windows.Forms.Panel();
            this.toolStripContainerEmail = new System.Windows.Forms.ToolStripContainer();
            this.toolStripInfoPJ = new System.Windows.Forms.ToolStrip();
            this.toolStripLabel6 = new System.Windows.Forms.ToolStripLabel();
            this.toolStripPJList = new System.Windows.Forms.ToolStrip();
            this.webBrowserShowMailMultiPart = new System.Windows.Forms.WebBrowser();
            this.toolStripLabelInfoMail = new System.Windows.Forms.ToolStrip();
            this.toolStripLabel10 = new System.Windows.Forms.ToolStripLabel();
            this.toolStripLabel11 = new System.Windows.Forms.ToolStripLabel();
            this.toolStripLabel12 = new System.Windows.Forms.ToolStripLabel();
            this.toolStripLabel13 = new System.Windows.Forms.ToolStripLabel();
            this.toolStripLabelInfoMailValue = new System.Windows.Forms.ToolStrip();
            this.toolStripLabelSubject = new System.Windows.Forms.ToolStripLabel();
            this.toolStripLabelFrom = new System.Windows.Forms.ToolStripLabel();
            this.toolStripLabelTo = new System.Windows.Forms.ToolStripLabel();
            this.toolStripLabelDate = new System.Windows.Forms.ToolStripLabel();
            this.toolStripInfoTypeEmail = new System.Windows.Forms.ToolStrip();
            this.toolStripLabelInfoSignaure = new System.Windows.Forms.ToolStripLabel();
            this.toolStripLabelTypeSecuEmail = new System.Windows.Forms.ToolStripLabel();
            this.toolStripLabelTailleEmail = new System.Windows.Forms.ToolStripLabel();
            this.timerAutoCheckMail = new System.Windows.Forms.Timer(this.components);
            this.notifyIconLannevio = new System.Windows.Forms.NotifyIcon(this.components);
            this.contextMenuStripNotifyLannevio = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.afficherToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.releverLeCourrierToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.nouveauMessageToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.fermerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.timerFindInToc = new System.Windows.Forms.Timer(this.components);
            this.helpProvider = new System.Windows.Forms.HelpProvider();
            this.imageListSignIcon = new System.Windows.Forms.ImageList(this.components);
            this.menuStrip1.SuspendLayout();
            this.contextMenuStripDataGridView.SuspendLayout();
            this.contextMenuStripWebBrowser.SuspendLayout();
            this.contextMenuStripTreeViewMbox.SuspendLayout();
            this.toolStripMailAction.SuspendLayout();
            this.toolStripContainerMainContainer.BottomToolStripPanel.SuspendLayout();
            this.toolStripContainerMainContainer.ContentPanel.SuspendLayout();
            this.toolStripContainerMainContainer.TopToolStripPanel.SuspendLayout();
            this.toolStripContainerMainContainer.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.splitContainerMainView.Panel1.SuspendLayout();
            this.splitContainerMainView.Panel2.SuspendLayout();
            this.splitContainerMainView.SuspendLayout();
            this.splitContainerMailList.Panel1.SuspendLayout();
            this.splitContainerMailList.Panel2.SuspendLayout();
            this.splitContainerMailList.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewMailList)).BeginInit();
            this.panelMailMultiPart.SuspendLayout();
            this.toolStripContainerEmail.BottomToolStripPanel.SuspendLayout();
            this.toolStripContainerEmail.ContentPanel.SuspendLayout();
            this.toolStripContainerEmail.TopToolStripPanel.SuspendLayout();
            this.toolStripContainerEmail.SuspendLayout();
            this.toolStripInfoPJ.SuspendLayout();
            this.toolStripLabelInfoMail.SuspendLayout();
            this.toolStripLabelInfoMailValue.SuspendLayout();
            this.toolStripInfoTypeEmail.SuspendLayout();
            this.contextMenuStripNotifyLannevio.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fichierToolStripMenuItem,
            this.editionToolStripMenuItem,
            this.messageToolStripMenuItem,
            this.outilsToolStripMenuItem,
            this.toolStripMenuItem1});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
            this.menuStrip1.Size = new System.Drawing.Size(1150, 24);
            this.menuStrip1.TabIndex = 0;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // fichierToolStripMenuItem
            // 
            this.fichierToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.createNewBalToolStripMenuItem,
            this.ToolStripMenuItemCheckMail,
            this.importerToolStripMenuItem,
            this.exporterToolStripMenuItem1,
            this.chercherUneMiseÀJourToolStripMenuItem,
            this.quitterToolStripMenuItem});
            this.fichierToolStripMenuItem.Name = "fichierToolStripMenuItem";
            this.fichierToolStripMenuItem.Size = new System.Drawing.Size(54, 20);
            this.fichierToolStripMenuItem.Text = "Fichier";
            this.fichierToolStripMenuItem.Click += new System.EventHandler(this.fichierToolStripMenuItem_Click);
            // 
            // createNewBalToolStripMenuItem
            // 
            this.createNewBalToolStripMenuItem.Name = "createNewBalToolStripMenuItem";
            this.createNewBalToolStripMenuItem.Size = new System.Drawing.Size(206, 22);
            this.createNewBalToolStripMenuItem.Text = "Créer une nouvelle boite";
            this.createNewBalToolStripMenuItem.Click += new System.EventHandler(this.createNewBalToolStripMenuItem_Click);
            // 
            // ToolStripMenuItemCheckMail
            // 
            this.ToolStripMenuItemCheckMail.Name = "ToolStripMenuItemCheckMail";
            this.ToolStripMenuItemCheckMail.Size = new System.Drawing.Size(206, 22);
            this.ToolStripMenuItemCheckMail.Text = "Relever le courrier";
            this.ToolStripMenuItemCheckMail.Click += new System.EventHandler(this.reToolStripMenuItemCheckMail_Click);
            // 
            // importerToolStripMenuItem
            // 
            this.importerToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.messageDeLannevioV1ToolStripMenuItem,
            this.messageTexteToolStripMenuItem,
            this.messagesEMLChiffresToolStripMenuItem});
            this.importerToolStripMenuItem.Name = "importerToolStripMenuItem";
            this.importerToolStripMenuItem.Size = new System.Drawing.Size(206, 22);
            this.importerToolStripMenuItem.Text = "Importer";
            // 
            // messageDeLannevioV1ToolStripMenuItem
            // 
            this.messageDeLannevioV1ToolStripMenuItem.Name = "messageDeLannevioV1ToolStripMenuItem";
            this.messageDeLannevioV1ToolStripMenuItem.Size = new System.Drawing.Size(198, 22);
            this.messageDeLannevioV1ToolStripMenuItem.Text = "Messages de LannevioV1";
            this.messageDeLannevioV1ToolStripMenuItem.Click += new System.EventHandler(this.messageDeLannevioV1ToolStripMenuItem_Click);
            // 
            // messageTexteToolStripMenuItem
            // 
            this.messageTexteToolStripMenuItem.Name = "messageTexteToolStripMenuItem";
            this.messageTexteToolStripMenuItem.Size = new System.Drawing.Size(198, 22);
            this.messageTexteToolStripMenuItem.Text = "Messages EML";
            this.messageTexteToolStripMenuItem.Click += new System.EventHandler(this.messageTexteToolStripMenuItem_Click);
            // 
            // messagesEMLChiffresToolStripMenuItem
            // 
            this.messagesEMLChiffresToolStripMenuItem.Name = "messagesEMLChiffresToolStripMenuItem";
            this.messagesEMLChiffresToolStripMenuItem.Size = new System.Drawing.Size(198, 22);
            this.messagesEMLChiffresToolStripMenuItem.Text = "Messages EML Chiffrés";
            this.messagesEMLChiffresToolStripMenuItem.Click += new System.EventHandler(this.messagesEMLChiffresToolStripMenuItem_Click);
            // 
            // exporterToolStripMenuItem1
            // 
            this.exporterToolStripMenuItem1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.auFormatEMLToolStripMenuItem});
            this.exporterToolStripMenuItem1.Name = "exporterToolStripMenuItem1";
            this.exporterToolStripMenuItem1.Size = new System.Drawing.Size(206, 22);
            this.exporterToolStripMenuItem1.Text = "Exporter";
            // 
            // auFormatEMLToolStripMenuItem
            // 
            this.auFormatEMLToolStripMenuItem.Name = "auFormatEMLToolStripMenuItem";
            this.auFormatEMLToolStripMenuItem.Size = new System.Drawing.Size(154, 22);
            this.auFormatEMLToolStripMenuItem.Text = "Au format EML";
            this.auFormatEMLToolStripMenuItem.Click += new System.EventHandler(this.ExporterMessageEml_click);
            // 
            // chercherUneMiseÀJourToolStripMenuItem
            // 
            this.chercherUneMiseÀJourToolStripMenuItem.Name = "chercherUneMiseÀJourToolStripMenuItem";
            this.chercherUneMiseÀJourToolStripMenuItem.Size = new System.Drawing.Size(206, 22);
            this.chercherUneMiseÀJourToolStripMenuItem.Text = "Chercher une mise à jour";
            this.chercherUneMiseÀJourToolStripMenuItem.Click += new System.EventHandler(this.chercherUneMiseÀJourToolStripMenuItem_Click);
            // 
            // quitterToolStripMenuItem
            // 
            this.quitterToolStripMenuItem.Name = "quitterToolStripMenuItem";
            this.quitterToolStripMenuItem.Size = new System.Drawing.Size(206, 22);
            this.quitterToolStripMenuItem.Text = "&Quitter";
            this.quitterToolStripMenuItem.Click += new System.EventHandler(this.quitterToolStripMenuItem_Click);
            // 
            // editionToolStripMenuItem
            // 
            this.editionToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.couperToolStripMenuItem,
            this.copierToolStripMenuItem,
            this.collerToolStripMenuItem,
            this.selectionnerToutToolStripMenuItem});
            this.editionToolStripMenuItem.Name = "editionToolStripMenuItem";
            this.editionToolStripMenuItem.Size = new System.Drawing.Size(56, 20);
            this.editionToolStripMenuItem.Text = "Edition";
            // 
            // couperToolStripMenuItem
            // 
            this.couperToolStripMenuItem.Name = "couperToolStripMenuItem";
            this.couperToolStripMenuItem.Size = new System.Drawing.Size(167, 22);
            this.couperToolStripMenuItem.Text = "Couper";
            this.couperToolStripMenuItem.Click += new System.EventHandler(this.couperToolStripMenuItem_Click);
            // 
            // copierToolStripMenuItem
            // 
            this.copierToolStripMenuItem.Name = "copierToolStripMenuItem";
            this.copierToolStripMenuItem.Size = new System.Drawing.Size(167, 22);
            this.copierToolStripMenuItem.Text = "Copier";
            this.copierToolStripMenuItem.Click += new System.EventHandler(this.copierToolStripMenuItem_Click);
            // 
            // collerToolStripMenuItem
            // 
            this.collerToolStripMenuItem.Name = "collerToolStripMenuItem";
            this.collerToolStripMenuItem.Size = new System.Drawing.Size(167, 22);
            this.collerToolStripMenuItem.Text = "Coller";
            this.collerToolStripMenuItem.Click += new System.EventHandler(this.collerToolStripMenuItem_Click);
            // 
            // selectionnerToutToolStripMenuItem
            // 
            this.selectionnerToutToolStripMenuItem.Name = "selectionnerToutToolStripMenuItem";
            this.selectionnerToutToolStripMenuItem.Size = new System.Drawing.Size(167, 22);
            this.selectionnerToutToolStripMenuItem.Text = "Sélectionner Tout";
            this.selectionnerToutToolStripMenuItem.Click += new System.EventHandler(this.selectionnerToutToolStripMenuItem_Click);
            // 
            // messageToolStripMenuItem
            // 
            this.messageToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.nouveauMessageToolStripMenuItem,
            this.repondreToolStripMenuItem,
            this.transmettreToolStripMenuItem,
            this.exporterToolStripMenuItemExportMsg,
            this.retraiterToolStripMenuItem,
            this.imprimmerToolStripMenuItem,
            this.marquerCommeToolStripMenuItem,
            this.menuDeplacerToolStripMenuItem});
            this.messageToolStripMenuItem.Name = "messageToolStripMenuItem";
            this.messageToolStripMenuItem.Size = new System.Drawing.Size(65, 20);
            this.messageToolStripMenuItem.Text = "Message";
            // 
            // nouveauMessageToolStripMenuItem
            // 
            this.nouveauMessageToolStripMenuItem.Name = "nouveauMessageToolStripMenuItem";
            this.nouveauMessageToolStripMenuItem.Size = new System.Drawing.Size(171, 22);
            this.nouveauMessageToolStripMenuItem.Text = "Nouveau message";
            this.nouveauMessageToolStripMenuItem.Click += new System.EventHandler(this.nouveauMessageToolStripMenuItem_Click);
            // 
            // repondreToolStripMenuItem
            // 
            this.repondreToolStripMenuItem.Name = "repondreToolStripMenuItem";
            this.repondreToolStripMenuItem.Size = new System.Drawing.Size(171, 22);
            this.repondreToolStripMenuItem.Text = "Répondre";
            this.repondreToolStripMenuItem.Click += new System.EventHandler(this.répondreToolStripMenuItem_Click);
            // 
            // transmettreToolStripMenuItem
            // 
            this.transmettreToolStripMenuItem.Name = "transmettreToolStripMenuItem";
            this.transmettreToolStripMenuItem.Size = new System.Drawing.Size(171, 22);
            this.transmettreToolStripMenuItem.Text = "Transmettre";
            this.transmettreToolStripMenuItem.Click += new System.EventHandler(this.transToolStripMenuItem_Click);
            // 
            // exporterToolStripMenuItemExportMsg
            // 
            this.exporterToolStripMenuItemExportMsg.Name = "exporterToolStripMenuItemExportMsg";
            this.exporterToolStripMenuItemExportMsg.Size = new System.Drawing.Size(171, 22);
            this.exporterToolStripMenuItemExportMsg.Text = "Exporter";
            this.exporterToolStripMenuItemExportMsg.Click += new System.EventHandler(this.exporterToolStripMenuItemExportMsg_Click);
            // 
            // retraiterToolStripMenuItem
            // 
            this.retraiterToolStripMenuItem.Name = "retraiterToolStripMenuItem";
            this.retraiterToolStripMenuItem.Size = new System.Drawing.Size(171, 22);
            this.retraiterToolStripMenuItem.Text = "Retraiter";
            this.retraiterToolStripMenuItem.Click += new System.EventHandler(this.retraiterToolStripMenuItem_Click);
            // 
            // imprimmerToolStripMenuItem
            // 
            this.imprimmerToolStripMenuItem.Name = "imprimmerToolStripMenuItem";
            this.imprimmerToolStripMenuItem.Size = new System.Drawing.Size(171, 22);
            this.imprimmerToolStripMenuItem.Text = "Imprimer";
            this.imprimmerToolStripMenuItem.Click += new System.EventHandler(this.imprimmerToolStripMenuItem_Click);
            // 
            // marquerCommeToolStripMenuItem
            // 
            this.marquerCommeToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.luToolStripMenuItem,
            this.nonLuToolStripMenuItem});
            this.marquerCommeToolStripMenuItem.Name = "marquerCommeToolStripMenuItem";
            this.marquerCommeToolStripMenuItem.Size = new System.Drawing.Size(171, 22);
            this.marquerCommeToolStripMenuItem.Text = "Marquer comme";
            // 
            // luToolStripMenuItem
            // 
            this.luToolStripMenuItem.Name = "luToolStripMenuItem";
            this.luToolStripMenuItem.Size = new System.Drawing.Size(110, 22);
            this.luToolStripMenuItem.Text = "Lu";
            this.luToolStripMenuItem.Click += new System.EventHandler(this.luToolStripMenuItem_Click);
            // 
            // nonLuToolStripMenuItem
            // 
            this.nonLuToolStripMenuItem.Name = "nonLuToolStripMenuItem";
            this.nonLuToolStripMenuItem.Size = new System.Drawing.Size(110, 22);
            this.nonLuToolStripMenuItem.Text = "Non lu";
            this.nonLuToolStripMenuItem.Click += new System.EventHandler(this.nonLuToolStripMenuItem_Click);
            // 
            // menuDeplacerToolStripMenuItem
            // 
            this.menuDeplacerToolStripMenuItem.Name = "menuDeplacerToolStripMenuItem";
            this.menuDeplacerToolStripMenuItem.Size = new System.Drawing.Size(171, 22);
            this.menuDeplacerToolStripMenuItem.Text = "Déplacer dans ";
            // 
            // outilsToolStripMenuItem
            // 
            this.outilsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.optionsToolStripMenuItem,
            this.importationAnnuaireToolStripMenuItem,
            this.carnetDadresseToolStripMenuItem,
            this.lancerUnAutoTestToolStripMenuItem,
            this.reconstruireUneBoiteToolStripMenuItem,
            this.journalDesÉchangesToolStripMenuItem,
            this.MenuItempChangerSecurityParam});
            this.outilsToolStripMenuItem.Name = "outilsToolStripMenuItem";
            this.outilsToolStripMenuItem.Size = new System.Drawing.Size(50, 20);
            this.outilsToolStripMenuItem.Text = "Outils";
            this.outilsToolStripMenuItem.Click += new System.EventHandler(this.outilsToolStripMenuItem_Click);
            // 
            // optionsToolStripMenuItem
            // 
            this.optionsToolStripMenuItem.Name = "optionsToolStripMenuItem";
            this.optionsToolStripMenuItem.Size = new System.Drawing.Size(258, 22);
            this.optionsToolStripMenuItem.Text = "&Options";
            this.optionsToolStripMenuItem.Click += new System.EventHandler(this.optionsToolStripMenuItem_Click);
            // 
            // importationAnnuaireToolStripMenuItem
            // 
            this.importationAnnuaireToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ImporterAnnuEnLigneToolStripMenuItem,
            this.ImportationAnnuaireAPartirDunFichierToolStripMenuItem});
            this.importationAnnuaireToolStripMenuItem.Name = "importationAnnuaireToolStripMenuItem";
            this.importationAnnuaireToolStripMenuItem.Size = new System.Drawing.Size(258, 22);
            this.importationAnnuaireToolStripMenuItem.Text = "Importation Annuaire";
            // 
            // ImporterAnnuEnLigneToolStripMenuItem
            // 
            this.ImporterAnnuEnLigneToolStripMenuItem.Name = "ImporterAnnuEnLigneToolStripMenuItem";
            this.ImporterAnnuEnLigneToolStripMenuItem.Size = new System.Drawing.Size(176, 22);
            this.ImporterAnnuEnLigneToolStripMenuItem.Text = "En ligne";
            this.ImporterAnnuEnLigneToolStripMenuItem.Click += new System.EventHandler(this.importationAnnuaireEnLigneToolStripMenuItem_Click);
            // 
            // ImportationAnnuaireAPartirDunFichierToolStripMenuItem
            // 
            this.ImportationAnnuaireAPartirDunFichierToolStripMenuItem.Name = "ImportationAnnuaireAPartirDunFichierToolStripMenuItem";
            this.ImportationAnnuaireAPartirDunFichierToolStripMenuItem.Size = new System.Drawing.Size(176, 22);
            this.ImportationAnnuaireAPartirDunFichierToolStripMenuItem.Text = "A partir d\'un fichier";
            this.ImportationAnnuaireAPartirDunFichierToolStripMenuItem.Click += new System.EventHandler(this.ImportationAnnuaireAPartirDunFichierToolStripMenuItem_Click);
            // 
            // carnetDadresseToolStripMenuItem
            // 
            this.carnetDadresseToolStripMenuItem.Name = "carnetDadresseToolStripMenuItem";
            this.carnetDadresseToolStripMenuItem.Size = new System.Drawing.Size(258, 22);
            this.carnetDadresseToolStripMenuItem.Text = "Carnet d\'adresses";
            this.carnetDadresseToolStripMenuItem.Click += new System.EventHandler(this.carnetDadresseToolStripMenuItem_Click);
            // 
            // lancerUnAutoTestToolStripMenuItem
            // 
            this.lancerUnAutoTestToolStripMenuItem.Name = "lancerUnAutoTestToolStripMenuItem";
            this.lancerUnAutoTestToolStripMenuItem.Size = new System.Drawing.Size(258, 22);
            this.lancerUnAutoTestToolStripMenuItem.Text = "Auto test";
            this.lancerUnAutoTestToolStripMenuItem.Click += new System.EventHandler(this.lancerUnAutoTestToolStripMenuItem_Click);
            // 
            // reconstruireUneBoiteToolStripMenuItem
            // 
            this.reconstruireUneBoiteToolStripMenuItem.Name = "reconstruireUneBoiteToolStripMenuItem";
            this.reconstruireUneBoiteToolStripMenuItem.Size = new System.Drawing.Size(258, 22);
            this.reconstruireUneBoiteToolStripMenuItem.Text = "Reconstruire une Boite";
            this.reconstruireUneBoiteToolStripMenuItem.Visible = false;
            this.reconstruireUneBoiteToolStripMenuItem.Click += new System.EventHandler(this.reconstruireUneBoiteToolStripMenuItem_Click);
            // 
            // journalDesÉchangesToolStripMenuItem
            // 
            this.journalDesÉchangesToolStripMenuItem.Name = "journalDesÉchangesToolStripMenuItem";
            this.journalDesÉchangesToolStripMenuItem.Size = new System.Drawing.Size(258, 22);
            this.journalDesÉchangesToolStripMenuItem.Text = "Journal des échanges";
            this.journalDesÉchangesToolStripMenuItem.Click += new System.EventHandler(this.journalDesÉchangesToolStripMenuItem_Click);
            // 
            // MenuItempChangerSecurityParam
            // 
            this.MenuItempChangerSecurityParam.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.MenuItempChangerSecurityParam.Name = "MenuItempChangerSecurityParam";
            this.MenuItempChangerSecurityParam.Size = new System.Drawing.Size(258, 22);
            this.MenuItempChangerSecurityParam.Text = "Changer les paramètres de sécurité";
            this.MenuItempChangerSecurityParam.Click += new System.EventHandler(this.MenuItempChangerSecurityParam_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.aideToolStripMenuItem,
            this.aProposToolStripMenuItem});
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(24, 20);
            this.toolStripMenuItem1.Text = "?";
            // 
            // aideToolStripMenuItem
            // 
            this.aideToolStripMenuItem.Name = "aideToolStripMenuItem";
            this.aideToolStripMenuItem.Size = new System.Drawing.Size(122, 22);
            this.aideToolStripMenuItem.Text = "Aide";
            this.aideToolStripMenuItem.Click += new System.EventHandler(this.aideToolStripMenuItem_Click);
            // 
            // aProposToolStripMenuItem
            // 
            this.aProposToolStripMenuItem.Name = "aProposToolStripMenuItem";
            this.aProposToolStripMenuItem.Size = new System.Drawing.Size(122, 22);
            this.aProposToolStripMenuItem.Text = "A propos";
            this.aProposToolStripMenuItem.Click += new System.EventHandler(this.aProposToolStripMenuItem_Click);
            // 
            // deplacerVersToolStripMenuItem
            // 
            this.deplacerVersToolStripMenuItem.Name = "deplacerVersToolStripMenuItem";
            this.deplacerVersToolStripMenuItem.Size = new System.Drawing.Size(174, 22);
            this.deplacerVersToolStripMenuItem.Text = "Deplacer dans";
            // 
            // BottomToolStripPanel
            // 
            this.BottomToolStripPanel.Location = new System.Drawing.Point(0, 0);
            this.BottomToolStripPanel.Name = "BottomToolStripPanel";
            this.BottomToolStripPanel.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.BottomToolStripPanel.RowMargin = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.BottomToolStripPanel.Size = new System.Drawing.Size(0, 0);
            // 
            // TopToolStripPanel
            // 
            this.TopToolStripPanel.Location = new System.Drawing.Point(0, 0);
            this.TopToolStripPanel.Name = "TopToolStripPanel";
            this.TopToolStripPanel.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.TopToolStripPanel.RowMargin = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.TopToolStripPanel.Size = new System.Drawing.Size(0, 0);
            // 
            // RightToolStripPanel
            // 
            this.RightToolStripPanel.Location = new System.Drawing.Point(0, 0);
            this.RightToolStripPanel.Name = "RightToolStripPanel";
            this.RightToolStripPanel.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.RightToolStripPanel.RowMargin = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.RightToolStripPanel.Size = new System.Drawing.Size(0, 0);
            // 
            // LeftToolStripPanel
            // 
            this.LeftToolStripPanel.Location = new System.Drawing.Point(0, 0);
            this.LeftToolStripPanel.Name = "LeftToolStripPanel";
            this.LeftToolStripPanel.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.LeftToolStripPanel.RowMargin = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.LeftToolStripPanel.Size = new System.Drawing.Size(0, 0);
            // 
            // ContentPanel
            // 
            this.ContentPanel.Size = new System.Drawing.Size(100, 175);
            // 
            // contextMenuStripDataGridView
            // 
            this.contextMenuStripDataGridView.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.répondreToolStripMenuItem,
            this.transmettreToolStripMenuItem1,
            this.supprimerToolStripMenuItem,
            this.deplacerVersToolStripMenuItem,
            this.retraiterToolStripMenuItem1,
            this.exporterToolStripMenuItem,
            this.SendAgainToolStripMenuItem});
            this.contextMenuStripDataGridView.Name = "contextMenuStripDataGridView";
            this.contextMenuStripDataGridView.Size = new System.Drawing.Size(175, 158);
            // 
            // répondreToolStripMenuItem
            // 
            this.répondreToolStripMenuItem.Name = "répondreToolStripMenuItem";
            this.répondreToolStripMenuItem.Size = new System.Drawing.Size(174, 22);
            this.répondreToolStripMenuItem.Text = "Répondre";
            this.répondreToolStripMenuItem.Click += new System.EventHandler(this.répondreToolStripMenuItem_Click_1);
            // 
            // transmettreToolStripMenuItem1
            // 
            this.transmettreToolStripMenuItem1.Name = "transmettreToolStripMenuItem1";
            this.transmettreToolStripMenuItem1.Size = new System.Drawing.Size(174, 22);
            this.transmettreToolStripMenuItem1.Text = "Transmettre";
            this.transmettreToolStripMenuItem1.Click += new System.EventHandler(this.transmettreToolStripMenuItem1_Click);
            // 
            // supprimerToolStripMenuItem
            // 
            this.supprimerToolStripMenuItem.Name = "supprimerToolStripMenuItem";
            this.supprimerToolStripMenuItem.Size = new System.Drawing.Size(174, 22);
            this.supprimerToolStripMenuItem.Text = "Supprimer";
            this.supprimerToolStripMenuItem.Click += new System.EventHandler(this.supprimerToolStripMenuItem_Click);
            // 
            // retraiterToolStripMenuItem1
            // 
            this.retraiterToolStripMenuItem1.Name = "retraiterToolStripMenuItem1";
            this.retraiterToolStripMenuItem1.Size = new System.Drawing.Size(174, 22);
            this.retraiterToolStripMenuItem1.Text = "Retraiter";
            this.retraiterToolStripMenuItem1.Click += new System.EventHandler(this.retraiterToolStripMenuItem1_Click);
            // 
            // exporterToolStripMenuItem
            // 
            this.exporterToolStripMenuItem.Name = "exporterToolStripMenuItem";
            this.exporterToolStripMenuItem.Size = new System.Drawing.Size(174, 22);
            this.exporterToolStripMenuItem.Text = "Exporter";
            this.exporterToolStripMenuItem.Click += new System.EventHandler(this.exporterToolStripMenuItem_Click);
            // 
            // SendAgainToolStripMenuItem
            // 
            this.SendAgainToolStripMenuItem.Name = "SendAgainToolStripMenuItem";
            this.SendAgainToolStripMenuItem.Size = new System.Drawing.Size(174, 22);
            this.SendAgainToolStripMenuItem.Text = "Envoyer à nouveau";
            this.SendAgainToolStripMenuItem.Visible = false;
            this.SendAgainToolStripMenuItem.Click += new System.EventHandler(this.SendAgainToolStripMenuItem_Click);
            // 
            // contextMenuStripWebBrowser
            // 
            this.contextMenuStripWebBrowser.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.sToolStripMenuItem,
            this.copierToolStripMenuItem1});
            this.contextMenuStripWebBrowser.Name = "contextMenuStripWebBrowser";
            this.contextMenuStripWebBrowser.Size = new System.Drawing.Size(165, 48);
            this.contextMenuStripWebBrowser.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStripWebBrowser_Opening);
            // 
            // sToolStripMenuItem
            // 
            this.sToolStripMenuItem.Name = "sToolStripMenuItem";
            this.sToolStripMenuItem.Size = new System.Drawing.Size(164, 22);
            this.sToolStripMenuItem.Text = "Sélectionner tout";
            this.sToolStripMenuItem.Click += new System.EventHandler(this.sToolStripMenuItem_Click);
            // 
            // copierToolStripMenuItem1
            // 
            this.copierToolStripMenuItem1.Name = "copierToolStripMenuItem1";
            this.copierToolStripMenuItem1.Size = new System.Drawing.Size(164, 22);
            this.copierToolStripMenuItem1.Text = "Copier";
            this.copierToolStripMenuItem1.Click += new System.EventHandler(this.copierToolStripMenuItem1_Click);
            // 
            // contextMenuStripTreeViewMbox
            // 
            this.contextMenuStripTreeViewMbox.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.créerUneNouvelleBoiteToolStripMenuItem,
            this.supprimerToolStripMenuItem1});
            this.contextMenuStripTreeViewMbox.Name = "contextMenuStripTreeViewMbox";
            this.contextMenuStripTreeViewMbox.Size = new System.Drawing.Size(204, 48);
            // 
            // créerUneNouvelleBoiteToolStripMenuItem
            // 
            this.créerUneNouvelleBoiteToolStripMenuItem.Name = "créerUneNouvelleBoiteToolStripMenuItem";
            this.créerUneNouvelleBoiteToolStripMenuItem.Size = new System.Drawing.Size(203, 22);
            this.créerUneNouvelleBoiteToolStripMenuItem.Text = "Créer une nouvelle boite";
            this.créerUneNouvelleBoiteToolStripMenuItem.Click += new System.EventHandler(this.créerUneNouvelleBoiteToolStripMenuItem_Click);
            // 
            // supprimerToolStripMenuItem1
            // 
            this.supprimerToolStripMenuItem1.Name = "supprimerToolStripMenuItem1";
            this.supprimerToolStripMenuItem1.Size = new System.Drawing.Size(203, 22);
            this.supprimerToolStripMenuItem1.Text = "Supprimer";
            this.supprimerToolStripMenuItem1.Click += new System.EventHandler(this.supprimerToolStripMenuItem1_Click);
            // 
            // imageListTreeVeiwMbox
            // 
            this.imageListTreeVeiwMbox.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListTreeVeiwMbox.ImageStream")));
            this.imageListTreeVeiwMbox.TransparentColor = System.Drawing.Color.Transparent;
            this.imageListTreeVeiwMbox.Images.SetKeyName(0, "mailbox_empty.png");
            this.imageListTreeVeiwMbox.Images.SetKeyName(1, "inbox_into.png");
            this.imageListTreeVeiwMbox.Images.SetKeyName(2, "outbox_out.png");
            this.imageListTreeVeiwMbox.Images.SetKeyName(3, "garbage_full.png");
            this.imageListTreeVeiwMbox.Images.SetKeyName(4, "inbox.png");
            // 
            // toolStripMailAction
            // 
            this.toolStripMailAction.AllowItemReorder = true;
            this.toolStripMailAction.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStripMailAction.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStripMailAction.ImageScalingSize = new System.Drawing.Size(30, 30);
            this.toolStripMailAction.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonCheckMail,
            this.toolStripSeparator4,
            this.toolStripButtonSupprimer,
            this.toolStripSeparator3,
            this.toolStripButtonNewMail,
            this.toolStripButtonReply,
            this.toolStripButtonForward,
            this.toolStripButtonReInit,
            this.toolStripButtonExporter,
            this.toolStripButtonExporter_multiple,
            this.toolStripButtonPrint,
            this.toolStripButtonAddressBook,
            this.toolStripSeparator2,
            this.toolStripButtonCut,
            this.toolStripButtonCopy,
            this.toolStripButtonPaste,
            this.toolStripSeparator5,
            this.toolStripDropDownButtonSearchType,
            this.toolStripLabel1,
            this.toolStripTextBoxSearch,
            this.toolStripButtonAnnulerRechercher,
            this.toolStripSeparator1,
            this.toolStripButtonOptions,
            this.toolStripButtonAutoTest,
            this.toolStripButtonJournalEchange});
            this.toolStripMailAction.Location = new System.Drawing.Point(0, 0);
            this.toolStripMailAction.MinimumSize = new System.Drawing.Size(0, 30);
            this.toolStripMailAction.Name = "toolStripMailAction";
            this.toolStripMailAction.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.toolStripMailAction.Size = new System.Drawing.Size(1150, 37);
            this.toolStripMailAction.Stretch = true;
            this.toolStripMailAction.TabIndex = 0;
            this.toolStripMailAction.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.toolStripMailAction_ItemClicked);
            // 
            // toolStripButtonCheckMail
            // 
            this.toolStripButtonCheckMail.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonCheckMail.Image")));
            this.toolStripButtonCheckMail.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonCheckMail.Name = "toolStripButtonCheckMail";
            this.toolStripButtonCheckMail.Size = new System.Drawing.Size(34, 34);
            this.toolStripButtonCheckMail.TextImageRelation = System.Windows.Forms.TextImageRelation.TextAboveImage;
            this.toolStripButtonCheckMail.ToolTipText = "vérifier les courriers";
            this.toolStripButtonCheckMail.Click += new System.EventHandler(this.toolStripButtonCheckMail_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(6, 37);
            // 
            // toolStripButtonSupprimer
            // 
            this.toolStripButtonSupprimer.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonSupprimer.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonSupprimer.Image")));
            this.toolStripButtonSupprimer.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonSupprimer.Name = "toolStripButtonSupprimer";
            this.toolStripButtonSupprimer.Size = new System.Drawing.Size(34, 34);
            this.toolStripButtonSupprimer.ToolTipText = "Supprimer";
            this.toolStripButtonSupprimer.Click += new System.EventHandler(this.toolStripButtonRemove_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 37);
            // 
            // toolStripButtonNewMail
            // 
            this.toolStripButtonNewMail.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonNewMail.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonNewMail.Image")));
            this.toolStripButtonNewMail.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonNewMail.Name = "toolStripButtonNewMail";
            this.toolStripButtonNewMail.Size = new System.Drawing.Size(34, 34);
            this.toolStripButtonNewMail.Text = "Nouveau Message";
            this.toolStripButtonNewMail.Click += new System.EventHandler(this.toolStripButtonNewMail_Click);
            // 
            // toolStripButtonReply
            // 
            this.toolStripButtonReply.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonReply.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonReply.Image")));
            this.toolStripButtonReply.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonReply.Name = "toolStripButtonReply";
            this.toolStripButtonReply.Size = new System.Drawing.Size(34, 34);
            this.toolStripButtonReply.Text = "Répondre";
            this.toolStripButtonReply.Click += new System.EventHandler(this.toolStripButtonReply_Click);
            // 
            // toolStripButtonForward
            // 
            this.toolStripButtonForward.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonForward.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonForward.Image")));
            this.toolStripButtonForward.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonForward.Name = "toolStripButtonForward";
            this.toolStripButtonForward.Size = new System.Drawing.Size(34, 34);
            this.toolStripButtonForward.Text = "Transmettre";
            this.toolStripButtonForward.Click += new System.EventHandler(this.toolStripButtonForward_Click);
            // 
            // toolStripButtonReInit
            // 
            this.toolStripButtonReInit.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonReInit.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonReInit.Image")));
            this.toolStripButtonReInit.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonReInit.Name = "toolStripButtonReInit";
            this.toolStripButtonReInit.Size = new System.Drawing.Size(34, 34);
            this.toolStripButtonReInit.Text = "Retraiter le message";
            this.toolStripButtonReInit.Click += new System.EventHandler(this.toolStripButtonReInit_Click);
            // 
            // toolStripButtonExporter
            // 
            this.toolStripButtonExporter.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonExporter.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonExporter.Image")));
            this.toolStripButtonExporter.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonExporter.Name = "toolStripButtonExporter";
            this.toolStripButtonExporter.Size = new System.Drawing.Size(34, 34);
            this.toolStripButtonExporter.Text = "Exporter";
            this.toolStripButtonExporter.Click += new System.EventHandler(this.toolStripButtonExporter_Click);
            // 
            // toolStripButtonExporter_multiple
            // 
            this.toolStripButtonExporter_multiple.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonExporter_multiple.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.exportAsBiologieToolStripMenuItem,
            this.ExportAsAutreToolStripMenuItem,
            this.exportAllPJToolStripMenuItem});
            this.toolStripButtonExporter_multiple.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonExporter_multiple.Name = "toolStripButtonExporter_multiple";
            this.toolStripButtonExporter_multiple.Size = new System.Drawing.Size(13, 34);
            this.toolStripButtonExporter_multiple.Text = "Exporter le message";
            this.toolStripButtonExporter_multiple.Click += new System.EventHandler(this.toolStripButtonExporter_multiple_Click);
            // 
            // exportAsBiologieToolStripMenuItem
            // 
            this.exportAsBiologieToolStripMenuItem.Name = "exportAsBiologieToolStripMenuItem";
            this.exportAsBiologieToolStripMenuItem.Size = new System.Drawing.Size(201, 22);
            this.exportAsBiologieToolStripMenuItem.Text = "Comme Biologie";
            this.exportAsBiologieToolStripMenuItem.Click += new System.EventHandler(this.exportAsBiologieToolStripMenuItem_Click);
            // 
            // ExportAsAutreToolStripMenuItem
            // 
            this.ExportAsAutreToolStripMenuItem.Name = "ExportAsAutreToolStripMenuItem";
            this.ExportAsAutreToolStripMenuItem.Size = new System.Drawing.Size(201, 22);
            this.ExportAsAutreToolStripMenuItem.Text = "Comme courrier";
            this.ExportAsAutreToolStripMenuItem.Click += new System.EventHandler(this.ExportAsAutreToolStripMenuItem_Click);
            // 
            // exportAllPJToolStripMenuItem
            // 
            this.exportAllPJToolStripMenuItem.Name = "exportAllPJToolStripMenuItem";
            this.exportAllPJToolStripMenuItem.Size = new System.Drawing.Size(201, 22);
            this.exportAllPJToolStripMenuItem.Text = "Toutes les pièces jointes";
            this.exportAllPJToolStripMenuItem.Click += new System.EventHandler(this.exportAllPJToolStripMenuItem_Click);
            // 
            // toolStripButtonPrint
            // 
            this.toolStripButtonPrint.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonPrint.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonPrint.Image")));
            this.toolStripButtonPrint.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonPrint.Name = "toolStripButtonPrint";
            this.toolStripButtonPrint.Size = new System.Drawing.Size(34, 34);
            this.toolStripButtonPrint.Text = "Imprimer";
            this.toolStripButtonPrint.Click += new System.EventHandler(this.toolStripButtonPrint_Click);
            // 
            // toolStripButtonAddressBook
            // 
            this.toolStripButtonAddressBook.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonAddressBook.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonAddressBook.Image")));
            this.toolStripButtonAddressBook.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonAddressBook.Name = "toolStripButtonAddressBook";
            this.toolStripButtonAddressBook.Size = new System.Drawing.Size(34, 34);
            this.toolStripButtonAddressBook.Text = "Carnet d\'adresse";
            this.toolStripButtonAddressBook.Click += new System.EventHandler(this.toolStripButtonAddressBook_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 37);
            // 
            // toolStripButtonCut
            // 
            this.toolStripButtonCut.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonCut.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonCut.Image")));
            this.toolStripButtonCut.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonCut.Name = "toolStripButtonCut";
            this.toolStripButtonCut.Size = new System.Drawing.Size(34, 34);
            this.toolStripButtonCut.Text = "Couper";
            this.toolStripButtonCut.Click += new System.EventHandler(this.toolStripButtonCut_Click);
            // 
            // toolStripButtonCopy
            // 
            this.toolStripButtonCopy.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonCopy.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonCopy.Image")));
            this.toolStripButtonCopy.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonCopy.Name = "toolStripButtonCopy";
            this.toolStripButtonCopy.Size = new System.Drawing.Size(34, 34);
            this.toolStripButtonCopy.Text = "Copier";
            this.toolStripButtonCopy.Click += new System.EventHandler(this.toolStripButtonCopy_Click);
            // 
            // toolStripButtonPaste
            // 
            this.toolStripButtonPaste.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonPaste.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonPaste.Image")));
            this.toolStripButtonPaste.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonPaste.Name = "toolStripButtonPaste";
            this.toolStripButtonPaste.Size = new System.Drawing.Size(34, 34);
            this.toolStripButtonPaste.Text = "Coller";
            this.toolStripButtonPaste.Click += new System.EventHandler(this.toolStripButtonPaste_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(6, 37);
            // 
            // toolStripDropDownButtonSearchType
            // 
            this.toolStripDropDownButtonSearchType.AutoSize = false;
            this.toolStripDropDownButtonSearchType.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.toolStripDropDownButtonSearchType.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.rechercheRapToolStripMenuItem,
            this.rerchercheCompleteToolStripMenuItem});
            this.toolStripDropDownButtonSearchType.Image = ((System.Drawing.Image)(resources.GetObject("toolStripDropDownButtonSearchType.Image")));
            this.toolStripDropDownButtonSearchType.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.toolStripDropDownButtonSearchType.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripDropDownButtonSearchType.MergeAction = System.Windows.Forms.MergeAction.Insert;
            this.toolStripDropDownButtonSearchType.MergeIndex = 1;
            this.toolStripDropDownButtonSearchType.Name = "toolStripDropDownButtonSearchType";
            this.toolStripDropDownButtonSearchType.Size = new System.Drawing.Size(100, 34);
            this.toolStripDropDownButtonSearchType.Text = "Recherche";
            // 
            // rechercheRapToolStripMenuItem
            // 
            this.rechercheRapToolStripMenuItem.Name = "rechercheRapToolStripMenuItem";
            this.rechercheRapToolStripMenuItem.Size = new System.Drawing.Size(267, 22);
            this.rechercheRapToolStripMenuItem.Text = "Recherche dans les Entêtes";
            this.rechercheRapToolStripMenuItem.Click += new System.EventHandler(this.rechercheRapToolStripMenuItem_Click);
            // 
            // rerchercheCompleteToolStripMenuItem
            // 
            this.rerchercheCompleteToolStripMenuItem.Name = "rerchercheCompleteToolStripMenuItem";
            this.rerchercheCompleteToolStripMenuItem.Size = new System.Drawing.Size(267, 22);
            this.rerchercheCompleteToolStripMenuItem.Text = "Recherche dans le corps du message";
            this.rerchercheCompleteToolStripMenuItem.Click += new System.EventHandler(this.rerchercheCompleteToolStripMenuItem_Click);
            // 
            // toolStripLabel1
            // 
            this.toolStripLabel1.Name = "toolStripLabel1";
            this.toolStripLabel1.Size = new System.Drawing.Size(0, 34);
            // 
            // toolStripTextBoxSearch
            // 
            this.toolStripTextBoxSearch.Name = "toolStripTextBoxSearch";
            this.toolStripTextBoxSearch.Size = new System.Drawing.Size(150, 37);
            this.toolStripTextBoxSearch.TextChanged += new System.EventHandler(this.toolStripTextBoxSearch_TextChanged);
            // 
            // toolStripButtonAnnulerRechercher
            // 
            this.toolStripButtonAnnulerRechercher.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonAnnulerRechercher.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonAnnulerRechercher.Image")));
            this.toolStripButtonAnnulerRechercher.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonAnnulerRechercher.Name = "toolStripButtonAnnulerRechercher";
            this.toolStripButtonAnnulerRechercher.Size = new System.Drawing.Size(34, 34);
            this.toolStripButtonAnnulerRechercher.Text = "Annuler la recherche";
            this.toolStripButtonAnnulerRechercher.Click += new System.EventHandler(this.toolStripButtonAnnulerRechercher_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 37);
            // 
            // toolStripButtonOptions
            // 
            this.toolStripButtonOptions.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonOptions.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonOptions.Image")));
            this.toolStripButtonOptions.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonOptions.Name = "toolStripButtonOptions";
            this.toolStripButtonOptions.Size = new System.Drawing.Size(34, 34);
            this.toolStripButtonOptions.Text = "Options";
            this.toolStripButtonOptions.Click += new System.EventHandler(this.toolStripButtonOptions_Click);
            // 
            // toolStripButtonAutoTest
            // 
            this.toolStripButtonAutoTest.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonAutoTest.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonAutoTest.Image")));
            this.toolStripButtonAutoTest.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonAutoTest.Name = "toolStripButtonAutoTest";
            this.toolStripButtonAutoTest.Size = new System.Drawing.Size(34, 34);
            this.toolStripButtonAutoTest.Text = "AutoTest";
            this.toolStripButtonAutoTest.Click += new System.EventHandler(this.toolStripButtonAutoTest_Click);
            // 
            // toolStripButtonJournalEchange
            // 
            this.toolStripButtonJournalEchange.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonJournalEchange.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonJournalEchange.Image")));
            this.toolStripButtonJournalEchange.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonJournalEchange.Name = "toolStripButtonJournalEchange";
            this.toolStripButtonJournalEchange.Size = new System.Drawing.Size(34, 34);
            this.toolStripButtonJournalEchange.Text = "Journal des échanges";
            this.toolStripButtonJournalEchange.Click += new System.EventHandler(this.toolStripButtonJournalEchange_Click);
            // 
            // popControl
            // 
            this.popControl.About = "IP*Works! SSL V8 [Build 3477]";
            // 
            // imageListIconPJ
            // 
            this.imageListIconPJ.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListIconPJ.ImageStream")));
            this.imageListIconPJ.TransparentColor = System.Drawing.Color.Transparent;
            this.imageListIconPJ.Images.SetKeyName(0, "document_up.png");
            this.imageListIconPJ.Images.SetKeyName(1, "paperclip.png");
            this.imageListIconPJ.Images.SetKeyName(2, "control_blank.png");
            // 
            // imageListEtatEmail
            // 
            this.imageListEtatEmail.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListEtatEmail.ImageStream")));
            this.imageListEtatEmail.TransparentColor = System.Drawing.Color.Transparent;
            this.imageListEtatEmail.Images.SetKeyName(0, "bullet_triangle_green.png");
            this.imageListEtatEmail.Images.SetKeyName(1, "bullet_triangle_red.png");
            this.imageListEtatEmail.Images.SetKeyName(2, "mail_out.png");
            this.imageListEtatEmail.Images.SetKeyName(3, "mail_forward.png");
            this.imageListEtatEmail.Images.SetKeyName(4, "mail_ok.png");
            this.imageListEtatEmail.Images.SetKeyName(5, "mail_error.png");
            // 
            // toolStripLabel2
            // 
            this.toolStripLabel2.Name = "toolStripLabel2";
            this.toolStripLabel2.Size = new System.Drawing.Size(42, 13);
            this.toolStripLabel2.Text = "Sujet : ";
            // 
            // toolStripLabel3
            // 
            this.toolStripLabel3.Name = "toolStripLabel3";
            this.toolStripLabel3.Size = new System.Drawing.Size(27, 13);
            this.toolStripLabel3.Text = "De :";
            // 
            // toolStripLabel4
            // 
            this.toolStripLabel4.Name = "toolStripLabel4";
            this.toolStripLabel4.Size = new System.Drawing.Size(21, 13);
            this.toolStripLabel4.Text = "A :";
            // 
            // toolStripLabel5
            // 
            this.toolStripLabel5.Name = "toolStripLabel5";
            this.toolStripLabel5.Size = new System.Drawing.Size(30, 13);
            this.toolStripLabel5.Text = "Date";
            // 
            // toolStripContainerMainContainer
            // 
            // 
            // toolStripContainerMainContainer.BottomToolStripPanel
            // 
            this.toolStripContainerMainContainer.BottomToolStripPanel.Controls.Add(this.statusStrip1);
            this.toolStripContainerMainContainer.BottomToolStripPanelVisible = false;
            // 
            // toolStripContainerMainContainer.ContentPanel
            // 
            this.toolStripContainerMainContainer.ContentPanel.Controls.Add(this.splitContainerMainView);
            this.toolStripContainerMainContainer.ContentPanel.Size = new System.Drawing.Size(1150, 612);
            this.toolStripContainerMainContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.toolStripContainerMainContainer.Location = new System.Drawing.Point(0, 24);
            this.toolStripContainerMainContainer.Name = "toolStripContainerMainContainer";
            this.toolStripContainerMainContainer.Size = new System.Drawing.Size(1150, 649);
            this.toolStripContainerMainContainer.TabIndex = 0;
            // 
            // toolStripContainerMainContainer.TopToolStripPanel
            // 
            this.toolStripContainerMainContainer.TopToolStripPanel.Controls.Add(this.toolStripMailAction);
            // 
            // statusStrip1
            // 
            this.statusStrip1.Dock = System.Windows.Forms.DockStyle.None;
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabelTxtDone,
            this.toolStripStatusLabel1,
            this.toolStripStatusLabelActionRetrieveMail});
            this.statusStrip1.Location = new System.Drawing.Point(0, 0);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(1150, 22);
            this.statusStrip1.TabIndex = 0;
            // 
            // toolStripStatusLabelTxtDone
            // 
            this.toolStripStatusLabelTxtDone.Name = "toolStripStatusLabelTxtDone";
            this.toolStripStatusLabelTxtDone.Size = new System.Drawing.Size(0, 17);
            // 
            // toolStripStatusLabel1
            // 
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            this.toolStripStatusLabel1.Size = new System.Drawing.Size(51, 17);
            this.toolStripStatusLabel1.Text = "Action : ";
            // 
            // toolStripStatusLabelActionRetrieveMail
            // 
            this.toolStripStatusLabelActionRetrieveMail.Name = "toolStripStatusLabelActionRetrieveMail";
            this.toolStripStatusLabelActionRetrieveMail.Size = new System.Drawing.Size(59, 17);
            this.toolStripStatusLabelActionRetrieveMail.Text = "{ACTION}";
            // 
            // splitContainerMainView
            // 
            this.splitContainerMainView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerMainView.Location = new System.Drawing.Point(0, 0);
            this.splitContainerMainView.Name = "splitContainerMainView";
            // 
            // splitContainerMainView.Panel1
            // 
            this.splitContainerMainView.Panel1.Controls.Add(this.treeViewMboxList);
            // 
            // splitContainerMainView.Panel2
            // 
            this.splitContainerMainView.Panel2.Controls.Add(this.splitContainerMailList);
            this.splitContainerMainView.Size = new System.Drawing.Size(1150, 612);
            this.splitContainerMainView.SplitterDistance = 165;
            this.splitContainerMainView.SplitterIncrement = 4;
            this.splitContainerMainView.TabIndex = 0;
            this.splitContainerMainView.TabStop = false;
            this.splitContainerMainView.SplitterMoved += new System.Windows.Forms.SplitterEventHandler(this.splitContainerMainView_SplitterMoved);
            // 
            // treeViewMboxList
            // 
            this.treeViewMboxList.BackColor = System.Drawing.Color.AliceBlue;
            this.treeViewMboxList.ContextMenuStrip = this.contextMenuStripTreeViewMbox;
            this.treeViewMboxList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeViewMboxList.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.treeViewMboxList.FullRowSelect = true;
            this.treeViewMboxList.HideSelection = false;
            this.treeViewMboxList.HotTracking = true;
            this.treeViewMboxList.ImageIndex = 0;
            this.treeViewMboxList.ImageList = this.imageListTreeVeiwMbox;
            this.treeViewMboxList.Location = new System.Drawing.Point(0, 0);
            this.treeViewMboxList.Name = "treeViewMboxList";
            treeNode3.Name = "Node0";
            treeNode3.Text = "Boites aux lettres";
            this.treeViewMboxList.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
            treeNode3});
            this.treeViewMboxList.SelectedImageIndex = 0;
            this.treeViewMboxList.ShowLines = false;
            this.treeViewMboxList.ShowPlusMinus = false;
            this.treeViewMboxList.ShowRootLines = false;
            this.treeViewMboxList.Size = new System.Drawing.Size(165, 612);
            this.treeViewMboxList.TabIndex = 6;
            this.treeViewMboxList.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeViewMboxList_AfterSelect);
            this.treeViewMboxList.Click += new System.EventHandler(this.treeViewMboxList_Click);
            this.treeViewMboxList.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.treeViewMboxList_NodeMouseClick);
            // 
            // splitContainerMailList
            // 
            this.splitContainerMailList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerMailList.Location = new System.Drawing.Point(0, 0);
            this.splitContainerMailList.Name = "splitContainerMailList";
            this.splitContainerMailList.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainerMailList.Panel1
            // 
            this.splitContainerMailList.Panel1.Controls.Add(this.dataGridViewMailList);
            // 
            // splitContainerMailList.Panel2
            // 
            this.splitContainerMailList.Panel2.Controls.Add(this.panelMailMultiPart);
            this.splitContainerMailList.Size = new System.Drawing.Size(981, 612);
            this.splitContainerMailList.SplitterDistance = 218;
            this.splitContainerMailList.SplitterWidth = 5;
            this.splitContainerMailList.TabIndex = 3;
            // 
            // dataGridViewMailList
            // 
            this.dataGridViewMailList.AllowUserToAddRows = false;
            this.dataGridViewMailList.AllowUserToDeleteRows = false;
            this.dataGridViewMailList.AllowUserToOrderColumns = true;
            this.dataGridViewMailList.AllowUserToResizeRows = false;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.TopLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.Color.AliceBlue;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridViewMailList.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle3;
            this.dataGridViewMailList.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dataGridViewMailList.BackgroundColor = System.Drawing.SystemColors.Control;
            this.dataGridViewMailList.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.dataGridViewMailList.CausesValidation = false;
            this.dataGridViewMailList.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.None;
            this.dataGridViewMailList.ClipboardCopyMode = System.Windows.Forms.DataGridViewClipboardCopyMode.Disable;
            this.dataGridViewMailList.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            this.dataGridViewMailList.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dataGridViewMailList.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Etat,
            this.Date,
            this.from,
            this.subject,
            this.nomPatient,
            this.prenomPatient,
            this.type,
            this.sign,
            this.size,
            this.pj});
            this.dataGridViewMailList.ContextMenuStrip = this.contextMenuStripDataGridView;
            this.dataGridViewMailList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridViewMailList.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            this.dataGridViewMailList.GridColor = System.Drawing.SystemColors.Control;
            this.dataGridViewMailList.ImeMode = System.Windows.Forms.ImeMode.Off;
            this.dataGridViewMailList.Location = new System.Drawing.Point(0, 0);
            this.dataGridViewMailList.MinimumSize = new System.Drawing.Size(200, 0);
            this.dataGridViewMailList.Name = "dataGridViewMailList";
            this.dataGridViewMailList.ReadOnly = true;
            this.dataGridViewMailList.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            this.dataGridViewMailList.RowHeadersVisible = false;
            this.dataGridViewMailList.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.AutoSizeToAllHeaders;
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.TopLeft;
            dataGridViewCellStyle4.BackColor = System.Drawing.Color.WhiteSmoke;
            dataGridViewCellStyle4.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridViewMailList.RowsDefaultCellStyle = dataGridViewCellStyle4;
            this.dataGridViewMailList.RowTemplate.ReadOnly = true;
            this.dataGridViewMailList.RowTemplate.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridViewMailList.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridViewMailList.ShowCellErrors = false;
            this.dataGridViewMailList.ShowCellToolTips = false;
            this.dataGridViewMailList.ShowEditingIcon = false;
            this.dataGridViewMailList.ShowRowErrors = false;
            this.dataGridViewMailList.Size = new System.Drawing.Size(981, 218);
            this.dataGridViewMailList.TabIndex = 0;
            this.dataGridViewMailList.Tag = "Check mail";
            this.dataGridViewMailList.VirtualMode = true;
            this.dataGridViewMailList.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewMailList_CellContentClick);
            // 
            // Etat
            // 
            this.Etat.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.Etat.FillWeight = 10F;
            this.Etat.HeaderText = "Etat";
            this.Etat.Name = "Etat";
            this.Etat.ReadOnly = true;
            this.Etat.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.Etat.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.Etat.Width = 28;
            // 
            // Date
            // 
            this.Date.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.Date.FillWeight = 35F;
            this.Date.HeaderText = "Date";
            this.Date.Name = "Date";
            this.Date.ReadOnly = true;
            this.Date.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.Date.Width = 98;
            // 
            // from
            // 
            this.from.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.from.FillWeight = 40F;
            this.from.HeaderText = "De";
            this.from.Name = "from";
            this.from.ReadOnly = true;
            this.from.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.from.Width = 112;
            // 
            // subject
            // 
            this.subject.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.subject.HeaderText = "Sujet";
            this.subject.Name = "subject";
            this.subject.ReadOnly = true;
            this.subject.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.subject.Width = 280;
            // 
            // nomPatient
            // 
            this.nomPatient.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.nomPatient.FillWeight = 30F;
            this.nomPatient.HeaderText = "Nom patient";
            this.nomPatient.Name = "nomPatient";
            this.nomPatient.ReadOnly = true;
            this.nomPatient.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.nomPatient.Width = 84;
            // 
            // prenomPatient
            // 
            this.prenomPatient.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.prenomPatient.FillWeight = 30F;
            this.prenomPatient.HeaderText = "Prenom patient";
            this.prenomPatient.Name = "prenomPatient";
            this.prenomPatient.ReadOnly = true;
            this.prenomPatient.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.prenomPatient.Width = 84;
            // 
            // type
            // 
            this.type.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.type.FillWeight = 23.75773F;
            this.type.HeaderText = "Type";
            this.type.Name = "type";
            this.type.ReadOnly = true;
            this.type.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.type.Width = 56;
            // 
            // sign
            // 
            this.sign.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.sign.HeaderText = "Signature";
            this.sign.Name = "sign";
            this.sign.ReadOnly = true;
            this.sign.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.sign.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.sign.Width = 44;
            // 
            // size
            // 
            this.size.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.size.FillWeight = 23.75773F;
            this.size.HeaderText = "Taille";
            this.size.Name = "size";
            this.size.ReadOnly = true;
            this.size.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.size.Width = 57;
            // 
            // pj
            // 
            this.pj.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.pj.HeaderText = "PJ";
            this.pj.Name = "pj";
            this.pj.ReadOnly = true;
            this.pj.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.pj.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.pj.Width = 44;
            // 
            // panelMailMultiPart
            // 
            this.panelMailMultiPart.Controls.Add(this.toolStripContainerEmail);
            this.panelMailMultiPart.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelMailMultiPart.Location = new System.Drawing.Point(0, 0);
            this.panelMailMultiPart.Name = "panelMailMultiPart";
            this.panelMailMultiPart.Size = new System.Drawing.Size(981, 389);
            this.panelMailMultiPart.TabIndex = 0;
            // 
            // toolStripContainerEmail
            // 
            this.toolStripContainerEmail.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            // 
            // toolStripContainerEmail.BottomToolStripPanel
            // 
            this.toolStripContainerEmail.BottomToolStripPanel.Controls.Add(this.toolStripInfoPJ);
            this.toolStripContainerEmail.BottomToolStripPanel.Controls.Add(this.toolStripPJList);
            this.toolStripContainerEmail.BottomToolStripPanel.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            // 
            // toolStripContainerEmail.ContentPanel
            // 
            this.toolStripContainerEmail.ContentPanel.Controls.Add(this.webBrowserShowMailMultiPart);
            this.toolStripContainerEmail.ContentPanel.Size = new System.Drawing.Size(981, 295);
            this.toolStripContainerEmail.Location = new System.Drawing.Point(0, 0);
            this.toolStripContainerEmail.Name = "toolStripContainerEmail";
            this.toolStripContainerEmail.Size = new System.Drawing.Size(981, 389);
            this.toolStripContainerEmail.TabIndex = 1;
            this.toolStripContainerEmail.Text = "toolStripContainer2";
            // 
            // toolStripContainerEmail.TopToolStripPanel
            // 
            this.toolStripContainerEmail.TopToolStripPanel.BackColor = System.Drawing.SystemColors.Control;
            this.toolStripContainerEmail.TopToolStripPanel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.toolStripContainerEmail.TopToolStripPanel.Controls.Add(this.toolStripLabelInfoMail);
            this.toolStripContainerEmail.TopToolStripPanel.Controls.Add(this.toolStripLabelInfoMailValue);
            this.toolStripContainerEmail.TopToolStripPanel.Controls.Add(this.toolStripInfoTypeEmail);
            this.toolStripContainerEmail.TopToolStripPanel.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.toolStripContainerEmail.TopToolStripPanel.Click += new System.EventHandler(this.toolStripContainerEmail_TopToolStripPanel_Click);
            // 
            // toolStripInfoPJ
            // 
            this.toolStripInfoPJ.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStripInfoPJ.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStripInfoPJ.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripLabel6});
            this.toolStripInfoPJ.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.Table;
            this.toolStripInfoPJ.Location = new System.Drawing.Point(6, 0);
            this.toolStripInfoPJ.Name = "toolStripInfoPJ";
            this.toolStripInfoPJ.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.toolStripInfoPJ.Size = new System.Drawing.Size(85, 18);
            this.toolStripInfoPJ.TabIndex = 0;
            // 
            // toolStripLabel6
            // 
            this.toolStripLabel6.Name = "toolStripLabel6";
            this.toolStripLabel6.Size = new System.Drawing.Size(84, 15);
            this.toolStripLabel6.Text = "Pièces jointes :";
            // 
            // toolStripPJList
            // 
            this.toolStripPJList.AllowMerge = false;
            this.toolStripPJList.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.toolStripPJList.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStripPJList.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStripPJList.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
            this.toolStripPJList.Location = new System.Drawing.Point(91, 0);
            this.toolStripPJList.Name = "toolStripPJList";
            this.toolStripPJList.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.toolStripPJList.ShowItemToolTips = false;
            this.toolStripPJList.Size = new System.Drawing.Size(102, 25);
            this.toolStripPJList.TabIndex = 2;
            // 
            // webBrowserShowMailMultiPart
            // 
            this.webBrowserShowMailMultiPart.ContextMenuStrip = this.contextMenuStripWebBrowser;
            this.webBrowserShowMailMultiPart.Dock = System.Windows.Forms.DockStyle.Fill;
            this.webBrowserShowMailMultiPart.IsWebBrowserContextMenuEnabled = false;
            this.webBrowserShowMailMultiPart.Location = new System.Drawing.Point(0, 0);
            this.webBrowserShowMailMultiPart.MinimumSize = new System.Drawing.Size(20, 20);
            this.webBrowserShowMailMultiPart.Name = "webBrowserShowMailMultiPart";
            this.webBrowserShowMailMultiPart.ScriptErrorsSuppressed = true;
            this.webBrowserShowMailMultiPart.Size = new System.Drawing.Size(981, 295);
            this.webBrowserShowMailMultiPart.TabIndex = 5;
            this.webBrowserShowMailMultiPart.WebBrowserShortcutsEnabled = false;
            this.webBrowserShowMailMultiPart.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.webBrowserShowMailMultiPart_PreviewKeyDown);
            this.webBrowserShowMailMultiPart.DocumentCompleted += new System.Windows.Forms.WebBrowserDocumentCompletedEventHandler(this.webBrowserShowMailMultiPart_DocumentCompleted);
            // 
            // toolStripLabelInfoMail
            // 
            this.toolStripLabelInfoMail.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.toolStripLabelInfoMail.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStripLabelInfoMail.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripLabel10,
            this.toolStripLabel11,
            this.toolStripLabel12,
            this.toolStripLabel13});
            this.toolStripLabelInfoMail.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.Table;
            this.toolStripLabelInfoMail.Location = new System.Drawing.Point(4, 0);
            this.toolStripLabelInfoMail.MaximumSize = new System.Drawing.Size(40, 69);
            this.toolStripLabelInfoMail.Name = "toolStripLabelInfoMail";
            this.toolStripLabelInfoMail.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.toolStripLabelInfoMail.Size = new System.Drawing.Size(40, 69);
            this.toolStripLabelInfoMail.TabIndex = 9;
            // 
            // toolStripLabel10
            // 
            this.toolStripLabel10.Name = "toolStripLabel10";
            this.toolStripLabel10.Size = new System.Drawing.Size(39, 15);
            this.toolStripLabel10.Text = "Sujet :";
            // 
            // toolStripLabel11
            // 
            this.toolStripLabel11.Name = "toolStripLabel11";
            this.toolStripLabel11.Size = new System.Drawing.Size(27, 15);
            this.toolStripLabel11.Text = "De :";
            // 
            // toolStripLabel12
            // 
            this.toolStripLabel12.Name = "toolStripLabel12";
            this.toolStripLabel12.Size = new System.Drawing.Size(21, 15);
            this.toolStripLabel12.Text = "A :";
            // 
            // toolStripLabel13
            // 
            this.toolStripLabel13.Name = "toolStripLabel13";
            this.toolStripLabel13.Size = new System.Drawing.Size(37, 15);
            this.toolStripLabel13.Text = "Date :";
            // 
            // toolStripLabelInfoMailValue
            // 
            this.toolStripLabelInfoMailValue.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.toolStripLabelInfoMailValue.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStripLabelInfoMailValue.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripLabelSubject,
            this.toolStripLabelFrom,
            this.toolStripLabelTo,
            this.toolStripLabelDate});
            this.toolStripLabelInfoMailValue.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.Table;
            this.toolStripLabelInfoMailValue.Location = new System.Drawing.Point(44, 0);
            this.toolStripLabelInfoMailValue.MinimumSize = new System.Drawing.Size(30, 69);
            this.toolStripLabelInfoMailValue.Name = "toolStripLabelInfoMailValue";
            this.toolStripLabelInfoMailValue.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.toolStripLabelInfoMailValue.Size = new System.Drawing.Size(33, 69);
            this.toolStripLabelInfoMailValue.TabIndex = 14;
            this.toolStripLabelInfoMailValue.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.toolStripLabelInfoMailValue_ItemClicked);
            // 
            // toolStripLabelSubject
            // 
            this.toolStripLabelSubject.Name = "toolStripLabelSubject";
            this.toolStripLabelSubject.Size = new System.Drawing.Size(32, 15);
            this.toolStripLabelSubject.Text = "sujet";
            // 
            // toolStripLabelFrom
            // 
            this.toolStripLabelFrom.Name = "toolStripLabelFrom";
            this.toolStripLabelFrom.Size = new System.Drawing.Size(0, 0);
            // 
            // toolStripLabelTo
            // 
            this.toolStripLabelTo.Name = "toolStripLabelTo";
            this.toolStripLabelTo.Size = new System.Drawing.Size(0, 0);
            // 
            // toolStripLabelDate
            // 
            this.toolStripLabelDate.Name = "toolStripLabelDate";
            this.toolStripLabelDate.Size = new System.Drawing.Size(0, 0);
            // 
            // toolStripInfoTypeEmail
            // 
            this.toolStripInfoTypeEmail.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.toolStripInfoTypeEmail.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStripInfoTypeEmail.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStripInfoTypeEmail.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.toolStripInfoTypeEmail.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripLabelInfoSignaure,
            this.toolStripLabelTypeSecuEmail,
            this.toolStripLabelTailleEmail});
            this.toolStripInfoTypeEmail.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.Table;
            this.toolStripInfoTypeEmail.Location = new System.Drawing.Point(78, 0);
            this.toolStripInfoTypeEmail.MinimumSize = new System.Drawing.Size(0, 69);
            this.toolStripInfoTypeEmail.Name = "toolStripInfoTypeEmail";
            this.toolStripInfoTypeEmail.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.toolStripInfoTypeEmail.ShowItemToolTips = false;
            this.toolStripInfoTypeEmail.Size = new System.Drawing.Size(57, 69);
            this.toolStripInfoTypeEmail.TabIndex = 15;
            // 
            // toolStripLabelInfoSignaure
            // 
            this.toolStripLabelInfoSignaure.Name = "toolStripLabelInfoSignaure";
            this.toolStripLabelInfoSignaure.Size = new System.Drawing.Size(56, 15);
            this.toolStripLabelInfoSignaure.Text = "signature";
            this.toolStripLabelInfoSignaure.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // toolStripLabelTypeSecuEmail
            // 
            this.toolStripLabelTypeSecuEmail.Name = "toolStripLabelTypeSecuEmail";
            this.toolStripLabelTypeSecuEmail.Size = new System.Drawing.Size(31, 15);
            this.toolStripLabelTypeSecuEmail.Text = "secu";
            this.toolStripLabelTypeSecuEmail.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // toolStripLabelTailleEmail
            // 
            this.toolStripLabelTailleEmail.Name = "toolStripLabelTailleEmail";
            this.toolStripLabelTailleEmail.Size = new System.Drawing.Size(0, 0);
            this.toolStripLabelTailleEmail.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // timerAutoCheckMail
            // 
            this.timerAutoCheckMail.Interval = 10000;
            this.timerAutoCheckMail.Tick += new System.EventHandler(this.timerAutoCheckMail_Tick);
            // 
            // notifyIconLannevio
            // 
            this.notifyIconLannevio.ContextMenuStrip = this.contextMenuStripNotifyLannevio;
            this.notifyIconLannevio.Icon = ((System.Drawing.Icon)(resources.GetObject("notifyIconLannevio.Icon")));
            this.notifyIconLannevio.Text = "LannevioV3";
            this.notifyIconLannevio.DoubleClick += new System.EventHandler(this.notifyIconLannevio_DoubleClick);
            // 
            // contextMenuStripNotifyLannevio
            // 
            this.contextMenuStripNotifyLannevio.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.afficherToolStripMenuItem,
            this.releverLeCourrierToolStripMenuItem,
            this.nouveauMessageToolStripMenuItem1,
            this.fermerToolStripMenuItem});
            this.contextMenuStripNotifyLannevio.Name = "contextMenuStripNotifyLannevio";
            this.contextMenuStripNotifyLannevio.Size = new System.Drawing.Size(172, 92);
            // 
            // afficherToolStripMenuItem
            // 
            this.afficherToolStripMenuItem.Name = "afficherToolStripMenuItem";
            this.afficherToolStripMenuItem.Size = new System.Drawing.Size(171, 22);
            this.afficherToolStripMenuItem.Text = "Afficher";
            this.afficherToolStripMenuItem.Click += new System.EventHandler(this.afficherToolStripMenuItem_Click);
            // 
            // releverLeCourrierToolStripMenuItem
            // 
            this.releverLeCourrierToolStripMenuItem.Name = "releverLeCourrierToolStripMenuItem";
            this.releverLeCourrierToolStripMenuItem.Size = new System.Drawing.Size(171, 22);
            this.releverLeCourrierToolStripMenuItem.Text = "Relever le courrier";
            this.releverLeCourrierToolStripMenuItem.Click += new System.EventHandler(this.releverLeCourrierToolStripMenuItem_Click);
            // 
            // nouveauMessageToolStripMenuItem1
            // 
            this.nouveauMessageToolStripMenuItem1.Name = "nouveauMessageToolStripMenuItem1";
            this.nouveauMessageToolStripMenuItem1.Size = new System.Drawing.Size(171, 22);
            this.nouveauMessageToolStripMenuItem1.Text = "Nouveau Message";
            this.nouveauMessageToolStripMenuItem1.Click += new System.EventHandler(this.nouveauMessageToolStripMenuItem1_Click);
            // 
            // fermerToolStripMenuItem
            // 
            this.fermerToolStripMenuItem.Name = "fermerToolStripMenuItem";
            this.fermerToolStripMenuItem.Size = new System.Drawing.Size(171, 22);
            this.fermerToolStripMenuItem.Text = "Fermer";
            this.fermerToolStripMenuItem.Click += new System.EventHandler(this.fermerToolStripMenuItem_Click);
            // 
            // timerFindInToc
            // 
            this.timerFindInToc.Tick += new System.EventHandler(this.timerFindInToc_Tick);
            // 
            // helpProvider
            // 
            this.helpProvider.HelpNamespace = "C:\\Users\\user\\Documents\\Build\\test2.hxs";
            // 
            // imageListSignIcon
            // 
            this.imageListSignIcon.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListSignIcon.ImageStream")));
            this.imageListSignIcon.TransparentColor = System.Drawing.Color.Transparent;
            this.imageListSignIcon.Images.SetKeyName(0, "certificate_ok.png");
            this.imageListSignIcon.Images.SetKeyName(1, "control_blank.png");
            this.imageListSignIcon.Images.SetKeyName(2, "certificate_information.png");
            this.imageListSignIcon.Images.SetKeyName(3, "certificate_error.png");
            this.imageListSignIcon.Images.SetKeyName(4, "certificate_warning.png");
            // 
            // MainWindow
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1150, 673);
            this.Controls.Add(this.toolStripContainerMainContainer);
            this.Controls.Add(this.menuStrip1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "MainWindow";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "LannevioV3";
            this.Load += new System.EventHandler(this.MainWindow_Load);
            this.Shown += new System.EventHandler(this.MainWindow_Shown);
            this.Resize += new System.EventHandler(this.MainWindow_Resize);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.contextMenuStripDataGridView.ResumeLayout(false);
            this.contextMenuStripWebBrowser.ResumeLayout(false);
            this.contextMenuStripTreeViewMbox.ResumeLayout(false);
            this.toolStripMailAction.ResumeLayout(false);
            this.toolStripMailAction.PerformLayout();
            this.toolStripContainerMainContainer.BottomToolStripPanel.ResumeLayout(false);
            this.toolStripContainerMainContainer.BottomToolStripPanel.PerformLayout();
            this.toolStripContainerMainContainer.ContentPanel.ResumeLayout(false);
            this.toolStripContainerMainContainer.TopToolStripPanel.ResumeLayout(false);
            this.toolStripContainerMainContainer.TopToolStripPanel.PerformLayout();
            this.toolStripContainerMainContainer.ResumeLayout(false);
            this.toolStripContainerMainContainer.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.splitContainerMainView.Panel1.ResumeLayout(false);
            this.splitContainerMainView.Panel2.ResumeLayout(false);
            this.splitContainerMainView.ResumeLayout(false);
            this.splitContainerMailList.Panel1.ResumeLayout(false);
            this.splitContainerMailList.Panel2.ResumeLayout(false);
            this.splitContainerMailList.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewMailList)).EndInit();
            this.panelMailMultiPart.ResumeLayout(false);
            this.toolStripContainerEmail.BottomToolStripPanel.ResumeLayout(false);
            this.toolStripContainerEmail.BottomToolStripPanel.PerformLayout();
            this.toolStripContainerEmail.ContentPanel.ResumeLayout(false);
            this.toolStripContainerEmail.TopToolStripPanel.ResumeLayout(false);
            this.toolStripContainerEmail.TopToolStripPanel.PerformLayout();
            this.toolStripContainerEmail.ResumeLayout(false);
            this.toolStripContainerEmail.PerformLayout();
            this.toolStripInfoPJ.ResumeLayout(false);
            this.toolStripInfoPJ.PerformLayout();
            this.toolStripLabelInfoMail.ResumeLayout(false);
            this.toolStripLabelInfoMail.PerformLayout();
            this.toolStripLabelInfoMailValue.ResumeLayout(false);
            this.toolStripLabelInfoMailValue.PerformLayout();
            this.toolStripInfoTypeEmail.ResumeLayout(false);
            this.toolStripInfoTypeEmail.PerformLayout();
            this.contextMenuStripNotifyLannevio.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
