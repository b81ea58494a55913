/*
 * A settings dialog that loads the program's stored options into stacked panels, lets the user
 * edit them, and writes them back. The constructor reads a hidden XML settings file. When
 * multi-account mode is on, it fills the account grid; otherwise it drops the account-list tree
 * node. OptionWindow_Load calls curOption.load(), then copies the email account, export, global,
 * directory and key settings into the controls. The tree handlers show one panel at a time,
 * matching on node Name. buttonValider_Click checks the mail fields in a fixed order, then
 * saveOptions copies every control back into the objects from curOption and saves them, before the
 * owner applies the options. Cancelling only hides the form, so nothing is written.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using MailStore;
using ControlLannevioV3;
using Options;

namespace LannevioV3
{
    /// <summary>
    /// Description résumée de OptionWindow.
    /// </summary>
    public partial class OptionWindow : System.Windows.Forms.Form
    {
        private string userWorkFolder;
        /// <summary>
        /// Settings read from the XML file in the constructor. This is null when the file is
        /// missing or cannot be deserialised, and multi-account mode then stays off.
        /// </summary>
        private HiddenOptions sysOptions;
        /// <summary>
        /// The first mail account, at index 0 of curOption. It stays null until Load finds one, or
        /// until saveOptions or buttonSmtpAvancer_Click creates one.
        /// </summary>
        private ApiV3EmailParam compteMessagerie;
        private ApiV3ParamApicrypt apiParam;
        private ApiV3AnnuOptions optionsAnnu;
        private ApiV3GlobalOptions globalParam;
        /// <summary>
        /// The caller's option store. Load reads through it, and saveOptions,
        /// buttonSmtpAvancer_Click and buttonForgetX509_Click write through it.
        /// </summary>
        private GestionOption curOption;
        private AddressBookWrapper addressBook;
        /// <summary>
        /// Public certificate text kept apart from textBoxPublicKey, which only shows "OK". It is
        /// filled in Load or by buttonRecupPublicKey_Click, and saveOptions copies it to
        /// globalParam.PublicKey.
        /// </summary>
        private string publicKey;
        private string privateKey;
        /// <summary>
        /// True once the user has picked or typed a private key path. saveOptions reads the key
        /// file only when this is set, so the placeholder text written by Load is never read as a
        /// path.
        /// </summary>
        private bool changePrivateKeyPath;
        /// <summary>
        /// The account list, created only when sysOptions enables multi-account mode. The add and
        /// remove handlers use it and rebuild the grid from it.
        /// </summary>
        private AV3AccountList listAccountAV3;
        private System.Windows.Forms.TreeView treeViewOption;
        private System.Windows.Forms.Button buttonValider;
        private System.Windows.Forms.Button buttonAnnuler;
        private System.Windows.Forms.Panel panelMessagerie;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TextBox textBoxAdrEmail;
        private System.Windows.Forms.TextBox textBoxPassword;
        private System.Windows.Forms.TextBox textBoxComptePop;
        private System.Windows.Forms.TextBox textBoxServerPop;
        private System.Windows.Forms.TextBox textBoxServerSmtp;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Panel panelExportation;
        private System.Windows.Forms.Button buttonSelectExportPath_biologie;
        private System.Windows.Forms.TextBox textBoxExportPath_biologie;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialogSelectExportPath;
        private System.Windows.Forms.CheckBox checkBoxAutoExport;
        private System.Windows.Forms.ComboBox comboBoxExtension_biologie;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Panel panelApicrypt;
        private System.Windows.Forms.Button buttonSelectKeyPath;
        private System.Windows.Forms.TextBox textBoxKeyPath;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Panel panelDivers;
        private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.RadioButton radioButtonFileNameResuText_biologie;
        private System.Windows.Forms.RadioButton radioButtonFileName8Char_biologie;
        private System.Windows.Forms.ErrorProvider errorProvider;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.ComboBox comboBoxDelayDeleteFromSrv;
		private System.Windows.Forms.CheckBox checkBoxKeepOnServer;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.ComboBox comboBoxAutoCheck;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Panel panelImportationAnnuaire;
		private System.Windows.Forms.CheckBox checkBoxImportAnnu;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.TextBox textBoxNom;
        private System.Windows.Forms.TextBox textBoxVille;
        private System.Windows.Forms.ComboBox comboBoxSpe;
        private System.Windows.Forms.ComboBox comboBoxDepartement;
        private System.Windows.Forms.Panel panelSMIME;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.TextBox textBoxSMIMEPrivateKeyPath;
        private System.Windows.Forms.Label label16;
		private System.Windows.Forms.Button buttonSelectPrivateKeyPath;
        private System.Windows.Forms.OpenFileDialog openFileDialog;
		private System.Windows.Forms.CheckBox checkBoxOpenPJAfterSave;
		private System.Windows.Forms.Button buttonRecupPublicKey;
		private System.Windows.Forms.Label label21;
        private System.Windows.Forms.TextBox textBoxPublicKey;
		private System.Windows.Forms.Button buttonPreconfig;
		private System.Windows.Forms.CheckBox checkBoxSignApiDefault;
        private System.Windows.Forms.Button buttonPopAvancer;
        private System.Windows.Forms.Button buttonSmtpAvancer;
        private System.Windows.Forms.ImageList imageList1;
		private System.Windows.Forms.CheckBox checkBoxProxyMode;
        private System.Windows.Forms.Label label22;
		private System.Windows.Forms.Label label23;
        private System.Windows.Forms.TextBox textBoxPasswdPrivateKey;
		private System.Windows.Forms.Button buttonForgetX509;
        private System.Windows.Forms.CheckBox checkBoxDisableCPS;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.RadioButton radioButtonNewMailNoAlerte;
        private System.Windows.Forms.RadioButton radioButtonNewMailShowNotification;
        private System.Windows.Forms.RadioButton radioButtonNewMailShowAlert;
        private System.Windows.Forms.CheckBox checkBoxShowPassword;
		private System.Windows.Forms.CheckBox checkBoxSendSuivi;
		private System.Windows.Forms.ToolTip toolTipInfoSuivi;
        private System.Windows.Forms.GroupBox groupBoxParamLdap;
        private System.Windows.Forms.TextBox textBoxLdapSrv;
        private System.Windows.Forms.Label label24;
        private System.Windows.Forms.CheckBox checkBoxUseLdapApicrypt;
        private System.Windows.Forms.TextBox textBoxBaseDNProxy;
        private System.Windows.Forms.TextBox textBoxBaseDNNoProxy;
        private System.Windows.Forms.Label label26;
        private System.Windows.Forms.Label label25;
		private System.Windows.Forms.CheckBox checkBoxExportPreHPRIM_biologie;
        private System.Windows.Forms.CheckBox checkBoxSplitHPRIM;
        private System.Windows.Forms.RadioButton radioButtonFileNameNomPrenom_biologie;
        private System.Windows.Forms.Panel panelSecurite;
        private System.Windows.Forms.Button buttonChangeSecurityParam;
        private System.Windows.Forms.Panel panelDebug;
		private System.Windows.Forms.Label label13;
        private System.Windows.Forms.ComboBox comboBoxVerboseLevel;
        private System.Windows.Forms.Label label14bis;
        private System.Windows.Forms.CheckBox checkBoxRecordMailInit;
        private System.Windows.Forms.ComboBox comboBox1;
		private System.Windows.Forms.Label label14;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPageBiologie;
        private System.Windows.Forms.TabPage tabPageAutre;
        private System.Windows.Forms.TabPage tabPagePJ;
        private System.Windows.Forms.CheckBox checkBoxExportPreHPRIM_autre;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.RadioButton radioButtonFileNameNomPrenom_autre;
        private System.Windows.Forms.RadioButton radioButtonFileNameResuText_autre;
        private System.Windows.Forms.RadioButton radioButtonFileName8Char_autre;
        private System.Windows.Forms.ComboBox comboBoxExtension_autre;
        private System.Windows.Forms.Label label28;
        private System.Windows.Forms.Button buttonSelectExportPath_autre;
        private System.Windows.Forms.TextBox textBoxExportPath_autre;
        private System.Windows.Forms.Label label27;
        private System.Windows.Forms.CheckBox checkBoxAutoExport_PJ;
        private System.Windows.Forms.Button buttonSelectExportPath_PJ;
        private System.Windows.Forms.TextBox textBoxExportPath_PJ;
        private System.Windows.Forms.Label label29;
        private CheckBox checkBoxShowInTaskBarWhenReduce;
        private CheckBox checkBoxRecordDebugPopDL;
        private CheckBox checkBox_askHPRIMHeader;
        private CheckBox checkBox1;
        private Panel panelMultipleAccount;
        private Label label30;
        private DataGridView dataGridViewShowAccountList;
        private Button buttonRemoveSelectedAccount;
        private Button buttonAddAccount;
        private DataGridViewTextBoxColumn name;
        private DataGridViewTextBoxColumn dataPath;
        private CheckBox checkBoxCryptMailgest;

		/// <summary>
		/// Builds the controls and keeps the shared objects. It then decides, from the hidden XML
		/// settings, whether the account-list page stays in the tree. Option values are not read
		/// here; OptionWindow_Load does that.
		/// </summary>
		public OptionWindow(AddressBookWrapper param_addressBook, GestionOption param_options,string param_userWorkFolder)
		{
			InitializeComponent();
            userWorkFolder = param_userWorkFolder;
			addressBook = param_addressBook;
			// The designer turns off plus/minus buttons and root lines, so expanding every node is
			// the only way the page nodes under "Options" become visible.
			treeViewOption.ExpandAll();
            changePrivateKeyPath = false;
            publicKey = "";
            privateKey = "";
			curOption = param_options;
            toolTipInfoSuivi.SetToolTip(checkBoxSendSuivi, "Lorsqu'Lannevio reçoit un courrier suivi, il confirme la bonne réception\r\naux serveurs tiers de confiance Apicrypt qui consignent l'information dans le journal des échanges ce qui permet à votre correspondant d'être rassuré quant à l'arrivée de son message.\r\n L'accusé suivi n'a pas d'aspect juridique.");

            // Default object, replaced right away by the deserialised file or by null on failure.
            sysOptions = new HiddenOptions();
            try
            {
                System.Xml.Serialization.XmlSerializer serXML = new System.Xml.Serialization.XmlSerializer(typeof(HiddenOptions));
                // A relative path, so the file is looked up in the process's current working
                // directory, not necessarily beside the executable.
                using (System.IO.FileStream fileXML = new System.IO.FileStream("./esoterique.xml", System.IO.FileMode.Open))
                    sysOptions = serXML.Deserialize(fileXML) as HiddenOptions;
            }
            catch (Exception)
            {
                // Any failure, whether a missing file, a locked file or malformed XML, ends here.
                // The null then sends the constructor to the single-account branch below.
                sysOptions = null;
            }
            if ((sysOptions != null) && (sysOptions.MultiAccount == true))
            {
                // The account list lives under the document folder named in the hidden settings.
                // loadAccountList must run before ListAccount is read.
                AV3AccountList accountList = new AV3AccountList(sysOptions.DocumentFolder);
                this.listAccountAV3 = accountList;
                accountList.loadAccountList();
                dataGridViewShowAccountList.Rows.Clear();
                

                System.Collections.ArrayList accountArray = accountList.ListAccount;
                for (int i = 0; i < accountArray.Count; i++)
                {
                    AV3Account curAv3Account = (AV3Account)accountArray[i];
                    // Cell order follows the designer's column order: account name first, then
                    // data folder.
                    string[] row = new string[] { curAv3Account.AccountName, curAv3Account.AccountBaseFolder };
                    this.dataGridViewShowAccountList.Rows.Add(row);
                }
            }
            else
            {
                // Index 7 is the eighth child of "Options", the "Liste des comptes" node in
                // InitializeComponent's order. Adding or reordering nodes there shifts this index.
                treeViewOption.Nodes[0].Nodes.RemoveAt(7);
            }
		}

        /// <summary>
        /// Nettoyage des ressources utilisées.
        /// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only managed disposal releases the designer container, which owns the error
			// provider, image list and tooltip.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

        #region Code généré par le Concepteur Windows Form
        /// <summary>
        /// Designer-built layout. The TreeNode Name values such as "messagerie" and "accountList"
        /// are the keys the tree handlers compare, so renaming one here breaks panel switching.
        /// Every settings panel gets the same 514x208 size, and Load moves them all onto one spot.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.TreeNode treeNode3 = new System.Windows.Forms.TreeNode("Messagerie");
            System.Windows.Forms.TreeNode treeNode4 = new System.Windows.Forms.TreeNode("Exportation");
            System.Windows.Forms.TreeNode treeNode5 = new System.Windows.Forms.TreeNode("Apicrypt");
            System.Windows.Forms.TreeNode treeNode6 = new System.Windows.Forms.TreeNode("S/Mime");
            System.Windows.Forms.TreeNode treeNode7 = new System.Windows.Forms.TreeNode("Annuaire");
            System.Windows.Forms.TreeNode treeNode8 = new System.Windows.Forms.TreeNode("Sécurité");
            System.Windows.Forms.TreeNode treeNode9 = new System.Windows.Forms.TreeNode("Divers");
            System.Windows.Forms.TreeNode treeNode10 = new System.Windows.Forms.TreeNode("Liste des comptes");
            System.Windows.Forms.TreeNode treeNode11 = new System.Windows.Forms.TreeNode("Options", new System.Windows.Forms.TreeNode[] {
            treeNode3,
            treeNode4,
            treeNode5,
            treeNode6,
            treeNode7,
            treeNode8,
            treeNode9,
            treeNode10});
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OptionWindow));
            this.treeViewOption = new System.Windows.Forms.TreeView();
            this.buttonValider = new System.Windows.Forms.Button();
            this.buttonAnnuler = new System.Windows.Forms.Button();
            this.panelMessagerie = new System.Windows.Forms.Panel();
            this.checkBoxShowPassword = new System.Windows.Forms.CheckBox();
            this.buttonPopAvancer = new System.Windows.Forms.Button();
            this.buttonSmtpAvancer = new System.Windows.Forms.Button();
            this.label12 = new System.Windows.Forms.Label();
            this.comboBoxAutoCheck = new System.Windows.Forms.ComboBox();
            this.label11 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.comboBoxDelayDeleteFromSrv = new System.Windows.Forms.ComboBox();
            this.checkBoxKeepOnServer = new System.Windows.Forms.CheckBox();
            this.textBoxAdrEmail = new System.Windows.Forms.TextBox();
            this.textBoxPassword = new System.Windows.Forms.TextBox();
            this.textBoxComptePop = new System.Windows.Forms.TextBox();
            this.textBoxServerPop = new System.Windows.Forms.TextBox();
            this.textBoxServerSmtp = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.panelExportation = new System.Windows.Forms.Panel();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPageBiologie = new System.Windows.Forms.TabPage();
            this.label1 = new System.Windows.Forms.Label();
            this.checkBoxAutoExport = new System.Windows.Forms.CheckBox();
            this.checkBoxExportPreHPRIM_biologie = new System.Windows.Forms.CheckBox();
            this.textBoxExportPath_biologie = new System.Windows.Forms.TextBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.radioButtonFileNameNomPrenom_biologie = new System.Windows.Forms.RadioButton();
            this.radioButtonFileNameResuText_biologie = new System.Windows.Forms.RadioButton();
            this.radioButtonFileName8Char_biologie = new System.Windows.Forms.RadioButton();
            this.comboBoxExtension_biologie = new System.Windows.Forms.ComboBox();
            this.label7 = new System.Windows.Forms.Label();
            this.buttonSelectExportPath_biologie = new System.Windows.Forms.Button();
            this.tabPageAutre = new System.Windows.Forms.TabPage();
            this.checkBoxExportPreHPRIM_autre = new System.Windows.Forms.CheckBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.radioButtonFileNameNomPrenom_autre = new System.Windows.Forms.RadioButton();
            this.radioButtonFileNameResuText_autre = new System.Windows.Forms.RadioButton();
            this.radioButtonFileName8Char_autre = new System.Windows.Forms.RadioButton();
            this.comboBoxExtension_autre = new System.Windows.Forms.ComboBox();
            this.label28 = new System.Windows.Forms.Label();
            this.buttonSelectExportPath_autre = new System.Windows.Forms.Button();
            this.textBoxExportPath_autre = new System.Windows.Forms.TextBox();
            this.label27 = new System.Windows.Forms.Label();
            this.tabPagePJ = new System.Windows.Forms.TabPage();
            this.checkBoxAutoExport_PJ = new System.Windows.Forms.CheckBox();
            this.buttonSelectExportPath_PJ = new System.Windows.Forms.Button();
            this.textBoxExportPath_PJ = new System.Windows.Forms.TextBox();
            this.label29 = new System.Windows.Forms.Label();
            this.panelMultipleAccount = new Panel();
            this.buttonRemoveSelectedAccount = new Button();
            this.buttonAddAccount = new Button();
            this.dataGridViewShowAccountList = new DataGridView();
            this.name = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataPath = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.label30 = new System.Windows.Forms.Label();
            this.folderBrowserDialogSelectExportPath = new System.Windows.Forms.FolderBrowserDialog();
            this.panelApicrypt = new System.Windows.Forms.Panel();
            this.checkBoxProxyMode = new System.Windows.Forms.CheckBox();
            this.checkBoxSignApiDefault = new System.Windows.Forms.CheckBox();
            this.buttonSelectKeyPath = new System.Windows.Forms.Button();
            this.textBoxKeyPath = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.panelDivers = new System.Windows.Forms.Panel();
            this.checkBox_askHPRIMHeader = new System.Windows.Forms.CheckBox();
            this.checkBoxRecordDebugPopDL = new System.Windows.Forms.CheckBox();
            this.checkBoxShowInTaskBarWhenReduce = new System.Windows.Forms.CheckBox();
            this.checkBoxSplitHPRIM = new System.Windows.Forms.CheckBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.radioButtonNewMailNoAlerte = new System.Windows.Forms.RadioButton();
            this.radioButtonNewMailShowNotification = new System.Windows.Forms.RadioButton();
            this.radioButtonNewMailShowAlert = new System.Windows.Forms.RadioButton();
            this.checkBoxOpenPJAfterSave = new System.Windows.Forms.CheckBox();
            this.checkBoxSendSuivi = new System.Windows.Forms.CheckBox();
            this.checkBoxDisableCPS = new System.Windows.Forms.CheckBox();
            this.buttonForgetX509 = new System.Windows.Forms.Button();
            this.checkBoxCryptMailgest = new System.Windows.Forms.CheckBox();
            this.errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.panelImportationAnnuaire = new System.Windows.Forms.Panel();
            this.groupBoxParamLdap = new System.Windows.Forms.GroupBox();
            this.textBoxBaseDNProxy = new System.Windows.Forms.TextBox();
            this.textBoxBaseDNNoProxy = new System.Windows.Forms.TextBox();
            this.label26 = new System.Windows.Forms.Label();
            this.label25 = new System.Windows.Forms.Label();
            this.textBoxLdapSrv = new System.Windows.Forms.TextBox();
            this.label24 = new System.Windows.Forms.Label();
            this.checkBoxUseLdapApicrypt = new System.Windows.Forms.CheckBox();
            this.label15 = new System.Windows.Forms.Label();
            this.label16 = new System.Windows.Forms.Label();
            this.label17 = new System.Windows.Forms.Label();
            this.label18 = new System.Windows.Forms.Label();
            this.textBoxNom = new System.Windows.Forms.TextBox();
            this.textBoxVille = new System.Windows.Forms.TextBox();
            this.comboBoxSpe = new System.Windows.Forms.ComboBox();
            this.comboBoxDepartement = new System.Windows.Forms.ComboBox();
            this.checkBoxImportAnnu = new System.Windows.Forms.CheckBox();
            this.panelSMIME = new System.Windows.Forms.Panel();
            this.label23 = new System.Windows.Forms.Label();
            this.textBoxPasswdPrivateKey = new System.Windows.Forms.TextBox();
            this.label22 = new System.Windows.Forms.Label();
            this.textBoxPublicKey = new System.Windows.Forms.TextBox();
            this.label21 = new System.Windows.Forms.Label();
            this.buttonRecupPublicKey = new System.Windows.Forms.Button();
            this.buttonSelectPrivateKeyPath = new System.Windows.Forms.Button();
            this.textBoxSMIMEPrivateKeyPath = new System.Windows.Forms.TextBox();
            this.label20 = new System.Windows.Forms.Label();
            this.label19 = new System.Windows.Forms.Label();
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.buttonPreconfig = new System.Windows.Forms.Button();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.toolTipInfoSuivi = new System.Windows.Forms.ToolTip(this.components);
            this.panelSecurite = new Panel();
            this.buttonChangeSecurityParam = new Button();
            this.panelDebug = new Panel();
            this.checkBoxRecordMailInit = new CheckBox();
            this.comboBoxVerboseLevel = new System.Windows.Forms.ComboBox();
            this.label14bis = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.panelMessagerie.SuspendLayout();
            this.panelExportation.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabPageBiologie.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.tabPageAutre.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.tabPagePJ.SuspendLayout();
            this.panelMultipleAccount.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewShowAccountList)).BeginInit();
            this.panelApicrypt.SuspendLayout();
            this.panelDivers.SuspendLayout();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            this.panelImportationAnnuaire.SuspendLayout();
            this.groupBoxParamLdap.SuspendLayout();
            this.panelSMIME.SuspendLayout();
            this.panelSecurite.SuspendLayout();
            this.panelDebug.SuspendLayout();
            this.SuspendLayout();
            // 
            // treeViewOption
            // 
            this.treeViewOption.Location = new System.Drawing.Point(1, 0);
            this.treeViewOption.Name = "treeViewOption";
            treeNode3.Name = "messagerie";
            treeNode3.Text = "Messagerie";
            treeNode4.Name = "exportation";
            treeNode4.Text = "Exportation";
            treeNode5.Name = "apicrypt";
            treeNode5.Text = "Apicrypt";
            treeNode6.Name = "SMIME";
            treeNode6.Text = "S/Mime";
            treeNode7.Name = "annuaire";
            treeNode7.Text = "Annuaire";
            treeNode8.Name = "securite";
            treeNode8.Text = "Sécurité";
            treeNode9.Name = "divers";
            treeNode9.Text = "Divers";
            treeNode10.Name = "accountList";
            treeNode10.Text = "Liste des comptes";
            treeNode11.Checked = true;
            treeNode11.Name = "OptionNode";
            treeNode11.Text = "Options";
            this.treeViewOption.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
            treeNode11});
            this.treeViewOption.PathSeparator = "";
            this.treeViewOption.Scrollable = false;
            this.treeViewOption.ShowLines = false;
            this.treeViewOption.ShowPlusMinus = false;
            this.treeViewOption.ShowRootLines = false;
            this.treeViewOption.Size = new System.Drawing.Size(126, 246);
            this.treeViewOption.TabIndex = 1;
            this.treeViewOption.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeViewOption_AfterSelect);
            this.treeViewOption.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.treeViewOption_NodeMouseClick);
            // 
            // buttonValider
            // 
            this.buttonValider.Location = new System.Drawing.Point(536, 218);
            this.buttonValider.Name = "buttonValider";
            this.buttonValider.Size = new System.Drawing.Size(111, 28);
            this.buttonValider.TabIndex = 3;
            this.buttonValider.Text = "Valider";
            this.buttonValider.UseVisualStyleBackColor = true;
            this.buttonValider.Click += new System.EventHandler(this.buttonValider_Click);
            // 
            // buttonAnnuler
            // 
            this.buttonAnnuler.Location = new System.Drawing.Point(133, 218);
            this.buttonAnnuler.Name = "buttonAnnuler";
            this.buttonAnnuler.Size = new System.Drawing.Size(111, 28);
            this.buttonAnnuler.TabIndex = 4;
            this.buttonAnnuler.Text = "Annuler";
            this.buttonAnnuler.UseVisualStyleBackColor = true;
            this.buttonAnnuler.Click += new System.EventHandler(this.buttonAnnuler_Click);
            // 
            // panelMessagerie
            // 
            this.panelMessagerie.Controls.Add(this.checkBoxShowPassword);
            this.panelMessagerie.Controls.Add(this.buttonPopAvancer);
            this.panelMessagerie.Controls.Add(this.buttonSmtpAvancer);
            this.panelMessagerie.Controls.Add(this.label12);
            this.panelMessagerie.Controls.Add(this.comboBoxAutoCheck);
            this.panelMessagerie.Controls.Add(this.label11);
            this.panelMessagerie.Controls.Add(this.label10);
            this.panelMessagerie.Controls.Add(this.label9);
            this.panelMessagerie.Controls.Add(this.comboBoxDelayDeleteFromSrv);
            this.panelMessagerie.Controls.Add(this.checkBoxKeepOnServer);
            this.panelMessagerie.Controls.Add(this.textBoxAdrEmail);
            this.panelMessagerie.Controls.Add(this.textBoxPassword);
            this.panelMessagerie.Controls.Add(this.textBoxComptePop);
            this.panelMessagerie.Controls.Add(this.textBoxServerPop);
            this.panelMessagerie.Controls.Add(this.textBoxServerSmtp);
            this.panelMessagerie.Controls.Add(this.label6);
            this.panelMessagerie.Controls.Add(this.label5);
            this.panelMessagerie.Controls.Add(this.label4);
            this.panelMessagerie.Controls.Add(this.label3);
            this.panelMessagerie.Controls.Add(this.label2);
            this.panelMessagerie.Location = new System.Drawing.Point(133, 4);
            this.panelMessagerie.Name = "panelMessagerie";
            this.panelMessagerie.Size = new System.Drawing.Size(514, 208);
            this.panelMessagerie.TabIndex = 5;
            // 
            // checkBoxShowPassword
            // 
            this.checkBoxShowPassword.AutoSize = true;
            this.checkBoxShowPassword.Location = new System.Drawing.Point(454, 92);
            this.checkBoxShowPassword.Name = "checkBoxShowPassword";
            this.checkBoxShowPassword.Size = new System.Drawing.Size(44, 17);
            this.checkBoxShowPassword.TabIndex = 20;
            this.checkBoxShowPassword.Text = "Voir";
            this.checkBoxShowPassword.UseVisualStyleBackColor = true;
            this.checkBoxShowPassword.CheckedChanged += new System.EventHandler(this.checkBoxShowPassword_CheckedChanged);
            // 
            // buttonPopAvancer
            // 
            this.buttonPopAvancer.Enabled = false;
            this.buttonPopAvancer.Location = new System.Drawing.Point(450, 39);
            this.buttonPopAvancer.Name = "buttonPopAvancer";
            this.buttonPopAvancer.Size = new System.Drawing.Size(59, 23);
            this.buttonPopAvancer.TabIndex = 19;
            this.buttonPopAvancer.Text = "Avancées";
            this.buttonPopAvancer.UseVisualStyleBackColor = true;
            this.buttonPopAvancer.Click += new System.EventHandler(this.buttonPopAvancer_Click);
            // 
            // buttonSmtpAvancer
            // 
            this.buttonSmtpAvancer.Location = new System.Drawing.Point(450, 11);
            this.buttonSmtpAvancer.Name = "buttonSmtpAvancer";
            this.buttonSmtpAvancer.Size = new System.Drawing.Size(59, 23);
            this.buttonSmtpAvancer.TabIndex = 18;
            this.buttonSmtpAvancer.Text = "Avancées";
            this.buttonSmtpAvancer.UseVisualStyleBackColor = true;
            this.buttonSmtpAvancer.Click += new System.EventHandler(this.buttonSmtpAvancer_Click);
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(306, 168);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(112, 13);
            this.label12.TabIndex = 16;
            this.label12.Text = "Minutes ( 0 = jamais  ) ";
            // 
            // comboBoxAutoCheck
            // 
            this.comboBoxAutoCheck.FormattingEnabled = true;
            this.comboBoxAutoCheck.Items.AddRange(new object[] {
            "0",
            "5",
            "10",
            "15",
            "30",
            "60",
            "240"});
            this.comboBoxAutoCheck.Location = new System.Drawing.Point(258, 165);
            this.comboBoxAutoCheck.Name = "comboBoxAutoCheck";
            this.comboBoxAutoCheck.Size = new System.Drawing.Size(42, 21);
            this.comboBoxAutoCheck.TabIndex = 15;
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(24, 168);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(228, 13);
            this.label11.TabIndex = 14;
            this.label11.Text = "Relever automatiquement le courrier toutes les ";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(375, 142);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(94, 13);
            this.label10.TabIndex = 13;
            this.label10.Text = "Jours ( 0 = jamais )";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(235, 142);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(86, 13);
            this.label9.TabIndex = 12;
            this.label9.Text = "Supprimer après ";
            // 
            // comboBoxDelayDeleteFromSrv
            // 
            this.comboBoxDelayDeleteFromSrv.Enabled = false;
            this.comboBoxDelayDeleteFromSrv.FormattingEnabled = true;
            this.comboBoxDelayDeleteFromSrv.Items.AddRange(new object[] {
            "1 ",
            "2 ",
            "3 ",
            "7 ",
            "15 ",
            "0"});
            this.comboBoxDelayDeleteFromSrv.Location = new System.Drawing.Point(327, 139);
            this.comboBoxDelayDeleteFromSrv.Name = "comboBoxDelayDeleteFromSrv";
            this.comboBoxDelayDeleteFromSrv.Size = new System.Drawing.Size(42, 21);
            this.comboBoxDelayDeleteFromSrv.TabIndex = 11;
            // 
            // checkBoxKeepOnServer
            // 
            this.checkBoxKeepOnServer.AutoSize = true;
            this.checkBoxKeepOnServer.Location = new System.Drawing.Point(27, 141);
            this.checkBoxKeepOnServer.Name = "checkBoxKeepOnServer";
            this.checkBoxKeepOnServer.Size = new System.Drawing.Size(194, 17);
            this.checkBoxKeepOnServer.TabIndex = 10;
            this.checkBoxKeepOnServer.Text = "Laisser les messages sur le serveur ";
            this.checkBoxKeepOnServer.UseVisualStyleBackColor = true;
            this.checkBoxKeepOnServer.CheckedChanged += new System.EventHandler(this.checkBoxKeepOnServer_CheckedChanged);
            // 
            // textBoxAdrEmail
            // 
            this.textBoxAdrEmail.Location = new System.Drawing.Point(108, 115);
            this.textBoxAdrEmail.Name = "textBoxAdrEmail";
            this.textBoxAdrEmail.Size = new System.Drawing.Size(336, 20);
            this.textBoxAdrEmail.TabIndex = 9;
            this.textBoxAdrEmail.Leave += new global::System.EventHandler(this.textBoxAdrEmail_Leave);
            // 
            // textBoxPassword
            // 
            this.textBoxPassword.Location = new System.Drawing.Point(108, 89);
            this.textBoxPassword.Name = "textBoxPassword";
            this.textBoxPassword.PasswordChar = '*';
            this.textBoxPassword.Size = new System.Drawing.Size(336, 20);
            this.textBoxPassword.TabIndex = 8;
            // 
            // textBoxComptePop
            // 
            this.textBoxComptePop.Location = new System.Drawing.Point(108, 63);
            this.textBoxComptePop.Name = "textBoxComptePop";
            this.textBoxComptePop.Size = new System.Drawing.Size(336, 20);
            this.textBoxComptePop.TabIndex = 7;
            // 
            // textBoxServerPop
            // 
            this.textBoxServerPop.Location = new System.Drawing.Point(108, 37);
            this.textBoxServerPop.Name = "textBoxServerPop";
            this.textBoxServerPop.Size = new System.Drawing.Size(336, 20);
            this.textBoxServerPop.TabIndex = 6;
            // 
            // textBoxServerSmtp
            // 
            this.textBoxServerSmtp.Location = new System.Drawing.Point(108, 12);
            this.textBoxServerSmtp.Name = "textBoxServerSmtp";
            this.textBoxServerSmtp.Size = new System.Drawing.Size(336, 20);
            this.textBoxServerSmtp.TabIndex = 5;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(28, 118);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(73, 13);
            this.label6.TabIndex = 4;
            this.label6.Text = "Adresse Email";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(28, 92);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(71, 13);
            this.label5.TabIndex = 3;
            this.label5.Text = "Mot de passe";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(31, 70);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(68, 13);
            this.label4.TabIndex = 2;
            this.label4.Text = "Compte POP";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(24, 44);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(75, 13);
            this.label3.TabIndex = 1;
            this.label3.Text = "Serveur POP3";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(28, 19);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(71, 13);
            this.label2.TabIndex = 0;
            this.label2.Text = "Serveur Smtp";
            // 
            // panelExportation
            // 
            this.panelExportation.Controls.Add(this.tabControl1);
            this.panelExportation.Location = new System.Drawing.Point(133, 4);
            this.panelExportation.Name = "panelExportation";
            this.panelExportation.Size = new System.Drawing.Size(514, 208);
            this.panelExportation.TabIndex = 6;
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPageBiologie);
            this.tabControl1.Controls.Add(this.tabPageAutre);
            this.tabControl1.Controls.Add(this.tabPagePJ);
            this.tabControl1.Location = new System.Drawing.Point(10, 5);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(499, 199);
            this.tabControl1.TabIndex = 8;
            this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
            // 
            // tabPageBiologie
            // 
            this.tabPageBiologie.Controls.Add(this.label1);
            this.tabPageBiologie.Controls.Add(this.checkBoxAutoExport);
            this.tabPageBiologie.Controls.Add(this.checkBoxExportPreHPRIM_biologie);
            this.tabPageBiologie.Controls.Add(this.textBoxExportPath_biologie);
            this.tabPageBiologie.Controls.Add(this.groupBox1);
            this.tabPageBiologie.Controls.Add(this.comboBoxExtension_biologie);
            this.tabPageBiologie.Controls.Add(this.label7);
            this.tabPageBiologie.Controls.Add(this.buttonSelectExportPath_biologie);
            this.tabPageBiologie.Location = new System.Drawing.Point(4, 22);
            this.tabPageBiologie.Name = "tabPageBiologie";
            this.tabPageBiologie.Padding = new global::System.Windows.Forms.Padding(3);
            this.tabPageBiologie.Size = new System.Drawing.Size(491, 173);
            this.tabPageBiologie.TabIndex = 0;
            this.tabPageBiologie.Text = "Biologie";
            this.tabPageBiologie.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(5, 28);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(173, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Dossier d\'exportation des résultats :";
            // 
            // checkBoxAutoExport
            // 
            this.checkBoxAutoExport.AutoSize = true;
            this.checkBoxAutoExport.Location = new System.Drawing.Point(3, 8);
            this.checkBoxAutoExport.Name = "checkBoxAutoExport";
            this.checkBoxAutoExport.Size = new System.Drawing.Size(423, 17);
            this.checkBoxAutoExport.TabIndex = 5;
            this.checkBoxAutoExport.Text = "Exporter Automatiquement lors de la récéption les résultats dans le dossier \"Biol" +
    "ogie\"";
            this.checkBoxAutoExport.UseVisualStyleBackColor = true;
            // 
            // checkBoxExportPreHPRIM_biologie
            // 
            this.checkBoxExportPreHPRIM_biologie.AutoSize = true;
            this.checkBoxExportPreHPRIM_biologie.Location = new System.Drawing.Point(6, 146);
            this.checkBoxExportPreHPRIM_biologie.Name = "checkBoxExportPreHPRIM_biologie";
            this.checkBoxExportPreHPRIM_biologie.Size = new System.Drawing.Size(225, 17);
            this.checkBoxExportPreHPRIM_biologie.TabIndex = 7;
            this.checkBoxExportPreHPRIM_biologie.Text = "Exporter la pré-entête HPRIM ( HelloCom )";
            this.checkBoxExportPreHPRIM_biologie.UseVisualStyleBackColor = true;
            // 
            // textBoxExportPath_biologie
            // 
            this.textBoxExportPath_biologie.Location = new System.Drawing.Point(6, 45);
            this.textBoxExportPath_biologie.Name = "textBoxExportPath_biologie";
            this.textBoxExportPath_biologie.Size = new System.Drawing.Size(390, 20);
            this.textBoxExportPath_biologie.TabIndex = 1;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.radioButtonFileNameNomPrenom_biologie);
            this.groupBox1.Controls.Add(this.radioButtonFileNameResuText_biologie);
            this.groupBox1.Controls.Add(this.radioButtonFileName8Char_biologie);
            this.groupBox1.Location = new System.Drawing.Point(6, 90);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(480, 50);
            this.groupBox1.TabIndex = 6;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Nom des fichiers exportés";
            // 
            // radioButtonFileNameNomPrenom_biologie
            // 
            this.radioButtonFileNameNomPrenom_biologie.AutoSize = true;
            this.radioButtonFileNameNomPrenom_biologie.Location = new System.Drawing.Point(175, 19);
            this.radioButtonFileNameNomPrenom_biologie.Name = "radioButtonFileNameNomPrenom_biologie";
            this.radioButtonFileNameNomPrenom_biologie.Size = new System.Drawing.Size(173, 17);
            this.radioButtonFileNameNomPrenom_biologie.TabIndex = 2;
            this.radioButtonFileNameNomPrenom_biologie.TabStop = true;
            this.radioButtonFileNameNomPrenom_biologie.Text = "Resutextxxx_<prenom>_<nom>";
            this.radioButtonFileNameNomPrenom_biologie.UseVisualStyleBackColor = true;
            // 
            // radioButtonFileNameResuText_biologie
            // 
            this.radioButtonFileNameResuText_biologie.AutoSize = true;
            this.radioButtonFileNameResuText_biologie.Location = new System.Drawing.Point(379, 19);
            this.radioButtonFileNameResuText_biologie.Name = "radioButtonFileNameResuText_biologie";
            this.radioButtonFileNameResuText_biologie.Size = new System.Drawing.Size(82, 17);
            this.radioButtonFileNameResuText_biologie.TabIndex = 1;
            this.radioButtonFileNameResuText_biologie.TabStop = true;
            this.radioButtonFileNameResuText_biologie.Text = "Resutextxxx";
            this.radioButtonFileNameResuText_biologie.UseVisualStyleBackColor = true;
            // 
            // radioButtonFileName8Char_biologie
            // 
            this.radioButtonFileName8Char_biologie.AutoSize = true;
            this.radioButtonFileName8Char_biologie.Checked = true;
            this.radioButtonFileName8Char_biologie.Location = new System.Drawing.Point(34, 19);
            this.radioButtonFileName8Char_biologie.Name = "radioButtonFileName8Char_biologie";
            this.radioButtonFileName8Char_biologie.Size = new System.Drawing.Size(108, 17);
            this.radioButtonFileName8Char_biologie.TabIndex = 0;
            this.radioButtonFileName8Char_biologie.TabStop = true;
            this.radioButtonFileName8Char_biologie.Text = "8 caractères maxi";
            this.radioButtonFileName8Char_biologie.UseVisualStyleBackColor = true;
            // 
            // comboBoxExtension_biologie
            // 
            this.comboBoxExtension_biologie.FormattingEnabled = true;
            this.comboBoxExtension_biologie.Items.AddRange(new object[] {
            "Txt",
            "Dat",
            "hpm",
            "hpr",
            "lab",
            "res"});
            this.comboBoxExtension_biologie.Location = new System.Drawing.Point(68, 68);
            this.comboBoxExtension_biologie.Name = "comboBoxExtension_biologie";
            this.comboBoxExtension_biologie.Size = new System.Drawing.Size(121, 21);
            this.comboBoxExtension_biologie.TabIndex = 4;
            this.comboBoxExtension_biologie.Text = "txt";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(7, 71);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(59, 13);
            this.label7.TabIndex = 3;
            this.label7.Text = "Extension :";
            // 
            // buttonSelectExportPath_biologie
            // 
            this.buttonSelectExportPath_biologie.Location = new System.Drawing.Point(402, 42);
            this.buttonSelectExportPath_biologie.Name = "buttonSelectExportPath_biologie";
            this.buttonSelectExportPath_biologie.Size = new System.Drawing.Size(75, 23);
            this.buttonSelectExportPath_biologie.TabIndex = 2;
            this.buttonSelectExportPath_biologie.Text = "Choisir...";
            this.buttonSelectExportPath_biologie.UseVisualStyleBackColor = true;
            this.buttonSelectExportPath_biologie.Click += new System.EventHandler(this.buttonSelectExportPath_Click);
            // 
            // tabPageAutre
            // 
            this.tabPageAutre.Controls.Add(this.checkBoxExportPreHPRIM_autre);
            this.tabPageAutre.Controls.Add(this.groupBox3);
            this.tabPageAutre.Controls.Add(this.comboBoxExtension_autre);
            this.tabPageAutre.Controls.Add(this.label28);
            this.tabPageAutre.Controls.Add(this.buttonSelectExportPath_autre);
            this.tabPageAutre.Controls.Add(this.textBoxExportPath_autre);
            this.tabPageAutre.Controls.Add(this.label27);
            this.tabPageAutre.Location = new System.Drawing.Point(4, 22);
            this.tabPageAutre.Name = "tabPageAutre";
            this.tabPageAutre.Padding = new global::System.Windows.Forms.Padding(3);
            this.tabPageAutre.Size = new System.Drawing.Size(491, 173);
            this.tabPageAutre.TabIndex = 1;
            this.tabPageAutre.Text = "Courrier";
            this.tabPageAutre.UseVisualStyleBackColor = true;
            // 
            // checkBoxExportPreHPRIM_autre
            // 
            this.checkBoxExportPreHPRIM_autre.AutoSize = true;
            this.checkBoxExportPreHPRIM_autre.Location = new System.Drawing.Point(3, 146);
            this.checkBoxExportPreHPRIM_autre.Name = "checkBoxExportPreHPRIM_autre";
            this.checkBoxExportPreHPRIM_autre.Size = new System.Drawing.Size(225, 17);
            this.checkBoxExportPreHPRIM_autre.TabIndex = 11;
            this.checkBoxExportPreHPRIM_autre.Text = "Exporter la pré-entête HPRIM ( HelloCom )";
            this.checkBoxExportPreHPRIM_autre.UseVisualStyleBackColor = true;
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.radioButtonFileNameNomPrenom_autre);
            this.groupBox3.Controls.Add(this.radioButtonFileNameResuText_autre);
            this.groupBox3.Controls.Add(this.radioButtonFileName8Char_autre);
            this.groupBox3.Location = new System.Drawing.Point(3, 87);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(480, 50);
            this.groupBox3.TabIndex = 10;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Nom des fichiers exportés";
            // 
            // radioButtonFileNameNomPrenom_autre
            // 
            this.radioButtonFileNameNomPrenom_autre.AutoSize = true;
            this.radioButtonFileNameNomPrenom_autre.Location = new System.Drawing.Point(175, 19);
            this.radioButtonFileNameNomPrenom_autre.Name = "radioButtonFileNameNomPrenom_autre";
            this.radioButtonFileNameNomPrenom_autre.Size = new System.Drawing.Size(173, 17);
            this.radioButtonFileNameNomPrenom_autre.TabIndex = 2;
            this.radioButtonFileNameNomPrenom_autre.TabStop = true;
            this.radioButtonFileNameNomPrenom_autre.Text = "Resutextxxx_<prenom>_<nom>";
            this.radioButtonFileNameNomPrenom_autre.UseVisualStyleBackColor = true;
            // 
            // radioButtonFileNameResuText_autre
            // 
            this.radioButtonFileNameResuText_autre.AutoSize = true;
            this.radioButtonFileNameResuText_autre.Location = new System.Drawing.Point(379, 19);
            this.radioButtonFileNameResuText_autre.Name = "radioButtonFileNameResuText_autre";
            this.radioButtonFileNameResuText_autre.Size = new System.Drawing.Size(82, 17);
            this.radioButtonFileNameResuText_autre.TabIndex = 1;
            this.radioButtonFileNameResuText_autre.TabStop = true;
            this.radioButtonFileNameResuText_autre.Text = "Resutextxxx";
            this.radioButtonFileNameResuText_autre.UseVisualStyleBackColor = true;
            // 
            // radioButtonFileName8Char_autre
            // 
            this.radioButtonFileName8Char_autre.AutoSize = true;
            this.radioButtonFileName8Char_autre.Checked = true;
            this.radioButtonFileName8Char_autre.Location = new System.Drawing.Point(34, 19);
            this.radioButtonFileName8Char_autre.Name = "radioButtonFileName8Char_autre";
            this.radioButtonFileName8Char_autre.Size = new System.Drawing.Size(108, 17);
            this.radioButtonFileName8Char_autre.TabIndex = 0;
            this.radioButtonFileName8Char_autre.TabStop = true;
            this.radioButtonFileName8Char_autre.Text = "8 caractères maxi";
            this.radioButtonFileName8Char_autre.UseVisualStyleBackColor = true;
            // 
            // comboBoxExtension_autre
            // 
            this.comboBoxExtension_autre.FormattingEnabled = true;
            this.comboBoxExtension_autre.Items.AddRange(new object[] {
            "Txt",
            "Dat",
            "hpm",
            "hpr",
            "lab",
            "res"});
            this.comboBoxExtension_autre.Location = new System.Drawing.Point(62, 57);
            this.comboBoxExtension_autre.Name = "comboBoxExtension_autre";
            this.comboBoxExtension_autre.Size = new System.Drawing.Size(121, 21);
            this.comboBoxExtension_autre.TabIndex = 9;
            this.comboBoxExtension_autre.Text = "txt";
            this.comboBoxExtension_autre.SelectedIndexChanged += new System.EventHandler(this.comboBoxExtension_autre_SelectedIndexChanged);
            // 
            // label28
            // 
            this.label28.AutoSize = true;
            this.label28.Location = new System.Drawing.Point(3, 61);
            this.label28.Name = "label28";
            this.label28.Size = new System.Drawing.Size(59, 13);
            this.label28.TabIndex = 8;
            this.label28.Text = "Extension :";
            // 
            // buttonSelectExportPath_autre
            // 
            this.buttonSelectExportPath_autre.Location = new System.Drawing.Point(398, 27);
            this.buttonSelectExportPath_autre.Name = "buttonSelectExportPath_autre";
            this.buttonSelectExportPath_autre.Size = new System.Drawing.Size(75, 23);
            this.buttonSelectExportPath_autre.TabIndex = 3;
            this.buttonSelectExportPath_autre.Text = "Choisir...";
            this.buttonSelectExportPath_autre.UseVisualStyleBackColor = true;
            this.buttonSelectExportPath_autre.Click += new System.EventHandler(this.buttonSelectExportPath_autre_Click);
            // 
            // textBoxExportPath_autre
            // 
            this.textBoxExportPath_autre.Location = new System.Drawing.Point(0, 29);
            this.textBoxExportPath_autre.Name = "textBoxExportPath_autre";
            this.textBoxExportPath_autre.Size = new System.Drawing.Size(390, 20);
            this.textBoxExportPath_autre.TabIndex = 2;
            // 
            // label27
            // 
            this.label27.AutoSize = true;
            this.label27.Location = new System.Drawing.Point(3, 7);
            this.label27.Name = "label27";
            this.label27.Size = new System.Drawing.Size(174, 13);
            this.label27.TabIndex = 1;
            this.label27.Text = "Dossier d\'exportation des courriers :";
            // 
            // tabPagePJ
            // 
            this.tabPagePJ.Controls.Add(this.checkBoxAutoExport_PJ);
            this.tabPagePJ.Controls.Add(this.buttonSelectExportPath_PJ);
            this.tabPagePJ.Controls.Add(this.textBoxExportPath_PJ);
            this.tabPagePJ.Controls.Add(this.label29);
            this.tabPagePJ.Location = new System.Drawing.Point(4, 22);
            this.tabPagePJ.Name = "tabPagePJ";
            this.tabPagePJ.Size = new System.Drawing.Size(491, 173);
            this.tabPagePJ.TabIndex = 2;
            this.tabPagePJ.Text = "Pièces jointes";
            this.tabPagePJ.UseVisualStyleBackColor = true;
            // 
            // checkBoxAutoExport_PJ
            // 
            this.checkBoxAutoExport_PJ.AutoSize = true;
            this.checkBoxAutoExport_PJ.Location = new System.Drawing.Point(3, 6);
            this.checkBoxAutoExport_PJ.Name = "checkBoxAutoExport_PJ";
            this.checkBoxAutoExport_PJ.Size = new System.Drawing.Size(150, 17);
            this.checkBoxAutoExport_PJ.TabIndex = 7;
            this.checkBoxAutoExport_PJ.Text = "Exporter Automatiquement";
            this.checkBoxAutoExport_PJ.UseVisualStyleBackColor = true;
            // 
            // buttonSelectExportPath_PJ
            // 
            this.buttonSelectExportPath_PJ.Location = new System.Drawing.Point(402, 46);
            this.buttonSelectExportPath_PJ.Name = "buttonSelectExportPath_PJ";
            this.buttonSelectExportPath_PJ.Size = new System.Drawing.Size(75, 23);
            this.buttonSelectExportPath_PJ.TabIndex = 6;
            this.buttonSelectExportPath_PJ.Text = "Choisir...";
            this.buttonSelectExportPath_PJ.UseVisualStyleBackColor = true;
            this.buttonSelectExportPath_PJ.Click += new System.EventHandler(this.buttonSelectExportPath_PJ_Click);
            // 
            // textBoxExportPath_PJ
            // 
            this.textBoxExportPath_PJ.Location = new System.Drawing.Point(6, 49);
            this.textBoxExportPath_PJ.Name = "textBoxExportPath_PJ";
            this.textBoxExportPath_PJ.Size = new System.Drawing.Size(390, 20);
            this.textBoxExportPath_PJ.TabIndex = 5;
            // 
            // label29
            // 
            this.label29.AutoSize = true;
            this.label29.Location = new System.Drawing.Point(3, 29);
            this.label29.Name = "label29";
            this.label29.Size = new System.Drawing.Size(111, 13);
            this.label29.TabIndex = 4;
            this.label29.Text = "Dossier d\'exportation :";
            // 
            // panelMultipleAccount
            // 
            this.panelMultipleAccount.Controls.Add(this.buttonRemoveSelectedAccount);
            this.panelMultipleAccount.Controls.Add(this.buttonAddAccount);
            this.panelMultipleAccount.Controls.Add(this.dataGridViewShowAccountList);
            this.panelMultipleAccount.Controls.Add(this.label30);
            this.panelMultipleAccount.Location = new System.Drawing.Point(0, 0);
            this.panelMultipleAccount.Name = "panelMultipleAccount";
            this.panelMultipleAccount.Size = new System.Drawing.Size(514, 208);
            this.panelMultipleAccount.TabIndex = 28;
            // 
            // buttonRemoveSelectedAccount
            // 
            this.buttonRemoveSelectedAccount.Location = new System.Drawing.Point(12, 174);
            this.buttonRemoveSelectedAccount.Name = "buttonRemoveSelectedAccount";
            this.buttonRemoveSelectedAccount.Size = new System.Drawing.Size(195, 23);
            this.buttonRemoveSelectedAccount.TabIndex = 3;
            this.buttonRemoveSelectedAccount.Text = "Supprimer le compte selectionné";
            this.buttonRemoveSelectedAccount.UseVisualStyleBackColor = true;
            this.buttonRemoveSelectedAccount.Click += new System.EventHandler(this.buttonRemoveSelectedAccount_Click);
            // 
            // buttonAddAccount
            // 
            this.buttonAddAccount.Location = new System.Drawing.Point(378, 174);
            this.buttonAddAccount.Name = "buttonAddAccount";
            this.buttonAddAccount.Size = new System.Drawing.Size(133, 23);
            this.buttonAddAccount.TabIndex = 2;
            this.buttonAddAccount.Text = "Ajouter un compte";
            this.buttonAddAccount.UseVisualStyleBackColor = true;
            this.buttonAddAccount.Click += new System.EventHandler(this.buttonAddAccount_Click);
            // 
            // dataGridViewShowAccountList
            // 
            this.dataGridViewShowAccountList.AllowUserToAddRows = false;
            this.dataGridViewShowAccountList.AllowUserToDeleteRows = false;
            this.dataGridViewShowAccountList.AllowUserToOrderColumns = true;
            this.dataGridViewShowAccountList.AllowUserToResizeRows = false;
            this.dataGridViewShowAccountList.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.dataGridViewShowAccountList.CausesValidation = false;
            this.dataGridViewShowAccountList.ClipboardCopyMode = System.Windows.Forms.DataGridViewClipboardCopyMode.Disable;
            this.dataGridViewShowAccountList.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewShowAccountList.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.name,
            this.dataPath});
            this.dataGridViewShowAccountList.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.dataGridViewShowAccountList.EnableHeadersVisualStyles = false;
            this.dataGridViewShowAccountList.Location = new System.Drawing.Point(3, 40);
            this.dataGridViewShowAccountList.MultiSelect = false;
            this.dataGridViewShowAccountList.Name = "dataGridViewShowAccountList";
            this.dataGridViewShowAccountList.ReadOnly = true;
            this.dataGridViewShowAccountList.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            this.dataGridViewShowAccountList.RowHeadersVisible = false;
            this.dataGridViewShowAccountList.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridViewShowAccountList.ShowCellErrors = false;
            this.dataGridViewShowAccountList.ShowCellToolTips = false;
            this.dataGridViewShowAccountList.ShowEditingIcon = false;
            this.dataGridViewShowAccountList.ShowRowErrors = false;
            this.dataGridViewShowAccountList.Size = new System.Drawing.Size(508, 128);
            this.dataGridViewShowAccountList.TabIndex = 1;
            this.dataGridViewShowAccountList.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewShowAccountList_CellContentClick);
            // 
            // name
            // 
            this.name.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCells;
            this.name.HeaderText = "Nom du compte";
            this.name.Name = "name";
            this.name.ReadOnly = true;
            this.name.Width = 98;
            // 
            // dataPath
            // 
            this.dataPath.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.dataPath.HeaderText = "Chemin des données";
            this.dataPath.Name = "dataPath";
            this.dataPath.ReadOnly = true;
            // 
            // label30
            // 
            this.label30.AutoSize = true;
            this.label30.Location = new System.Drawing.Point(22, 20);
            this.label30.Name = "label30";
            this.label30.Size = new System.Drawing.Size(92, 13);
            this.label30.TabIndex = 0;
            this.label30.Text = "Liste des comptes";
            this.label30.Click += new System.EventHandler(this.label30_Click);
            // 
            // panelApicrypt
            // 
            this.panelApicrypt.Controls.Add(this.checkBoxProxyMode);
            this.panelApicrypt.Controls.Add(this.checkBoxSignApiDefault);
            this.panelApicrypt.Controls.Add(this.buttonSelectKeyPath);
            this.panelApicrypt.Controls.Add(this.textBoxKeyPath);
            this.panelApicrypt.Controls.Add(this.label8);
            this.panelApicrypt.Location = new System.Drawing.Point(133, 4);
            this.panelApicrypt.Name = "panelApicrypt";
            this.panelApicrypt.Size = new System.Drawing.Size(514, 208);
            this.panelApicrypt.TabIndex = 7;
            this.panelApicrypt.Visible = false;
            // 
            // checkBoxProxyMode
            // 
            this.checkBoxProxyMode.AutoSize = true;
            this.checkBoxProxyMode.Location = new System.Drawing.Point(22, 135);
            this.checkBoxProxyMode.Name = "checkBoxProxyMode";
            this.checkBoxProxyMode.Size = new System.Drawing.Size(230, 17);
            this.checkBoxProxyMode.TabIndex = 4;
            this.checkBoxProxyMode.Text = "Mode Proxy ( pour les centres hospitaliers ) ";
            this.checkBoxProxyMode.UseVisualStyleBackColor = true;
            this.checkBoxProxyMode.CheckedChanged += new System.EventHandler(this.checkBoxProxyMode_CheckedChanged);
            // 
            // checkBoxSignApiDefault
            // 
            this.checkBoxSignApiDefault.AutoSize = true;
            this.checkBoxSignApiDefault.Location = new System.Drawing.Point(22, 105);
            this.checkBoxSignApiDefault.Name = "checkBoxSignApiDefault";
            this.checkBoxSignApiDefault.Size = new System.Drawing.Size(217, 17);
            this.checkBoxSignApiDefault.TabIndex = 3;
            this.checkBoxSignApiDefault.Text = "Par défaut proposer la signature Apicrypt";
            this.checkBoxSignApiDefault.UseVisualStyleBackColor = true;
            // 
            // buttonSelectKeyPath
            // 
            this.buttonSelectKeyPath.Location = new System.Drawing.Point(434, 68);
            this.buttonSelectKeyPath.Name = "buttonSelectKeyPath";
            this.buttonSelectKeyPath.Size = new System.Drawing.Size(75, 23);
            this.buttonSelectKeyPath.TabIndex = 2;
            this.buttonSelectKeyPath.Text = "Choisir";
            this.buttonSelectKeyPath.UseVisualStyleBackColor = true;
            this.buttonSelectKeyPath.Click += new System.EventHandler(this.buttonSelectKeyPath_Click);
            // 
            // textBoxKeyPath
            // 
            this.textBoxKeyPath.Location = new System.Drawing.Point(22, 67);
            this.textBoxKeyPath.Name = "textBoxKeyPath";
            this.textBoxKeyPath.Size = new System.Drawing.Size(384, 20);
            this.textBoxKeyPath.TabIndex = 1;
            this.textBoxKeyPath.Text = "c:\\apicrypt\\";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(19, 40);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(93, 13);
            this.label8.TabIndex = 0;
            this.label8.Text = "Chemin des clefs :";
            // 
            // panelDivers
            // 
            this.panelDivers.Controls.Add(this.checkBox_askHPRIMHeader);
            this.panelDivers.Controls.Add(this.checkBoxRecordDebugPopDL);
            this.panelDivers.Controls.Add(this.checkBoxShowInTaskBarWhenReduce);
            this.panelDivers.Controls.Add(this.checkBoxSplitHPRIM);
            this.panelDivers.Controls.Add(this.groupBox2);
            this.panelDivers.Controls.Add(this.checkBoxOpenPJAfterSave);
            this.panelDivers.Location = new System.Drawing.Point(0, 0);
            this.panelDivers.Name = "panelDivers";
            this.panelDivers.Size = new System.Drawing.Size(514, 208);
            this.panelDivers.TabIndex = 8;
            this.panelDivers.Visible = false;
            // 
            // checkBox_askHPRIMHeader
            // 
            this.checkBox_askHPRIMHeader.AutoSize = true;
            this.checkBox_askHPRIMHeader.Location = new System.Drawing.Point(22, 152);
            this.checkBox_askHPRIMHeader.Name = "checkBox_askHPRIMHeader";
            this.checkBox_askHPRIMHeader.Size = new System.Drawing.Size(192, 17);
            this.checkBox_askHPRIMHeader.TabIndex = 27;
            this.checkBox_askHPRIMHeader.Text = "Toujours demander l\'entête HPRIM";
            this.checkBox_askHPRIMHeader.UseVisualStyleBackColor = true;
            // 
            // checkBoxRecordDebugPopDL
            // 
            this.checkBoxRecordDebugPopDL.AutoSize = true;
            this.checkBoxRecordDebugPopDL.Location = new System.Drawing.Point(22, 134);
            this.checkBoxRecordDebugPopDL.Name = "checkBoxRecordDebugPopDL";
            this.checkBoxRecordDebugPopDL.Size = new System.Drawing.Size(394, 17);
            this.checkBoxRecordDebugPopDL.TabIndex = 26;
            this.checkBoxRecordDebugPopDL.Text = "Enregistrer les informations de debugage lors de la récupération des messages\r\n";
            this.checkBoxRecordDebugPopDL.UseVisualStyleBackColor = true;
            // 
            // checkBoxShowInTaskBarWhenReduce
            // 
            this.checkBoxShowInTaskBarWhenReduce.AutoSize = true;
            this.checkBoxShowInTaskBarWhenReduce.Location = new System.Drawing.Point(22, 115);
            this.checkBoxShowInTaskBarWhenReduce.Name = "checkBoxShowInTaskBarWhenReduce";
            this.checkBoxShowInTaskBarWhenReduce.Size = new System.Drawing.Size(309, 17);
            this.checkBoxShowInTaskBarWhenReduce.TabIndex = 25;
            this.checkBoxShowInTaskBarWhenReduce.Text = "Afficher dans la barre des taches quand LannevioV3 est réduit";
            this.checkBoxShowInTaskBarWhenReduce.UseVisualStyleBackColor = true;
            // 
            // checkBoxSplitHPRIM
            // 
            this.checkBoxSplitHPRIM.AutoSize = true;
            this.checkBoxSplitHPRIM.Location = new System.Drawing.Point(22, 97);
            this.checkBoxSplitHPRIM.Name = "checkBoxSplitHPRIM";
            this.checkBoxSplitHPRIM.Size = new System.Drawing.Size(232, 17);
            this.checkBoxSplitHPRIM.TabIndex = 24;
            this.checkBoxSplitHPRIM.Text = "Découpage des mails HPRIM multi-résultats";
            this.checkBoxSplitHPRIM.UseVisualStyleBackColor = true;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.radioButtonNewMailNoAlerte);
            this.groupBox2.Controls.Add(this.radioButtonNewMailShowNotification);
            this.groupBox2.Controls.Add(this.radioButtonNewMailShowAlert);
            this.groupBox2.Location = new System.Drawing.Point(24, 8);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(480, 59);
            this.groupBox2.TabIndex = 21;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "En cas de nouveaux messages";
            // 
            // radioButtonNewMailNoAlerte
            // 
            this.radioButtonNewMailNoAlerte.AutoSize = true;
            this.radioButtonNewMailNoAlerte.Location = new System.Drawing.Point(360, 27);
            this.radioButtonNewMailNoAlerte.Name = "radioButtonNewMailNoAlerte";
            this.radioButtonNewMailNoAlerte.Size = new System.Drawing.Size(117, 17);
            this.radioButtonNewMailNoAlerte.TabIndex = 2;
            this.radioButtonNewMailNoAlerte.TabStop = true;
            this.radioButtonNewMailNoAlerte.Text = "Ne pas me prévenir";
            this.radioButtonNewMailNoAlerte.UseVisualStyleBackColor = true;
            // 
            // radioButtonNewMailShowNotification
            // 
            this.radioButtonNewMailShowNotification.AutoSize = true;
            this.radioButtonNewMailShowNotification.Location = new System.Drawing.Point(134, 28);
            this.radioButtonNewMailShowNotification.Name = "radioButtonNewMailShowNotification";
            this.radioButtonNewMailShowNotification.Size = new System.Drawing.Size(228, 17);
            this.radioButtonNewMailShowNotification.TabIndex = 1;
            this.radioButtonNewMailShowNotification.TabStop = true;
            this.radioButtonNewMailShowNotification.Text = "Afficher une notification (Barre des taches )";
            this.radioButtonNewMailShowNotification.UseVisualStyleBackColor = true;
            // 
            // radioButtonNewMailShowAlert
            // 
            this.radioButtonNewMailShowAlert.AutoSize = true;
            this.radioButtonNewMailShowAlert.Location = new System.Drawing.Point(13, 28);
            this.radioButtonNewMailShowAlert.Name = "radioButtonNewMailShowAlert";
            this.radioButtonNewMailShowAlert.Size = new System.Drawing.Size(115, 17);
            this.radioButtonNewMailShowAlert.TabIndex = 0;
            this.radioButtonNewMailShowAlert.TabStop = true;
            this.radioButtonNewMailShowAlert.Text = "Afficher une popup";
            this.radioButtonNewMailShowAlert.UseVisualStyleBackColor = true;
            // 
            // checkBoxOpenPJAfterSave
            // 
            this.checkBoxOpenPJAfterSave.AutoSize = true;
            this.checkBoxOpenPJAfterSave.Location = new System.Drawing.Point(22, 78);
            this.checkBoxOpenPJAfterSave.Name = "checkBoxOpenPJAfterSave";
            this.checkBoxOpenPJAfterSave.Size = new System.Drawing.Size(318, 17);
            this.checkBoxOpenPJAfterSave.TabIndex = 1;
            this.checkBoxOpenPJAfterSave.Text = "Ouvrir automatiquement les fichiers joints après enregistrement";
            this.checkBoxOpenPJAfterSave.UseVisualStyleBackColor = true;
            // 
            // checkBoxSendSuivi
            // 
            this.checkBoxSendSuivi.AccessibleDescription = "";
            this.checkBoxSendSuivi.AutoSize = true;
            this.checkBoxSendSuivi.Checked = true;
            this.checkBoxSendSuivi.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxSendSuivi.Location = new System.Drawing.Point(17, 17);
            this.checkBoxSendSuivi.Name = "checkBoxSendSuivi";
            this.checkBoxSendSuivi.Size = new System.Drawing.Size(140, 17);
            this.checkBoxSendSuivi.TabIndex = 22;
            this.checkBoxSendSuivi.Text = "Autoriser le courrier suivi";
            this.checkBoxSendSuivi.UseVisualStyleBackColor = true;
            // 
            // checkBoxDisableCPS
            // 
            this.checkBoxDisableCPS.AutoSize = true;
            this.checkBoxDisableCPS.Location = new System.Drawing.Point(313, 19);
            this.checkBoxDisableCPS.Name = "checkBoxDisableCPS";
            this.checkBoxDisableCPS.Size = new System.Drawing.Size(188, 17);
            this.checkBoxDisableCPS.TabIndex = 20;
            this.checkBoxDisableCPS.Text = "Désactiver la prise en charge CPS";
            this.checkBoxDisableCPS.UseVisualStyleBackColor = true;
            this.checkBoxDisableCPS.CheckedChanged += new System.EventHandler(this.checkBoxDisableCPS_CheckedChanged);
            // 
            // buttonForgetX509
            // 
            this.buttonForgetX509.Location = new System.Drawing.Point(22, 81);
            this.buttonForgetX509.Name = "buttonForgetX509";
            this.buttonForgetX509.Size = new System.Drawing.Size(146, 34);
            this.buttonForgetX509.TabIndex = 2;
            this.buttonForgetX509.Text = "Changement de carte CPS ( oubli du certificat X509 ) ";
            this.buttonForgetX509.UseVisualStyleBackColor = true;
            this.buttonForgetX509.Click += new System.EventHandler(this.buttonForgetX509_Click);
            // 
            // checkBoxCryptMailgest
            // 
            this.checkBoxCryptMailgest.AutoSize = true;
            this.checkBoxCryptMailgest.Enabled = false;
            this.checkBoxCryptMailgest.Location = new System.Drawing.Point(157, 201);
            this.checkBoxCryptMailgest.Name = "checkBoxCryptMailgest";
            this.checkBoxCryptMailgest.Size = new System.Drawing.Size(173, 17);
            this.checkBoxCryptMailgest.TabIndex = 0;
            this.checkBoxCryptMailgest.Text = "Crypter les fichiers de stockage";
            this.checkBoxCryptMailgest.UseVisualStyleBackColor = true;
            this.checkBoxCryptMailgest.Visible = false;
            // 
            // errorProvider
            // 
            this.errorProvider.ContainerControl = this;
            // 
            // panelImportationAnnuaire
            // 
            this.panelImportationAnnuaire.Controls.Add(this.groupBoxParamLdap);
            this.panelImportationAnnuaire.Controls.Add(this.checkBoxUseLdapApicrypt);
            this.panelImportationAnnuaire.Controls.Add(this.label15);
            this.panelImportationAnnuaire.Controls.Add(this.label16);
            this.panelImportationAnnuaire.Controls.Add(this.label17);
            this.panelImportationAnnuaire.Controls.Add(this.label18);
            this.panelImportationAnnuaire.Controls.Add(this.textBoxNom);
            this.panelImportationAnnuaire.Controls.Add(this.textBoxVille);
            this.panelImportationAnnuaire.Controls.Add(this.comboBoxSpe);
            this.panelImportationAnnuaire.Controls.Add(this.comboBoxDepartement);
            this.panelImportationAnnuaire.Controls.Add(this.checkBoxImportAnnu);
            this.panelImportationAnnuaire.Location = new System.Drawing.Point(133, 4);
            this.panelImportationAnnuaire.Name = "panelImportationAnnuaire";
            this.panelImportationAnnuaire.Size = new System.Drawing.Size(514, 208);
            this.panelImportationAnnuaire.TabIndex = 9;
            this.panelImportationAnnuaire.Visible = false;
            // 
            // groupBoxParamLdap
            // 
            this.groupBoxParamLdap.Controls.Add(this.textBoxBaseDNProxy);
            this.groupBoxParamLdap.Controls.Add(this.textBoxBaseDNNoProxy);
            this.groupBoxParamLdap.Controls.Add(this.label26);
            this.groupBoxParamLdap.Controls.Add(this.label25);
            this.groupBoxParamLdap.Controls.Add(this.textBoxLdapSrv);
            this.groupBoxParamLdap.Controls.Add(this.label24);
            this.groupBoxParamLdap.Location = new System.Drawing.Point(8, 30);
            this.groupBoxParamLdap.Name = "groupBoxParamLdap";
            this.groupBoxParamLdap.Size = new System.Drawing.Size(461, 98);
            this.groupBoxParamLdap.TabIndex = 21;
            this.groupBoxParamLdap.TabStop = false;
            this.groupBoxParamLdap.Text = "Paramètres LDAP";
            // 
            // textBoxBaseDNProxy
            // 
            this.textBoxBaseDNProxy.Location = new System.Drawing.Point(163, 69);
            this.textBoxBaseDNProxy.Name = "textBoxBaseDNProxy";
            this.textBoxBaseDNProxy.Size = new System.Drawing.Size(281, 20);
            this.textBoxBaseDNProxy.TabIndex = 5;
            this.textBoxBaseDNProxy.Text = "dc=apicrypt,dc=fr";
            // 
            // textBoxBaseDNNoProxy
            // 
            this.textBoxBaseDNNoProxy.Location = new System.Drawing.Point(163, 47);
            this.textBoxBaseDNNoProxy.Name = "textBoxBaseDNNoProxy";
            this.textBoxBaseDNNoProxy.Size = new System.Drawing.Size(281, 20);
            this.textBoxBaseDNNoProxy.TabIndex = 4;
            this.textBoxBaseDNNoProxy.Text = "dc=apicrypt,dc=org";
            // 
            // label26
            // 
            this.label26.AutoSize = true;
            this.label26.Location = new System.Drawing.Point(13, 72);
            this.label26.Name = "label26";
            this.label26.Size = new System.Drawing.Size(124, 13);
            this.label26.TabIndex = 3;
            this.label26.Text = "Annuaire utilisateur proxy";
            // 
            // label25
            // 
            this.label25.AutoSize = true;
            this.label25.Location = new System.Drawing.Point(11, 49);
            this.label25.Name = "label25";
            this.label25.Size = new System.Drawing.Size(147, 13);
            this.label25.TabIndex = 2;
            this.label25.Text = "Annuaire utilisateur hors proxy";
            // 
            // textBoxLdapSrv
            // 
            this.textBoxLdapSrv.Location = new System.Drawing.Point(85, 22);
            this.textBoxLdapSrv.Name = "textBoxLdapSrv";
            this.textBoxLdapSrv.Size = new System.Drawing.Size(361, 20);
            this.textBoxLdapSrv.TabIndex = 1;
            this.textBoxLdapSrv.Text = "ldap://ldap.apicrypt.org";
            // 
            // label24
            // 
            this.label24.AutoSize = true;
            this.label24.Location = new System.Drawing.Point(11, 25);
            this.label24.Name = "label24";
            this.label24.Size = new System.Drawing.Size(71, 13);
            this.label24.TabIndex = 0;
            this.label24.Text = "Serveur Ldap";
            // 
            // checkBoxUseLdapApicrypt
            // 
            this.checkBoxUseLdapApicrypt.AutoSize = true;
            this.checkBoxUseLdapApicrypt.Checked = true;
            this.checkBoxUseLdapApicrypt.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxUseLdapApicrypt.Location = new System.Drawing.Point(7, 8);
            this.checkBoxUseLdapApicrypt.Name = "checkBoxUseLdapApicrypt";
            this.checkBoxUseLdapApicrypt.Size = new System.Drawing.Size(265, 17);
            this.checkBoxUseLdapApicrypt.TabIndex = 20;
            this.checkBoxUseLdapApicrypt.Text = "Utiliser l\'annuaire Ldap apicrypt (annuaire en ligne) ";
            this.checkBoxUseLdapApicrypt.UseVisualStyleBackColor = true;
            this.checkBoxUseLdapApicrypt.CheckedChanged += new System.EventHandler(this.checkBoxUseLdapApicrypt_CheckedChanged);
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(223, 151);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(68, 13);
            this.label15.TabIndex = 12;
            this.label15.Text = "Département";
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(14, 177);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(29, 13);
            this.label16.TabIndex = 13;
            this.label16.Text = "Nom";
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point(17, 154);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(26, 13);
            this.label17.TabIndex = 14;
            this.label17.Text = "Ville";
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Location = new System.Drawing.Point(223, 178);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(53, 13);
            this.label18.TabIndex = 15;
            this.label18.Text = "Spécialité";
            // 
            // textBoxNom
            // 
            this.textBoxNom.Enabled = false;
            this.textBoxNom.Location = new System.Drawing.Point(50, 170);
            this.textBoxNom.Name = "textBoxNom";
            this.textBoxNom.Size = new System.Drawing.Size(157, 20);
            this.textBoxNom.TabIndex = 16;
            // 
            // textBoxVille
            // 
            this.textBoxVille.Enabled = false;
            this.textBoxVille.Location = new System.Drawing.Point(49, 148);
            this.textBoxVille.Name = "textBoxVille";
            this.textBoxVille.Size = new System.Drawing.Size(158, 20);
            this.textBoxVille.TabIndex = 17;
            // 
            // comboBoxSpe
            // 
            this.comboBoxSpe.Enabled = false;
            this.comboBoxSpe.FormattingEnabled = true;
            this.comboBoxSpe.Items.AddRange(new object[] {
            "DIVERS",
            "ALGOLOGIE-SOINS PALLIATIFS",
            "ALLERGOLOGIE",
            "AMBULANCIER",
            "ANATOMO-PATHOLOGIE",
            "ANESTHESIE",
            "ANGIOLOGIE",
            "ASSOCIATION",
            "BIOLOGIE",
            "CANCEROLOGIE",
            "CARDIOLOGIE",
            "CHIRURGIE",
            "DENTISTE",
            "DERMATO-ALLERGOLOGIE ",
            "DERMATO-VENEROLOGIE",
            "DEVELOPPEMENT",
            "DIETETICIEN",
            "ECHOGRAPHIE",
            "ENDOCRINOLOGIE ET NUTRITION",
            "ETABLISSEMENT DE SOINS",
            "GASTRO-ENTEROLOGIE",
            "GERIATRIE",
            "GYNECOLOGIE",
            "HEMATOLOGIE",
            "HYGIENE-SANTE PUBLIQUE",
            "INFIRMIER(E)",
            "INFECTIOLOGIE",
            "INSTITUTIONNELS",
            "KINE",
            "MEDECINE GENERALE",
            "MEDECINE INTERNE",
            "NEPHROLOGIE",
            "NEUROLOGIE",
            "O.R.L.",
            "OBSTETRIQUE",
            "OPHTALMOLOGIE",
            "ORTHOPEDIE",
            "ORTHOPHONIE",
            "ORTHOPTIE",
            "PEDIATRIE",
            "PEDICURE-PODOLOGUE",
            "PHARMACIEN",
            "PNEUMO-ALLERGOLOGIE",
            "PNEUMOLOGIE",
            "PSYCHIATRIE",
            "PSYCHOLOGIE",
            "RADIOLOGIE",
            "RADIOTHERAPIE",
            "REANIMATION",
            "REEDUCATION-READAPTATION",
            "RHUMATOLOGIE",
            "SAGE FEMME",
            "SECRETARIAT",
            "SPORT",
            "STOMATOLOGIE",
            "TOXICOMANIE-ALCOOLOGIE",
            "TRAVAIL",
            "UROLOGIE"});
            this.comboBoxSpe.Location = new System.Drawing.Point(306, 175);
            this.comboBoxSpe.Name = "comboBoxSpe";
            this.comboBoxSpe.Size = new System.Drawing.Size(158, 21);
            this.comboBoxSpe.TabIndex = 18;
            // 
            // comboBoxDepartement
            // 
            this.comboBoxDepartement.Enabled = false;
            this.comboBoxDepartement.FormattingEnabled = true;
            this.comboBoxDepartement.Items.AddRange(new object[] {
            "01",
            "02",
            "03",
            "04",
            "05",
            "06",
            "07",
            "08",
            "09",
            "10",
            "11",
            "12",
            "13",
            "14",
            "15",
            "16",
            "17",
            "18",
            "19",
            "20",
            "21",
            "22",
            "23",
            "24",
            "25",
            "26",
            "27",
            "28",
            "29",
            "30",
            "31",
            "32",
            "33",
            "34",
            "35",
            "36",
            "37",
            "38",
            "39",
            "40",
            "41",
            "42",
            "43",
            "44",
            "45",
            "46",
            "47",
            "48",
            "49",
            "50",
            "51",
            "52",
            "53",
            "54",
            "55",
            "56",
            "57",
            "58",
            "59",
            "60",
            "61",
            "62",
            "63",
            "64",
            "65",
            "66",
            "67",
            "68",
            "69",
            "70",
            "71",
            "72",
            "73",
            "74",
            "75",
            "76",
            "77",
            "78",
            "79",
            "80",
            "81",
            "82",
            "83",
            "84",
            "85",
            "86",
            "87",
            "88",
            "89",
            "90",
            "91",
            "92",
            "93",
            "94",
            "95",
            "96",
            "971",
            "972",
            "973",
            "974",
            "975",
            "98"});
            this.comboBoxDepartement.Location = new System.Drawing.Point(308, 147);
            this.comboBoxDepartement.Name = "comboBoxDepartement";
            this.comboBoxDepartement.Size = new System.Drawing.Size(158, 21);
            this.comboBoxDepartement.TabIndex = 19;
            // 
            // checkBoxImportAnnu
            // 
            this.checkBoxImportAnnu.AutoSize = true;
            this.checkBoxImportAnnu.Location = new System.Drawing.Point(8, 130);
            this.checkBoxImportAnnu.Name = "checkBoxImportAnnu";
            this.checkBoxImportAnnu.Size = new System.Drawing.Size(449, 17);
            this.checkBoxImportAnnu.TabIndex = 0;
            this.checkBoxImportAnnu.Text = "Importer automatiquement l\'annuaire Apicrypt (la synchronisation est faite tous l" +
    "es 15 jours)";
            this.checkBoxImportAnnu.UseVisualStyleBackColor = true;
            this.checkBoxImportAnnu.CheckedChanged += new System.EventHandler(this.checkBoxImportAnnu_CheckedChanged);
            // 
            // panelSMIME
            // 
            this.panelSMIME.Controls.Add(this.label23);
            this.panelSMIME.Controls.Add(this.textBoxPasswdPrivateKey);
            this.panelSMIME.Controls.Add(this.label22);
            this.panelSMIME.Controls.Add(this.textBoxPublicKey);
            this.panelSMIME.Controls.Add(this.label21);
            this.panelSMIME.Controls.Add(this.buttonRecupPublicKey);
            this.panelSMIME.Controls.Add(this.buttonSelectPrivateKeyPath);
            this.panelSMIME.Controls.Add(this.textBoxSMIMEPrivateKeyPath);
            this.panelSMIME.Controls.Add(this.label20);
            this.panelSMIME.Controls.Add(this.label19);
            this.panelSMIME.Location = new System.Drawing.Point(133, 4);
            this.panelSMIME.Name = "panelSMIME";
            this.panelSMIME.Size = new System.Drawing.Size(514, 208);
            this.panelSMIME.TabIndex = 20;
            this.panelSMIME.Visible = false;
            // 
            // label23
            // 
            this.label23.AutoSize = true;
            this.label23.Location = new System.Drawing.Point(306, 158);
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size(119, 13);
            this.label23.TabIndex = 11;
            this.label23.Text = "( si aucun laissez vide ) ";
            // 
            // textBoxPasswdPrivateKey
            // 
            this.textBoxPasswdPrivateKey.Location = new System.Drawing.Point(167, 155);
            this.textBoxPasswdPrivateKey.Name = "textBoxPasswdPrivateKey";
            this.textBoxPasswdPrivateKey.PasswordChar = '*';
            this.textBoxPasswdPrivateKey.Size = new System.Drawing.Size(132, 20);
            this.textBoxPasswdPrivateKey.TabIndex = 10;
            this.textBoxPasswdPrivateKey.TextChanged += new System.EventHandler(this.textBoxPasswdPrivateKey_TextChanged);
            this.textBoxPasswdPrivateKey.Leave += new global::System.EventHandler(this.textBoxPasswdPrivateKey_Leave);
            // 
            // label22
            // 
            this.label22.AutoSize = true;
            this.label22.Location = new System.Drawing.Point(4, 158);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(155, 13);
            this.label22.TabIndex = 9;
            this.label22.Text = "Mot de passe de la clef privée :";
            // 
            // textBoxPublicKey
            // 
            this.textBoxPublicKey.Enabled = false;
            this.textBoxPublicKey.Location = new System.Drawing.Point(166, 102);
            this.textBoxPublicKey.Name = "textBoxPublicKey";
            this.textBoxPublicKey.Size = new System.Drawing.Size(133, 20);
            this.textBoxPublicKey.TabIndex = 8;
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.Location = new System.Drawing.Point(80, 109);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(77, 13);
            this.label21.TabIndex = 7;
            this.label21.Text = "Clef publique : ";
            // 
            // buttonRecupPublicKey
            // 
            this.buttonRecupPublicKey.Location = new System.Drawing.Point(308, 100);
            this.buttonRecupPublicKey.Name = "buttonRecupPublicKey";
            this.buttonRecupPublicKey.Size = new System.Drawing.Size(190, 21);
            this.buttonRecupPublicKey.TabIndex = 6;
            this.buttonRecupPublicKey.Text = "Récupérer ma clef publique";
            this.buttonRecupPublicKey.UseVisualStyleBackColor = true;
            this.buttonRecupPublicKey.Click += new System.EventHandler(this.buttonRecupPublicKey_Click);
            // 
            // buttonSelectPrivateKeyPath
            // 
            this.buttonSelectPrivateKeyPath.Location = new System.Drawing.Point(423, 127);
            this.buttonSelectPrivateKeyPath.Name = "buttonSelectPrivateKeyPath";
            this.buttonSelectPrivateKeyPath.Size = new System.Drawing.Size(75, 23);
            this.buttonSelectPrivateKeyPath.TabIndex = 3;
            this.buttonSelectPrivateKeyPath.Text = "Choisir...";
            this.buttonSelectPrivateKeyPath.UseVisualStyleBackColor = true;
            this.buttonSelectPrivateKeyPath.Click += new System.EventHandler(this.buttonSelectPrivateKeyPath_Click);
            // 
            // textBoxSMIMEPrivateKeyPath
            // 
            this.textBoxSMIMEPrivateKeyPath.Location = new System.Drawing.Point(166, 127);
            this.textBoxSMIMEPrivateKeyPath.Name = "textBoxSMIMEPrivateKeyPath";
            this.textBoxSMIMEPrivateKeyPath.Size = new System.Drawing.Size(248, 20);
            this.textBoxSMIMEPrivateKeyPath.TabIndex = 2;
            this.textBoxSMIMEPrivateKeyPath.TextChanged += new System.EventHandler(this.textBoxSMIMEPrivateKeyPath_TextChanged);
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Location = new System.Drawing.Point(19, 57);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(360, 26);
            this.label20.TabIndex = 1;
            this.label20.Text = "Afin de pouvoir déchiffrer les messages S/Mime il est nécessaire d\'importer \r\nvotr" +
    "e clef privée et votre clef publique";
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Location = new System.Drawing.Point(19, 131);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(126, 13);
            this.label19.TabIndex = 0;
            this.label19.Text = "Chemin de la clef privée :";
            this.label19.Click += new System.EventHandler(this.label19_Click);
            // 
            // buttonPreconfig
            // 
            this.buttonPreconfig.Location = new System.Drawing.Point(344, 218);
            this.buttonPreconfig.Name = "buttonPreconfig";
            this.buttonPreconfig.Size = new System.Drawing.Size(89, 28);
            this.buttonPreconfig.TabIndex = 21;
            this.buttonPreconfig.Text = "Préconfigurer";
            this.buttonPreconfig.UseVisualStyleBackColor = true;
            this.buttonPreconfig.Click += new System.EventHandler(this.buttonPreconfig_Click);
            // 
            // imageList1
            // 
            this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            this.imageList1.ImageSize = new System.Drawing.Size(16, 16);
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // toolTipInfoSuivi
            // 
            this.toolTipInfoSuivi.IsBalloon = true;
            this.toolTipInfoSuivi.ToolTipIcon = System.Windows.Forms.ToolTipIcon.Info;
            this.toolTipInfoSuivi.ToolTipTitle = resources.GetString("toolTipInfoSuivi.ToolTipTitle");
            // 
            // panelSecurite
            // 
            this.panelSecurite.Controls.Add(this.buttonChangeSecurityParam);
            this.panelSecurite.Controls.Add(this.checkBoxSendSuivi);
            this.panelSecurite.Controls.Add(this.checkBoxDisableCPS);
            this.panelSecurite.Controls.Add(this.buttonForgetX509);
            this.panelSecurite.Location = new System.Drawing.Point(0, 0);
            this.panelSecurite.Name = "panelSecurite";
            this.panelSecurite.Size = new System.Drawing.Size(514, 208);
            this.panelSecurite.TabIndex = 8;
            // 
            // buttonChangeSecurityParam
            // 
            this.buttonChangeSecurityParam.Location = new System.Drawing.Point(355, 81);
            this.buttonChangeSecurityParam.Name = "buttonChangeSecurityParam";
            this.buttonChangeSecurityParam.Size = new System.Drawing.Size(146, 34);
            this.buttonChangeSecurityParam.TabIndex = 23;
            this.buttonChangeSecurityParam.Text = "Modifier les paramètres de sécurité";
            this.buttonChangeSecurityParam.UseVisualStyleBackColor = true;
            this.buttonChangeSecurityParam.Click += new System.EventHandler(this.buttonChangeSecurityParam_Click);
            // 
            // panelDebug
            // 
            this.panelDebug.Controls.Add(this.checkBoxRecordMailInit);
            this.panelDebug.Controls.Add(this.comboBoxVerboseLevel);
            this.panelDebug.Controls.Add(this.label14bis);
            this.panelDebug.Controls.Add(this.label13);
            this.panelDebug.Location = new System.Drawing.Point(0, 0);
            this.panelDebug.Name = "panelDebug";
            this.panelDebug.Size = new System.Drawing.Size(514, 208);
            this.panelDebug.TabIndex = 25;
            this.panelDebug.Visible = false;
            // 
            // checkBoxRecordMailInit
            // 
            this.checkBoxRecordMailInit.AutoSize = true;
            this.checkBoxRecordMailInit.Location = new System.Drawing.Point(24, 108);
            this.checkBoxRecordMailInit.Name = "checkBoxRecordMailInit";
            this.checkBoxRecordMailInit.Size = new System.Drawing.Size(326, 17);
            this.checkBoxRecordMailInit.TabIndex = 27;
            this.checkBoxRecordMailInit.Text = "Enregistrer les information de debugage du module de stockage";
            this.checkBoxRecordMailInit.UseVisualStyleBackColor = true;
            // 
            // comboBoxVerboseLevel
            // 
            this.comboBoxVerboseLevel.FormattingEnabled = true;
            this.comboBoxVerboseLevel.Items.AddRange(new object[] {
            "faible",
            "moyen",
            "complet"});
            this.comboBoxVerboseLevel.Location = new System.Drawing.Point(147, 48);
            this.comboBoxVerboseLevel.Name = "comboBoxVerboseLevel";
            this.comboBoxVerboseLevel.Size = new System.Drawing.Size(121, 21);
            this.comboBoxVerboseLevel.TabIndex = 26;
            // 
            // label14bis
            // 
            this.label14bis.AutoSize = true;
            this.label14bis.Location = new System.Drawing.Point(19, 51);
            this.label14bis.Name = "label14bis";
            this.label14bis.Size = new System.Drawing.Size(118, 13);
            this.label14bis.TabIndex = 25;
            this.label14bis.Text = "Niveau de \"verbosité\" :";
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label13.ForeColor = System.Drawing.Color.Red;
            this.label13.Location = new System.Drawing.Point(50, 9);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(404, 20);
            this.label13.TabIndex = 24;
            this.label13.Text = "A ne modifier qu\'en présence du support Apicrypt";
            this.label13.Click += new System.EventHandler(this.label13_Click);
            // 
            // OptionWindow
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(654, 248);
            this.Controls.Add(this.panelMultipleAccount);
            this.Controls.Add(this.panelExportation);
            this.Controls.Add(this.panelDivers);
            this.Controls.Add(this.panelApicrypt);
            this.Controls.Add(this.panelMessagerie);
            this.Controls.Add(this.panelSecurite);
            this.Controls.Add(this.panelDebug);
            this.Controls.Add(this.panelImportationAnnuaire);
            this.Controls.Add(this.panelSMIME);
            this.Controls.Add(this.checkBoxCryptMailgest);
            this.Controls.Add(this.buttonPreconfig);
            this.Controls.Add(this.buttonAnnuler);
            this.Controls.Add(this.buttonValider);
            this.Controls.Add(this.treeViewOption);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "OptionWindow";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Options";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.OptionWindow_Load);
            this.panelMessagerie.ResumeLayout(false);
            this.panelMessagerie.PerformLayout();
            this.panelExportation.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            this.tabPageBiologie.ResumeLayout(false);
            this.tabPageBiologie.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.tabPageAutre.ResumeLayout(false);
            this.tabPageAutre.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.tabPagePJ.ResumeLayout(false);
            this.tabPagePJ.PerformLayout();
            this.panelMultipleAccount.ResumeLayout(false);
            this.panelMultipleAccount.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewShowAccountList)).EndInit();
            this.panelApicrypt.ResumeLayout(false);
            this.panelApicrypt.PerformLayout();
            this.panelDivers.ResumeLayout(false);
            this.panelDivers.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            this.panelImportationAnnuaire.ResumeLayout(false);
            this.panelImportationAnnuaire.PerformLayout();
            this.groupBoxParamLdap.ResumeLayout(false);
            this.groupBoxParamLdap.PerformLayout();
            this.panelSMIME.ResumeLayout(false);
            this.panelSMIME.PerformLayout();
            this.panelSecurite.ResumeLayout(false);
            this.panelSecurite.PerformLayout();
            this.panelDebug.ResumeLayout(false);
            this.panelDebug.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        /// <summary>
        /// Hiding rather than closing keeps the form and its control values alive. No option object
        /// is changed or saved.
        /// </summary>
        private void buttonAnnuler_Click(object sender, System.EventArgs e)
        {
            this.Hide();
        }

        /// <summary>
        /// Validates in a fixed order and stops at the first failure. It brings forward the panel
        /// that holds the bad field and flags it with the error provider. Only when every check
        /// passes are the options saved, applied by the owner, and the form hidden.
        /// </summary>
        private void buttonValider_Click(object sender, System.EventArgs e)
        {
            // This only warns when the encryption checkbox differs from the loaded CryptMBox
            // value; saving still goes ahead. It needs globalParam, which Load assigns.
            if (this.checkBoxCryptMailgest.Checked != globalParam.CryptMBox)
            {
                MessageBox.Show("Attention l\'activation ou la désactivation du cryptage de boite nécéssite un compctage des boites l\'opération prendra quelques minutes");
            }
            if (textBoxAdrEmail.Text.Length == 0)
            {
                this.panelMessagerie.Show();
                this.panelApicrypt.Hide();
                this.panelImportationAnnuaire.Hide();
                this.panelDebug.Hide();
                this.panelExportation.Hide();
                this.panelDivers.Hide();
                this.panelSecurite.Hide();
                // The error icon stays on the control until another SetError call replaces it.
                errorProvider.SetError(textBoxAdrEmail, "Le champ ne peut pas être vide");
            }
            else if (textBoxAdrEmail.Text.Length == 0)
            {
                this.panelDebug.Hide();
                this.panelMessagerie.Show();
                this.panelApicrypt.Hide();
                this.panelExportation.Hide();
                this.panelImportationAnnuaire.Hide();
                this.panelDivers.Hide();
                this.panelSecurite.Hide();
                errorProvider.SetError(textBoxAdrEmail, "Le champ ne peut pas être vide");
            }
            else if (textBoxComptePop.Text.Length == 0)
            {
                this.panelDebug.Hide();
                this.panelMessagerie.Show();
                this.panelApicrypt.Hide();
                this.panelExportation.Hide();
                this.panelImportationAnnuaire.Hide();
                this.panelDivers.Hide();
                errorProvider.SetError(textBoxComptePop, "Le champ ne peut pas être vide");
            }
            else if (textBoxPassword.Text.Length == 0)
            {
                this.panelDebug.Hide();
                this.panelMessagerie.Show();
                this.panelApicrypt.Hide();
                this.panelExportation.Hide();
                this.panelImportationAnnuaire.Hide();
                this.panelDivers.Hide();
                this.panelSecurite.Hide();
                errorProvider.SetError(textBoxPassword, "Le champ ne peut pas être vide");
            }
            else if (textBoxComptePop.Text.Length == 0)
            {
                this.panelDebug.Hide();
                this.panelMessagerie.Show();
                this.panelSecurite.Hide();
                this.panelApicrypt.Hide();
                this.panelImportationAnnuaire.Hide();
                this.panelExportation.Hide();
                this.panelDivers.Hide();
                errorProvider.SetError(textBoxComptePop, "Le champ ne peut pas être vide");
            }
            else if (textBoxPassword.Text.Length == 0)
            {
                this.panelDebug.Hide();
                this.panelMessagerie.Show();
                this.panelSecurite.Hide();
                this.panelApicrypt.Hide();
                this.panelExportation.Hide();
                this.panelImportationAnnuaire.Hide();
                this.panelDivers.Hide();
                errorProvider.SetError(textBoxPassword, "Le champ ne peut pas être vide");
            }
            else if (textBoxServerPop.Text.Length == 0)
            {
                this.panelDebug.Hide();
                this.panelSecurite.Hide();
                this.panelMessagerie.Show();
                this.panelImportationAnnuaire.Hide();
                this.panelApicrypt.Hide();
                this.panelExportation.Hide();
                this.panelDivers.Hide();
                errorProvider.SetError(textBoxServerPop, "Le champ ne peut pas être vide");
            }
            else if (textBoxServerSmtp.Text.Length == 0)
            {
                this.panelDebug.Hide();
                this.panelMessagerie.Show();
                this.panelImportationAnnuaire.Hide();
                this.panelSecurite.Hide();
                this.panelApicrypt.Hide();
                this.panelExportation.Hide();
                this.panelDivers.Hide();
                errorProvider.SetError(textBoxServerSmtp, "Le champ ne peut pas être vide");
            }
            else if ((this.checkBoxAutoExport.Checked == true) && (textBoxExportPath_biologie.Text.Length == 0))
            {
                this.panelDebug.Hide();
                this.panelMessagerie.Hide();
                this.panelImportationAnnuaire.Hide();
                this.panelSecurite.Hide();
                this.panelApicrypt.Hide();
                this.panelExportation.Show();
                this.panelDivers.Hide();
                errorProvider.SetError(textBoxExportPath_biologie, "Le champ ne peut pas être vide");
            }
            else if ((this.checkBoxAutoExport.Checked == true) && (comboBoxExtension_biologie.Text.Length == 0))
            {
                this.panelDebug.Hide();
                this.panelMessagerie.Hide();
                this.panelImportationAnnuaire.Hide();
                this.panelSecurite.Hide();
                this.panelApicrypt.Hide();
                this.panelExportation.Show();
                this.panelDivers.Hide();
                errorProvider.SetError(comboBoxExtension_biologie, "Le champ ne peut pas être vide");
            }
            else if (!int.TryParse(comboBoxAutoCheck.Text, out int nombre) || (checkBoxKeepOnServer.Checked && !int.TryParse(comboBoxDelayDeleteFromSrv.Text, out nombre)))
            {
                this.panelDebug.Hide();
                this.panelMessagerie.Show();
                this.panelImportationAnnuaire.Hide();
                this.panelSecurite.Hide();
                this.panelApicrypt.Hide();
                this.panelExportation.Hide();
                this.panelDivers.Hide();
                // Picks the control to flag. If the interval parses, the failure must come from
                // the delay combo; otherwise the interval combo is flagged. For example, "abc" in
                // the interval flags comboBoxAutoCheck.
                errorProvider.SetError(int.TryParse(comboBoxAutoCheck.Text, out nombre) ? comboBoxDelayDeleteFromSrv : comboBoxAutoCheck, "Le champ doit être un nombre");
            }
            else
            {
                // Saving comes first so that the owner's appliquerOptions sees the new values. The
                // cast requires Owner to be a MainWindow.
                this.saveOptions();
                ((MainWindow)Owner).appliquerOptions();
                this.Hide();
            }

        }

		/// <summary>
		/// Stacks the panels on panelMessagerie's rectangle, reloads the stored options, and copies
		/// them into the controls. The handler that asks for confirmation on the debug checkbox is
		/// attached only at the end.
		/// </summary>
		private void OptionWindow_Load(object sender, System.EventArgs e)
		{
            this.SuspendLayout();
            // Every page panel takes panelMessagerie's bounds, so showing any one of them fills
            // the same area next to the tree.
            Rectangle place = panelMessagerie.Bounds;
            panelDebug.Location = place.Location;
            panelMessagerie.Location = place.Location;
            panelImportationAnnuaire.Location = place.Location;
            panelSecurite.Location = place.Location;
            panelApicrypt.Location = place.Location;
            panelExportation.Location = place.Location;
            panelDivers.Location = place.Location;
            panelMultipleAccount.Location = place.Location;
            panelDebug.Size = place.Size;
            panelMessagerie.Size = place.Size;
            panelImportationAnnuaire.Size = place.Size;
            panelSecurite.Size = place.Size;
            panelApicrypt.Size = place.Size;
            panelExportation.Size = place.Size;
            panelDivers.Size = place.Size;
            panelMultipleAccount.Size = place.Size;
            this.ResumeLayout(false);
            this.PerformLayout();

			// Reloads from storage, so the controls reflect the saved state and not unsaved edits
			// held by the caller.
			curOption.load();
            
            // Sets defaults before the stored values are applied. A stored number missing from a
            // list leaves index 0 selected. For example, a LeaveOnServerFor of 10 shows "1 ".
            comboBoxDelayDeleteFromSrv.SelectedIndex = 0;
            comboBoxDepartement.SelectedIndex = 0;
            comboBoxAutoCheck.SelectedIndex = 0;

			// Only the first account is edited by this form.
			compteMessagerie = curOption.getEmailAccount(0);
            globalParam = curOption.GlobalOptions;
            optionsAnnu = curOption.ImportAnnuOptions;
            apiParam = curOption.ParamApicrypt;
			

			if (compteMessagerie != null)
			{
                textBoxAdrEmail.Text = compteMessagerie.MailFrom;
				textBoxAdrEmail.Text = compteMessagerie.NomCompte;
				textBoxComptePop.Text = compteMessagerie.UserPOP;
				textBoxPassword.Text = compteMessagerie.PasswordPOP;
				textBoxServerPop.Text = compteMessagerie.ServeurPop;
				textBoxServerSmtp.Text = compteMessagerie.ServeurSmtp;
				// This mirrors what checkBoxKeepOnServer_CheckedChanged does, so the delay combo's
				// state is right even if setting Checked raises no event.
				comboBoxDelayDeleteFromSrv.Enabled = compteMessagerie.DelayDeleteFromServer;
				checkBoxKeepOnServer.Checked = compteMessagerie.DelayDeleteFromServer;
                checkBoxRecordDebugPopDL.Checked = compteMessagerie.SavePopDLDebug;
                if (compteMessagerie.DelayDeleteFromServer == true)
                {
                    for (int i = 0; i < comboBoxDelayDeleteFromSrv.Items.Count; i++)
                    {
                        // Each item is parsed as an integer; trailing spaces such as "15 " are
                        // accepted. The first item equal to the stored day count is selected.
                        if (int.Parse((string)comboBoxDelayDeleteFromSrv.Items[i]) == compteMessagerie.LeaveOnServerFor)
                        {
                            comboBoxDelayDeleteFromSrv.SelectedIndex = i;
                            break;
                        }
                    }
                }
			}

			// The export categories are keyed "biologie", "autre" and "pj". saveOptions uses the
			// same keys.
			ApiV3ExportOptions exportOptions = curOption.getExportOptions("biologie");

			if (exportOptions != null)
			{
				textBoxExportPath_biologie.Text = exportOptions.ExportPath;
				checkBoxAutoExport.Checked = exportOptions.AutoExport;
				checkBoxExportPreHPRIM_biologie.Checked = exportOptions.ExportPreHPRIM;
				comboBoxExtension_biologie.Text = exportOptions.ExportExt;

				// The last-name flag takes precedence. Only then is the exact, case-sensitive name
				// "Resutext" checked, and anything else selects the 8-character option. This
				// mirrors how saveOptions writes the flag and the name.
				if (exportOptions.ExportLastNameFirstName == true)
				{
					radioButtonFileNameResuText_biologie.Checked = false;
					radioButtonFileName8Char_biologie.Checked = false;
					radioButtonFileNameNomPrenom_biologie.Checked = true;
				}
				else if (String.Compare(exportOptions.ExportFileName,"Resutext") == 0 )
				{
					radioButtonFileNameResuText_biologie.Checked = true;
					radioButtonFileName8Char_biologie.Checked = false;
					radioButtonFileNameNomPrenom_biologie.Checked = false;
				}
				else
				{
					radioButtonFileNameResuText_biologie.Checked = false;
					radioButtonFileName8Char_biologie.Checked = true;
					radioButtonFileNameNomPrenom_biologie.Checked = false;
				}
			}
            // The "autre" category has no auto-export checkbox, so its AutoExport is neither shown
            // nor saved.
            ApiV3ExportOptions exportOptionsAutre = curOption.getExportOptions("autre");

            if (exportOptionsAutre != null)
            {
                textBoxExportPath_autre.Text = exportOptionsAutre.ExportPath;
                checkBoxExportPreHPRIM_autre.Checked = exportOptionsAutre.ExportPreHPRIM;
                comboBoxExtension_autre.Text = exportOptionsAutre.ExportExt;

                if (exportOptionsAutre.ExportLastNameFirstName == true)
                {
                    radioButtonFileNameResuText_autre.Checked = false;
                    radioButtonFileName8Char_autre.Checked = false;
                    radioButtonFileNameNomPrenom_autre.Checked = true;
                }
                else if (String.Compare(exportOptionsAutre.ExportFileName, "Resutext") == 0)
                {
                    radioButtonFileNameResuText_autre.Checked = true;
                    radioButtonFileName8Char_autre.Checked = false;
                    radioButtonFileNameNomPrenom_autre.Checked = false;
                }
                else
                {
                    radioButtonFileNameResuText_autre.Checked = false;
                    radioButtonFileName8Char_autre.Checked = true;
                    radioButtonFileNameNomPrenom_autre.Checked = false;
                }
            }

            ApiV3ExportOptions exportOptionsPJ = curOption.getExportOptions("pj");

            if (exportOptionsPJ != null)
            {
                textBoxExportPath_PJ.Text = exportOptionsPJ.ExportPath;
                checkBoxAutoExport_PJ.Checked = exportOptionsPJ.AutoExport;
            }

			if (globalParam != null)
			{
                checkBoxShowInTaskBarWhenReduce.Checked = globalParam.ShowInTaskBarWhenMinimized;
                checkBoxCryptMailgest.Checked = globalParam.CryptMBox;
				checkBoxOpenPJAfterSave.Checked = globalParam.OpenPJAfterSave;
                checkBox_askHPRIMHeader.Checked = globalParam.AskHPRIMHeader;
				// A null key becomes "", so the Length test below works and a later save writes ""
				// rather than null.
				if (globalParam.PublicKey == null)
				{
					globalParam.PublicKey = "";
				}
				if (globalParam.PublicKey.Length > 0)
				{
					// Only a status word is shown. The certificate itself goes into the publicKey
					// field, which saveOptions writes back.
					textBoxPublicKey.Text = "OK";
					publicKey = globalParam.PublicKey;
				}
				else
				{
					textBoxPublicKey.Text = "";
				}
			}

			if (apiParam != null)
			{
				textBoxKeyPath.Text = apiParam.KeyPath;
                checkBoxProxyMode.Checked = curOption.ParamApicrypt.ProxyMode;
                // Called directly because setting Checked to its current value raises no event.
                // The key path and default-signature controls must still match proxy mode.
                checkBoxProxyMode_CheckedChanged(null, null);
			}
            // When automatic checking is off, the combo stays on index 0, the "0" item. This
            // matches saveOptions, which treats 0 as "off".
            if (globalParam.AutoCheckMail == true)
            {
                for (int i = 0; i < comboBoxAutoCheck.Items.Count; i++)
                {
                    if (int.Parse((string)comboBoxAutoCheck.Items[i]) == globalParam.AutoCheckDelay)
                    {
                        comboBoxAutoCheck.SelectedIndex = i;
                        break;
                    }
                }
            }

            // Popup takes precedence over notification, and "no alert" is chosen only when both
            // flags are false.
            if (curOption.GlobalOptions.PopupOnNewMail == true)
            {
                this.radioButtonNewMailShowAlert.Checked = true;
                this.radioButtonNewMailShowNotification.Checked = false;
                this.radioButtonNewMailNoAlerte.Checked = false;
            }
            else if (curOption.GlobalOptions.NotifyOnNewMail == true)
            {
                this.radioButtonNewMailShowAlert.Checked = false;
                this.radioButtonNewMailShowNotification.Checked = true;
                this.radioButtonNewMailNoAlerte.Checked = false;
            }
            else
            {
                this.radioButtonNewMailShowAlert.Checked = false;
                this.radioButtonNewMailShowNotification.Checked = false;
                this.radioButtonNewMailNoAlerte.Checked = true;
            }
            if (optionsAnnu != null)
            {
                this.checkBoxImportAnnu.Checked = optionsAnnu.SyncAnnu;
            }
            // UrlParam holds four ';'-separated fields in the order
            // name;city;specialty;department, as saveOptions writes it. For example
            // "nom;ville;KINE;33" fills the four controls in that order. The indexes assume all
            // four fields are present.
            if (optionsAnnu.UrlParam.Length != 0)
            {
                char[] delimiterChars = { ';' };
                string[] tmp = optionsAnnu.UrlParam.Split(delimiterChars);
                this.textBoxNom.Text = tmp[0];
                this.textBoxVille.Text = tmp[1];
                this.comboBoxSpe.Text = tmp[2];
                this.comboBoxDepartement.Text = tmp[3];
            }
            this.checkBoxUseLdapApicrypt.Checked = optionsAnnu.UseLdap;
            this.textBoxBaseDNNoProxy.Enabled = optionsAnnu.UseLdap;
            this.textBoxBaseDNProxy.Enabled = optionsAnnu.UseLdap;
            this.textBoxLdapSrv.Enabled = optionsAnnu.UseLdap;
            this.checkBoxSplitHPRIM.Checked = globalParam.SplitEmailMultiHPRIM;
            this.textBoxBaseDNNoProxy.Text = optionsAnnu.BaseDNNoProxy;
            this.textBoxBaseDNProxy.Text = optionsAnnu.BaseDNProxy;
            this.textBoxLdapSrv.Text = optionsAnnu.LdapAnnu;
            // Enabled state is set explicitly because assigning Checked above raises
            // CheckedChanged only when the value actually changes.
            this.textBoxNom.Enabled = checkBoxImportAnnu.Checked;
            this.textBoxVille.Enabled = checkBoxImportAnnu.Checked;
            this.comboBoxSpe.Enabled = checkBoxImportAnnu.Checked;
            this.comboBoxDepartement.Enabled = checkBoxImportAnnu.Checked;
            this.checkBoxSignApiDefault.Checked = curOption.ParamApicrypt.DefaultSignApi;
            // A placeholder replaces the stored key, which is never shown. Setting the text fires
            // TextChanged and sets changePrivateKeyPath, so the flag is reset just below.
            if (curOption.GlobalOptions.PrivateKey.Length > 0)
            {
                textBoxSMIMEPrivateKeyPath.Text = "Clef déjà renseignée";
                changePrivateKeyPath = false;
            }
            // Setting this to true raises checkBoxDisableCPS_CheckedChanged, which creates the
            // marker file. The file test below then keeps it checked. When the stored value is
            // false, the file's presence alone decides the state.
            this.checkBoxDisableCPS.Checked = curOption.GlobalOptions.DisableCPS;
            this.checkBoxSendSuivi.Checked = curOption.GlobalOptions.SendEmailSuivi;
            this.textBoxPasswdPrivateKey.Text = curOption.GlobalOptions.PasswdPrivateKey;
            // The nocps.txt marker beside the executing assembly is what decides the CPS checkbox.
            if (System.IO.File.Exists(System.IO.Path.Combine(System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location), "nocps.txt")) == true)
            {
                this.checkBoxDisableCPS.Checked = true;
            }
            else
            {
                this.checkBoxDisableCPS.Checked = false;
            }
            // The mail page is shown first, and the others, including the account list, start
            // hidden.
            this.panelMessagerie.Show();
            this.panelApicrypt.Hide();
            this.panelDivers.Hide();
            this.panelImportationAnnuaire.Hide();
            this.panelExportation.Hide();
            this.panelSMIME.Hide();
            this.panelSecurite.Hide();
            this.panelDebug.Hide();
            this.panelMultipleAccount.Hide();
            // Attached only now so that loading the stored SavePopDLDebug value at the top of Load
            // does not trigger the confirmation prompt.
            this.checkBoxRecordDebugPopDL.CheckedChanged += new System.EventHandler(this.checkBoxRecordDebugPopDL_CheckedChanged);
       }

        /// <summary>
        /// Handles clicks, which also fire when the clicked node is already selected, and shows the
        /// matching panel. A node whose Name matches no branch, such as the root "OptionNode",
        /// leaves the panels as they are.
        /// </summary>
        private void treeViewOption_NodeMouseClick(object sender, System.Windows.Forms.TreeNodeMouseClickEventArgs e)
        {
            if (String.Compare(e.Node.Name, "messagerie") == 0)
            {
                this.panelMessagerie.Show();
                this.panelApicrypt.Hide();
                this.panelExportation.Hide();
                this.panelDivers.Hide();
				this.panelImportationAnnuaire.Hide();
				this.panelSMIME.Hide();
				this.panelSecurite.Hide();
                this.panelDebug.Hide();
                this.panelImportationAnnuaire.Hide();
            }
            else if (String.Compare(e.Node.Name, "debug") == 0)
            {
                this.panelMessagerie.Hide();
                this.panelDebug.Show();
                this.panelApicrypt.Hide();
                this.panelExportation.Hide();
                this.panelDivers.Hide();
                this.panelSMIME.Hide();
                this.panelSecurite.Hide();
                this.panelImportationAnnuaire.Hide();
                this.panelImportationAnnuaire.Hide();
            }
            else if (String.Compare(e.Node.Name, "securite") == 0)
            {
                this.panelMessagerie.Hide();
                this.panelApicrypt.Hide();
                this.panelExportation.Hide();
                this.panelDivers.Hide();
                this.panelSMIME.Hide();
                this.panelSecurite.Show();
                this.panelImportationAnnuaire.Hide();
                this.panelImportationAnnuaire.Hide();
            }
            else if (String.Compare(e.Node.Name, "exportation") == 0)
            {
                this.panelMessagerie.Hide();
                this.panelApicrypt.Hide();
                this.panelExportation.Show();
                this.panelDivers.Hide();
                this.panelSecurite.Hide();
				this.panelSMIME.Hide();
                this.panelImportationAnnuaire.Hide();
                this.panelDebug.Hide();
                this.panelImportationAnnuaire.Hide();
            }
            else if (String.Compare(e.Node.Name, "apicrypt") == 0)
            {
                this.panelMessagerie.Hide();
                this.panelApicrypt.Show();
                this.panelExportation.Hide();
                this.panelDivers.Hide();
                this.panelImportationAnnuaire.Hide();
                this.panelSecurite.Hide();
                this.panelDebug.Hide();
                this.panelSMIME.Hide();
                this.panelImportationAnnuaire.Hide();
            }
            else if (String.Compare(e.Node.Name, "divers") == 0)
            {
                this.panelMessagerie.Hide();
                this.panelApicrypt.Hide();
                this.panelExportation.Hide();
                this.panelDivers.Show();
                this.panelImportationAnnuaire.Hide();
                this.panelDebug.Hide();
                this.panelSecurite.Hide();
				this.panelSMIME.Hide();
                this.panelImportationAnnuaire.Hide();
            }
            else if (String.Compare(e.Node.Name, "annuaire") == 0)
            {
                this.panelMessagerie.Hide();
                this.panelApicrypt.Hide();
                this.panelExportation.Hide();
                this.panelDivers.Hide();
                this.panelImportationAnnuaire.Show();
                this.panelDebug.Hide();
                this.panelSMIME.Hide();
            }
			else if (String.Compare(e.Node.Name, "SMIME") == 0)
			{
                this.panelMessagerie.Hide();
                this.panelApicrypt.Hide();
                this.panelDebug.Hide();
                this.panelExportation.Hide();
                this.panelDivers.Hide();
                this.panelImportationAnnuaire.Hide();
                this.panelSecurite.Hide();
				this.panelSMIME.Show();
                this.panelImportationAnnuaire.Hide();
			}
            else if (String.Compare(e.Node.Name, "accountList") == 0)
            {
                this.panelMessagerie.Hide();
                this.panelApicrypt.Hide();
                this.panelExportation.Hide();
                this.panelDivers.Hide();
                this.panelImportationAnnuaire.Hide();
                this.panelSMIME.Hide();
                this.panelSecurite.Hide();
                this.panelDebug.Hide();
                this.panelMultipleAccount.Show();
            }
		}
		/// <summary>
		/// Looks up the certificate for the given address through CertifCPSRetrieve. It returns 0
		/// and sets publicKey to the X509 text, or returns -1 and sets it to "". The ref parameter
		/// hides the field of the same name; callers pass that field in.
		/// </summary>
		private int getPublicCertif(string email,ref string publicKey)
		{
			MailStore.CertifCPSRetrieve certifRetrieve = new MailStore.CertifCPSRetrieve();
			if (certifRetrieve.getCertificatForEmailWithGUI(email) == 0)
			{
				publicKey = certifRetrieve.X509;
				return 0;
			}
			publicKey = "";
			return -1;
		}

		private void buttonModifyEmailAccount_Click(object sender, System.EventArgs e)
		{

		}

		private void listBoxComptesMesagerie_SelectedIndexChanged(object sender, System.EventArgs e)
		{
		}

        /// <summary>
        /// One folder dialog is shared by every path picker. Each caller sets its own Description
        /// first, and the text box is changed only when the user confirms.
        /// </summary>
        private void buttonSelectKeyPath_Click(object sender, System.EventArgs e)
        {
            folderBrowserDialogSelectExportPath.Description = "Chemin des clefs :"; 
            if (folderBrowserDialogSelectExportPath.ShowDialog() == DialogResult.OK)
                this.textBoxKeyPath.Text = folderBrowserDialogSelectExportPath.SelectedPath;
        }

        private void buttonSelectExportPath_Click(object sender, System.EventArgs e)
        {
            folderBrowserDialogSelectExportPath.Description = "Chemin d\'exportation :";
            if (folderBrowserDialogSelectExportPath.ShowDialog() == DialogResult.OK)
				this.textBoxExportPath_biologie.Text = folderBrowserDialogSelectExportPath.SelectedPath;
        }

        /// <summary>
        /// Keeps the delay combo enabled only while messages are kept on the server, the same
        /// condition Valider uses to validate it.
        /// </summary>
        private void checkBoxKeepOnServer_CheckedChanged(object sender, System.EventArgs e)
        {
            comboBoxDelayDeleteFromSrv.Enabled = this.checkBoxKeepOnServer.Checked;
        }

        /// <summary>
        /// Enables the four directory-filter fields only while automatic import is checked. Load
        /// sets the same state after reading the stored options.
        /// </summary>
        private void checkBoxImportAnnu_CheckedChanged(object sender, System.EventArgs e)
        {
            this.textBoxNom.Enabled = checkBoxImportAnnu.Checked;
            this.textBoxVille.Enabled = checkBoxImportAnnu.Checked;
            this.comboBoxSpe.Enabled = checkBoxImportAnnu.Checked;
            this.comboBoxDepartement.Enabled = checkBoxImportAnnu.Checked;
        }

        private void label19_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Sets the flag explicitly as well. Choosing a file makes saveOptions read it. The restart
        /// notice is shown whether or not a file was chosen.
        /// </summary>
        private void buttonSelectPrivateKeyPath_Click(object sender, EventArgs e)
        {
            this.openFileDialog.Title = "Chemin de la clef privée :";
            this.openFileDialog.Filter = "fichier clef (*.key)|*.key";
            if (this.openFileDialog.ShowDialog() == DialogResult.OK)
            {
                this.textBoxSMIMEPrivateKeyPath.Text = this.openFileDialog.FileName;
                changePrivateKeyPath = true;
            }
            MessageBox.Show("Il est nécessaire de relancer LannevioV3 après avoir modifié les paramètres S/MIME");
        }

		/// <summary>
		/// The lookup runs only when an address is entered, but the restart notice is shown either
		/// way. The publicKey field receives the certificate, or "" on failure, so a failed lookup
		/// clears the key saveOptions will write.
		/// </summary>
		private void buttonRecupPublicKey_Click(object sender, System.EventArgs e)
		{
			if (textBoxAdrEmail.Text.Length > 0)
			{
				if (this.getPublicCertif(textBoxAdrEmail.Text, ref publicKey) != 0)
				{
					this.textBoxPublicKey.Text = "Impossible de récupere la clef Public ";
				}
				else
				{
					this.textBoxPublicKey.Text = "OK";
				}
			}
            MessageBox.Show("Il est nécessaire de relancer LannevioV3 après avoir modifié les paramètres S/MIME");

		}

		/// <summary>
		/// Asks a remote service for mail settings and fills the mail fields from the reply. It
		/// takes the first local encryption key as an identifier, sends it with version and system
		/// details in a query string, and parses the returned XML. Any exception in the block ends
		/// in the final catch with a generic message.
		/// </summary>
		private void buttonPreconfig_Click(object sender, System.EventArgs e)
		{
            // getApicryptKeyList fills this list through its ref parameter.
            System.Collections.ArrayList certifKeyList = null;
            string key = "";
            string configData = null;
            try
            {
                MailStore.EmailCryptUtilsWindowsWrapper crypt = new MailStore.EmailCryptUtilsWindowsWrapper();
                crypt.getApicryptKeyList(ref certifKeyList);
                if (certifKeyList.Count == 0)
                {
                    // The form is TopMost, so it is hidden while the message box is up to keep it
                    // from covering the box, then shown again.
                    this.Visible = false;
                    System.Windows.Forms.MessageBox.Show("Aucune clef de cryptage présente autoconfiguration impossible ");
                    this.Visible = true;
                    return;
                }
                // Only the first key in the list is used.
                key = (string)certifKeyList[0];
                string lannevioVersion = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();
                // OS version, processor count and runtime version are joined with '\r', encoded as
                // UTF-16 bytes, then Base64, so they travel as one query parameter.
                string divers = System.Convert.ToBase64String(System.Text.Encoding.Unicode.GetBytes(String.Format("\rOS : {0}\rNombre de processeur : {1} \rVersion .net : {2} \r" ,System.Environment.OSVersion.ToString(),System.Environment.ProcessorCount,System.Environment.Version)));
                // The wrapper is disposed only if it implements IDisposable. This happens before
                // the download, since the key string has already been copied.
                System.IDisposable disposableCrypt = crypt as System.IDisposable;
                if (disposableCrypt != null)
                {
                    disposableCrypt.Dispose();
                }

                HttpDownloaderLib.HttpDownloader downloader = new HttpDownloaderLib.HttpDownloader(String.Format("http://autoconfig.apicrypt.org/autoconfig/getconfig.php?lannevio={0}&version=LannevioV3%20{1}&divers={2}", key, lannevioVersion, divers));
                downloader.startDownloadWithText(String.Format("Autoconfiguration pour {0}", key));
                // getData fills configData through its ref parameter. An empty reply means no
                // configuration is available.
                downloader.getData(ref configData);
                if (configData.Length == 0)
                {
                    this.Visible = false;
                    System.Windows.Forms.MessageBox.Show("Auto configuration impossible");
                    this.Visible = true;
                    return;
                }
                System.Xml.XmlReader Lecteur = System.Xml.XmlReader.Create(new System.IO.StringReader(configData));
                bool Ok = true;
                while (Lecteur.Read())
                {  
                    // An "ERR" element anywhere in the reply aborts without changing any field.
                    if (Lecteur.NodeType == System.Xml.XmlNodeType.Element)
                    {
                        if (String.Compare(Lecteur.Name, "ERR") == 0)
                        {
                            this.Visible = false;
                            System.Windows.Forms.MessageBox.Show(" Auto configuration impossible");
                            this.Visible = true;
                            Lecteur.Close();
                            return;
                        }
                        if (String.Compare(Lecteur.Name, "root") == 0)
                        {
                            // The four fields are cleared first, so any element the reply omits
                            // leaves its field empty instead of keeping an old value.
                            textBoxAdrEmail.Text = "";
                            textBoxComptePop.Text = "";
                            textBoxServerPop.Text = "";
                            textBoxServerSmtp.Text = "";
                            // Walks the children of root by hand. ReadElementContentAsString
                            // already moves past the element it reads, so those branches do not
                            // call Read again, while every other node is skipped with Read. The
                            // loop ends at the closing root tag. For example, a root holding only
                            // pop3 and smtp fills those two fields and leaves the email and
                            // account fields empty.
                            while (Ok == true)
                            {
                                System.Xml.XmlNodeType type = Lecteur.NodeType;
                                if (type == System.Xml.XmlNodeType.Element)
                                {
                                    //l'element est un compte pop
                                    if (String.Compare(Lecteur.Name, "popaccount") == 0)
                                    {
                                        textBoxComptePop.Text = Lecteur.ReadElementContentAsString();
                                    }
                                    //l'element est un serveur smtp
                                    else if (String.Compare(Lecteur.Name, "smtp") == 0)
                                    {
                                        textBoxServerSmtp.Text = Lecteur.ReadElementContentAsString();
                                    }
                                    //l'element est un serveur pop
                                    else if (String.Compare(Lecteur.Name, "pop3") == 0)
                                    {
                                        textBoxServerPop.Text = Lecteur.ReadElementContentAsString();
                                    }
                                    else if (String.Compare(Lecteur.Name, "auth") == 0)
                                    {
                                        // The "auth" and "crypt" values are read only to move past
                                        // them and are not used.
                                        Lecteur.ReadElementContentAsString();
                                    }
                                    else if (String.Compare(Lecteur.Name, "crypt") == 0)
                                    {
                                        Lecteur.ReadElementContentAsString();
                                    }
                                    else if (String.Compare(Lecteur.Name, "email") == 0)
                                    {
                                        textBoxAdrEmail.Text = Lecteur.ReadElementContentAsString();
                                    }
                                    else
                                    {
                                        Lecteur.Read();
                                    }
                                }
                                else if (type == System.Xml.XmlNodeType.EndElement)
                                {
                                    if (String.Compare(Lecteur.Name, "root") == 0)
                                    {
                                        // Ends the inner loop; the outer Read loop then goes on
                                        // through the rest of the document.
                                        Ok = false;
                                    }
                                    else
                                    {
                                        Lecteur.Read();
                                    }
                                }
                                else
                                {
                                    Lecteur.Read();
                                }
                            }
                        }
                    }
                }
                Lecteur.Close();
            }
            catch (System.Exception)
            {
                this.Visible = false;
                System.Windows.Forms.MessageBox.Show("Auto configuration impossible");
                this.Visible = true;
            }
		}

		/// <summary>
		/// Copies the current mail fields into the first account and stores it in curOption, added
		/// if new and replaced at index 0 otherwise. It then opens FrmAdvancedSMTP on that account.
		/// The debug-download flag is not copied here; saveOptions handles it.
		/// </summary>
		private void buttonSmtpAvancer_Click(object sender, System.EventArgs e)
		{
			if (compteMessagerie == null)
			{
				compteMessagerie = new ApiV3EmailParam();
                compteMessagerie.MailFrom = textBoxAdrEmail.Text;
				compteMessagerie.NomCompte = textBoxAdrEmail.Text;
				compteMessagerie.UserPOP = textBoxComptePop.Text;
				compteMessagerie.PasswordPOP = textBoxPassword.Text;
				compteMessagerie.ServeurPop = textBoxServerPop.Text;
				compteMessagerie.ServeurSmtp = textBoxServerSmtp.Text;
				compteMessagerie.DelayDeleteFromServer = this.checkBoxKeepOnServer.Checked;
				// TryParse keeps a non-numeric delay from throwing. In that case LeaveOnServerFor
				// keeps its previous value.
				if (compteMessagerie.DelayDeleteFromServer == true && int.TryParse(this.comboBoxDelayDeleteFromSrv.Text, out int jours))
					compteMessagerie.LeaveOnServerFor = jours;
				curOption.addEmailAccount(compteMessagerie);
			}
			else
			{
                compteMessagerie.MailFrom = textBoxAdrEmail.Text;
				compteMessagerie.NomCompte = textBoxAdrEmail.Text;
				compteMessagerie.UserPOP = textBoxComptePop.Text;
				compteMessagerie.PasswordPOP = textBoxPassword.Text;
				compteMessagerie.ServeurPop = textBoxServerPop.Text;
				compteMessagerie.ServeurSmtp = textBoxServerSmtp.Text;
				compteMessagerie.DelayDeleteFromServer = this.checkBoxKeepOnServer.Checked;
				if (compteMessagerie.DelayDeleteFromServer == true && int.TryParse(this.comboBoxDelayDeleteFromSrv.Text, out int jours))
					compteMessagerie.LeaveOnServerFor = jours;
				curOption.replaceEmailAccount(0, compteMessagerie);
			}
			FrmAdvancedSMTP fas = new FrmAdvancedSMTP(compteMessagerie);
			// When getIsCancel() returns true, the account is replaced with the one
			// FrmAdvancedSMTP returns. The curOption entry stored above is not updated by this
			// step.
			if (fas.getIsCancel())
			{
				compteMessagerie = fas.getEmailParam();
                
			}
		}

		private void buttonPopAvancer_Click(object sender, System.EventArgs e)
		{

		}

        /// <summary>
        /// Proxy mode disables the key path, its picker and the default-signature choice. Load also
        /// calls this directly to set the same state.
        /// </summary>
        private void checkBoxProxyMode_CheckedChanged(object sender, EventArgs e)
        {
            this.checkBoxSignApiDefault.Enabled = !this.checkBoxProxyMode.Checked;
            this.textBoxKeyPath.Enabled = !this.checkBoxProxyMode.Checked;
            this.buttonSelectKeyPath.Enabled = !this.checkBoxProxyMode.Checked;
        }

        /// <summary>
        /// Follows selection changes, including from the keyboard, showing the panel whose node
        /// Name matches. Every branch here also hides the account-list panel unless that is the
        /// page chosen.
        /// </summary>
        private void treeViewOption_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
        {
            if (String.Compare(e.Node.Name, "messagerie") == 0)
            {
                this.panelMessagerie.Show();
                this.panelApicrypt.Hide();
                this.panelExportation.Hide();
                this.panelDivers.Hide();
                this.panelImportationAnnuaire.Hide();
                this.panelSMIME.Hide();
                this.panelSecurite.Hide();
                this.panelDebug.Hide();
                this.panelMultipleAccount.Hide();
            }
            else if (String.Compare(e.Node.Name, "securite") == 0)
            {
                this.panelMessagerie.Hide();
                this.panelApicrypt.Hide();
                this.panelExportation.Hide();
                this.panelDivers.Hide();
                this.panelImportationAnnuaire.Hide();
                this.panelSMIME.Hide();
                this.panelSecurite.Show();
                this.panelDebug.Hide();
                this.panelMultipleAccount.Hide();
            }
            else if (String.Compare(e.Node.Name, "exportation") == 0)
            {
                this.panelMessagerie.Hide();
                this.panelApicrypt.Hide();
                this.panelExportation.Show();
                this.panelDivers.Hide();
                this.panelSMIME.Hide();
                this.panelImportationAnnuaire.Hide();
                this.panelSecurite.Hide();
                this.panelDebug.Hide();
                this.panelMultipleAccount.Hide();
            }
            else if (String.Compare(e.Node.Name, "apicrypt") == 0)
            {
                this.panelMessagerie.Hide();
                this.panelApicrypt.Show();
                this.panelExportation.Hide();
                this.panelDivers.Hide();
                this.panelImportationAnnuaire.Hide();
                this.panelSMIME.Hide();
                this.panelSecurite.Hide();
                this.panelDebug.Hide();
                this.panelMultipleAccount.Hide();
            }
            else if (String.Compare(e.Node.Name, "divers") == 0)
            {
                this.panelMessagerie.Hide();
                this.panelApicrypt.Hide();
                this.panelExportation.Hide();
                this.panelDivers.Show();
                this.panelImportationAnnuaire.Hide();
                this.panelSMIME.Hide();
                this.panelSecurite.Hide();
                this.panelDebug.Hide();
                this.panelMultipleAccount.Hide();
            }
            else if (String.Compare(e.Node.Name, "annuaire") == 0)
            {
                this.panelMessagerie.Hide();
                this.panelApicrypt.Hide();
                this.panelExportation.Hide();
                this.panelDivers.Hide();
                this.panelImportationAnnuaire.Show();
                this.panelSMIME.Hide();
                this.panelSecurite.Hide();
                this.panelDebug.Hide();
                this.panelMultipleAccount.Hide();
            }
            else if (String.Compare(e.Node.Name, "SMIME") == 0)
            {
                this.panelMessagerie.Hide();
                this.panelApicrypt.Hide();
                this.panelExportation.Hide();
                this.panelDivers.Hide();
                this.panelImportationAnnuaire.Hide();
                this.panelSMIME.Show();
                this.panelSecurite.Hide();
                this.panelDebug.Hide();
                this.panelMultipleAccount.Hide();
            }
            else if (String.Compare(e.Node.Name, "accountList") == 0)
            {
                this.panelMessagerie.Hide();
                this.panelApicrypt.Hide();
                this.panelExportation.Hide();
                this.panelDivers.Hide();
                this.panelImportationAnnuaire.Hide();
                this.panelSMIME.Hide();
                this.panelSecurite.Hide();
                this.panelDebug.Hide();
                this.panelMultipleAccount.Show();
            }
        }

        private void textBoxSMIMEPrivateKeyPath_TextChanged(object sender, EventArgs e)
        {
            // Any edit counts, so typing a path makes saveOptions read that file. Load resets this
            // after writing its placeholder.
            changePrivateKeyPath = true;
        }

        /// <summary>
        /// Clears the stored X509 certificate and saves at once, apart from Valider or Annuler.
        /// Both globalParam and curOption.GlobalOptions are cleared so the value saved matches the
        /// form's copy.
        /// </summary>
        private void buttonForgetX509_Click(object sender, EventArgs e)
        {
            this.globalParam.X509 = "";
            curOption.GlobalOptions.X509 = "";
            curOption.save();
            this.Visible = false;
            System.Windows.Forms.MessageBox.Show("Certificat X509 oublié merci de relancer LannevioV3 avec votre nouvelle carte CPS");
            this.Visible = true;
        }

        private void textBoxPasswdPrivateKey_TextChanged(object sender, EventArgs e)
        {
            
        }

        private void textBoxPasswdPrivateKey_Leave(object sender, EventArgs e)
        {
            // Runs each time focus leaves the field, whether or not the text changed.
            System.Windows.Forms.MessageBox.Show("Il est nécessaire de relancer LannevioV3 après avoir modifié les paramètres S/MIME");
        }

        /// <summary>
        /// The setting is held as a marker file beside the executing assembly: present means CPS is
        /// disabled. File errors are swallowed, so the checkbox can differ from the file until the
        /// next Load re-reads it.
        /// </summary>
        private void checkBoxDisableCPS_CheckedChanged(object sender, EventArgs e)
        {
            if (this.checkBoxDisableCPS.Checked == true)
            {
                try
                {
                    // File.Create returns an open stream. Closing it at once leaves an empty file
                    // that is not held open.
                    System.IO.File.Create(System.IO.Path.Combine(System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location), "nocps.txt")).Close();
                }
                catch (Exception)
                {
                }
            }
            else
            {
                try
                {
                    // File.Delete does not throw when the file does not exist, so unchecking twice
                    // is harmless.
                    System.IO.File.Delete(System.IO.Path.Combine(System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location), "nocps.txt"));
                }
                catch (Exception)
                {
                }
            }
        }

        private void checkBoxShowPassword_CheckedChanged(object sender, EventArgs e)
        {
            if (this.checkBoxShowPassword.Checked == true)
            {
                // A PasswordChar of '\0' shows the text in plain form; '*' masks it again.
                this.textBoxPassword.PasswordChar = '\0';
            }
            else
            {
                this.textBoxPassword.PasswordChar = '*';
            }
        }

        /// <summary>
        /// The LDAP server and both base DN boxes are usable only while the online directory is
        /// selected.
        /// </summary>
        private void checkBoxUseLdapApicrypt_CheckedChanged(object sender, EventArgs e)
        {
            this.textBoxLdapSrv.Enabled = this.checkBoxUseLdapApicrypt.Checked;
            this.textBoxBaseDNNoProxy.Enabled = this.checkBoxUseLdapApicrypt.Checked;
            this.textBoxBaseDNProxy.Enabled = this.checkBoxUseLdapApicrypt.Checked;
        }

        private void textBoxAdrEmail_Leave(object sender, EventArgs e)
        {
            // Warns when the address contains "@medical" and ends with "apicrypt.org". The box
            // uses DefaultDesktopOnly, so it shows on the default desktop outside this form's
            // ownership.
            if ((textBoxAdrEmail.Text.Contains(@"@medical") == true) && (textBoxAdrEmail.Text.EndsWith("apicrypt.org") == true) ) 
            {
                MessageBox.Show("Attention cette adresse email doit être votre adresse de retour(Intermedic, Orange ou autre)\r\nEn cas de doute appelez le support technique Apicrypt au 01 02 03 04 05", "Erreur de configuration", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
            }
        }

        private void checkBoxRecordDebugPopDL_CheckedChanged(object sender, EventArgs e)
        {
            // Setting Checked back to false on "No" raises this handler again. It does nothing
            // then, because only a checked box prompts.
            if (checkBoxRecordDebugPopDL.Checked == true)
            {
                if (MessageBox.Show("Attention l'enregistrement des informations de débugage va ralentir légérement la relève des emails, n'utilisez  cette option que sur demande du support Apicrypt, voulez vous continuer ?",
                        "", MessageBoxButtons.YesNo) == DialogResult.No)
                {
                    checkBoxRecordDebugPopDL.Checked = false;
                }
            }
        }

        /// <summary>
        /// Hides the form, asks for the old and new passwords, and passes them to the owner's
        /// changerMotDePasse only if the dialog was not cancelled and the user confirms. The form
        /// is shown again in every case.
        /// </summary>
        private void buttonChangeSecurityParam_Click(object sender, EventArgs e)
        {
            this.Visible = false;
            FrmAskForNewPassword frmAskPassword = new FrmAskForNewPassword();
            frmAskPassword.ShowDialog();
            if (frmAskPassword.IsCancel == false)
            {
                if (MessageBox.Show("Attention la modification des paramètres de séucrité va prendre quelques minutes ", "Attention", MessageBoxButtons.YesNo) == DialogResult.Yes)
                    ((MainWindow)Owner).changerMotDePasse(frmAskPassword.AncienMotDePasse, frmAskPassword.NouveauMotDePasse);
            }
            this.Visible = true;
        }

        private void label13_Click(object sender, EventArgs e)
        {

        }

        private void label14_Click(object sender, EventArgs e)
        {

        }

        private void buttonSelectExportPath_autre_Click(object sender, EventArgs e)
        {
            folderBrowserDialogSelectExportPath.Description = "Chemin d\'exportation :";
            if (folderBrowserDialogSelectExportPath.ShowDialog() == DialogResult.OK)
                this.textBoxExportPath_autre.Text = folderBrowserDialogSelectExportPath.SelectedPath;
        }

        private void buttonSelectExportPath_PJ_Click(object sender, EventArgs e)
        {
            folderBrowserDialogSelectExportPath.Description = "Chemin d\'exportation :";
            if (folderBrowserDialogSelectExportPath.ShowDialog() == DialogResult.OK)
                this.textBoxExportPath_PJ.Text = folderBrowserDialogSelectExportPath.SelectedPath;
        }

        private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        private void comboBoxExtension_autre_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        private void checkBox1_CheckedChanged(object sender, EventArgs e)
        {

        }

        private void label30_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Adds and saves the account only when the creation dialog was not cancelled. The list is
        /// then reloaded from storage and the grid rebuilt, so the grid always shows the saved
        /// state. It needs sysOptions and listAccountAV3, which exist only in multi-account mode.
        /// </summary>
        private void buttonAddAccount_Click(object sender, EventArgs e)
        {
            AV3Account newAccountAV3 = new AV3Account();
            FrmCreateNewAccount formAddAccountAV3 = new FrmCreateNewAccount(newAccountAV3, sysOptions.DocumentFolder);
            formAddAccountAV3.ShowDialog();
            if (formAddAccountAV3.IsCancel == false)
            {
                listAccountAV3.addAccount(newAccountAV3);
                this.listAccountAV3.saveAccountList();
            }
            this.listAccountAV3.loadAccountList();
            this.dataGridViewShowAccountList.Rows.Clear();
            System.Collections.ArrayList accountArray = listAccountAV3.ListAccount;
            for (int i = 0; i < accountArray.Count; i++)
            {
                AV3Account curAv3Account = (AV3Account)accountArray[i];
                string[] row = new string[] { curAv3Account.AccountName, curAv3Account.AccountBaseFolder };
                this.dataGridViewShowAccountList.Rows.Add(row);
            }
            dataGridViewShowAccountList.Refresh();
        }

        private void buttonRemoveSelectedAccount_Click(object sender, EventArgs e)
        {
            // The grid is filled in ListAccount order, so the selected row index is used as the
            // list index. MultiSelect is off, so at most one row can be selected.
            if (dataGridViewShowAccountList.SelectedRows.Count == 1)
            {
                this.listAccountAV3.deleteAccountAt(dataGridViewShowAccountList.SelectedRows[0].Index);
                this.listAccountAV3.saveAccountList();
            }
            // The reload and rebuild happen even when nothing was selected and deleted.
            this.listAccountAV3.loadAccountList();
            this.dataGridViewShowAccountList.Rows.Clear();
            System.Collections.ArrayList accountArray = listAccountAV3.ListAccount;
            for (int i = 0; i < accountArray.Count; i++)
            {
                AV3Account curAv3Account = (AV3Account)accountArray[i];
                string[] row = new string[] { curAv3Account.AccountName, curAv3Account.AccountBaseFolder };
                this.dataGridViewShowAccountList.Rows.Add(row);
            }
            dataGridViewShowAccountList.Refresh();
        }

        private void dataGridViewShowAccountList_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {

        }

        // écrit les contrôles dans les options (inverse de OptionWindow_Load) puis enregistre
        private void saveOptions()
        {
            // MainWindow relit les options juste après avoir affiché la fenêtre : les objets courants
            globalParam = curOption.GlobalOptions;
            // The cached objects are fetched again from curOption so the values written are the
            // ones curOption holds.
            optionsAnnu = curOption.ImportAnnuOptions;
            apiParam = curOption.ParamApicrypt;
            // An account is created when Load found none. It is then added to curOption rather
            // than replacing index 0.
            bool nouveau = compteMessagerie == null;
            if (nouveau)
                compteMessagerie = new ApiV3EmailParam();
            compteMessagerie.MailFrom = textBoxAdrEmail.Text;
            compteMessagerie.NomCompte = textBoxAdrEmail.Text;
            compteMessagerie.UserPOP = textBoxComptePop.Text;
            compteMessagerie.PasswordPOP = textBoxPassword.Text;
            compteMessagerie.ServeurPop = textBoxServerPop.Text;
            compteMessagerie.ServeurSmtp = textBoxServerSmtp.Text;
            compteMessagerie.DelayDeleteFromServer = checkBoxKeepOnServer.Checked;
            // Valider has already checked this text with TryParse, so int.Parse accepts it; for
            // example "3 " gives 3.
            if (compteMessagerie.DelayDeleteFromServer == true)
                compteMessagerie.LeaveOnServerFor = int.Parse(comboBoxDelayDeleteFromSrv.Text);
            compteMessagerie.SavePopDLDebug = checkBoxRecordDebugPopDL.Checked;
            if (nouveau)
                curOption.addEmailAccount(compteMessagerie);
            else
                curOption.replaceEmailAccount(0, compteMessagerie);

            // Each of the three export categories must exist in curOption, because each is written
            // directly.
            ApiV3ExportOptions export = curOption.getExportOptions("biologie");
            export.ExportPath = textBoxExportPath_biologie.Text;
            export.AutoExport = checkBoxAutoExport.Checked;
            export.ExportPreHPRIM = checkBoxExportPreHPRIM_biologie.Checked;
            export.ExportExt = comboBoxExtension_biologie.Text;
            export.ExportLastNameFirstName = radioButtonFileNameNomPrenom_biologie.Checked;
            // The name-first option stores the flag as true and the name as "8char". Load gives
            // the flag precedence, so all three radio choices come back as they were.
            export.ExportFileName = radioButtonFileNameResuText_biologie.Checked ? "Resutext" : "8char";
            export = curOption.getExportOptions("autre");
            export.ExportPath = textBoxExportPath_autre.Text;
            export.ExportPreHPRIM = checkBoxExportPreHPRIM_autre.Checked;
            export.ExportExt = comboBoxExtension_autre.Text;
            export.ExportLastNameFirstName = radioButtonFileNameNomPrenom_autre.Checked;
            export.ExportFileName = radioButtonFileNameResuText_autre.Checked ? "Resutext" : "8char";
            export = curOption.getExportOptions("pj");
            export.ExportPath = textBoxExportPath_PJ.Text;
            export.AutoExport = checkBoxAutoExport_PJ.Checked;

            globalParam.ShowInTaskBarWhenMinimized = checkBoxShowInTaskBarWhenReduce.Checked;
            globalParam.CryptMBox = checkBoxCryptMailgest.Checked;
            globalParam.OpenPJAfterSave = checkBoxOpenPJAfterSave.Checked;
            globalParam.AskHPRIMHeader = checkBox_askHPRIMHeader.Checked;
            globalParam.SplitEmailMultiHPRIM = checkBoxSplitHPRIM.Checked;
            // The interval was validated in Valider. AutoCheckMail follows from it: "0" gives
            // delay 0 and off, "15" gives delay 15 and on.
            globalParam.AutoCheckDelay = int.Parse(comboBoxAutoCheck.Text);
            globalParam.AutoCheckMail = globalParam.AutoCheckDelay > 0;
            // With "no alert" selected, both flags are false, which Load reads back as "no alert".
            globalParam.PopupOnNewMail = radioButtonNewMailShowAlert.Checked;
            globalParam.NotifyOnNewMail = radioButtonNewMailShowNotification.Checked;
            globalParam.SendEmailSuivi = checkBoxSendSuivi.Checked;
            globalParam.DisableCPS = checkBoxDisableCPS.Checked;
            // Written back every time. After a failed certificate lookup this is "", which clears
            // the stored key.
            globalParam.PublicKey = publicKey;
            globalParam.PasswdPrivateKey = textBoxPasswdPrivateKey.Text;
            // The key file's whole text is stored only when the path was changed and is non-empty.
            // Otherwise the stored key stays as it was.
            if (changePrivateKeyPath && textBoxSMIMEPrivateKeyPath.Text.Length > 0)
            {
                // If the file cannot be read, the old key stays, a message is shown, and the rest
                // of the options are still saved.
                try { globalParam.PrivateKey = System.IO.File.ReadAllText(textBoxSMIMEPrivateKeyPath.Text); }
                catch (Exception) { MessageBox.Show("Impossible de charger la clef privée "); }
            }

            optionsAnnu.SyncAnnu = checkBoxImportAnnu.Checked;
            // Writes the four directory fields in the order that Load splits back into name, city,
            // specialty and department.
            optionsAnnu.UrlParam = String.Format("{0};{1};{2};{3}", textBoxNom.Text, textBoxVille.Text, comboBoxSpe.Text, comboBoxDepartement.Text);
            optionsAnnu.UseLdap = checkBoxUseLdapApicrypt.Checked;
            optionsAnnu.LdapAnnu = textBoxLdapSrv.Text;
            optionsAnnu.BaseDNNoProxy = textBoxBaseDNNoProxy.Text;
            optionsAnnu.BaseDNProxy = textBoxBaseDNProxy.Text;

            apiParam.KeyPath = textBoxKeyPath.Text;
            apiParam.ProxyMode = checkBoxProxyMode.Checked;
            apiParam.DefaultSignApi = checkBoxSignApiDefault.Checked;
            // Persists every object changed above in one call. MainWindow then reads the options
            // back through appliquerOptions.
            curOption.save();
        }
    }
}
