/*
 * Shows a modal first-run dialog that reads an X509 certificate from a CPS card in the background
 * and collects a password and an optional private-key file. The constructor builds the controls
 * and calls ShowDialog, so it returns only once the form has closed; callers then read the
 * certificate, the password and the key text through the get methods. On load, initCPS runs on a
 * thread-pool thread and drives the status box and the Valider button through setters that move
 * each change onto the UI thread. buttonOk_Click checks the inputs and closes the form only when
 * every check passes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Resources;
using System.IO;

namespace LannevioV3
{
    public class FrmFirstLaunch : Form
    {
        private ApiSignaturePC.ApiSignaturePCWrapper apiSignature;
        /// <summary>
        /// Stays empty unless initCPS reaches the certificate read.
        /// </summary>
        private string strX509;
        /// <summary>
        /// Holds the whole text of the chosen key file; stays null when no path is given.
        /// </summary>
        private string privateKey;
        private bool isCancel;
        /// <summary>
        /// Set to false in the constructor; while true, an empty key path blocks validation.
        /// </summary>
        private bool cpsOK;
        private Label label5;
        private TextBox textBoxPrivateKey;
        private Button buttonSelectPrivateKeyPath;
        private OpenFileDialog openFileDialog;
        private Label label3;
        private TextBox textBoxMdp;
        private Label label6;
        private string mdpMailGest;

        private TableLayoutPanel tableLayoutPanel1;
        private Label label1;
        private Label label2;
        private Label label4;
        private Button buttonOk;
        private TextBox textBoxComCPS;
        private TextBox textBoxConfirmeMDP;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        public FrmFirstLaunch( ApiSignaturePC.ApiSignaturePCWrapper param_apiSignature )
        {
          //
          // Required for Windows Form Designer support
          //
          InitializeComponent();

          strX509 = "";

          apiSignature = param_apiSignature;

          mdpMailGest="";

          isCancel = false;
          cpsOK = false;
          // Blocks here until the form closes, so the get methods are only meaningful after
          // construction returns.
          ShowDialog();
        }

        /// <summary>
        /// getX509(): fonction récupérant le résultat du dialogue
        /// </summary>
        public void getX509(ref string e)
        {
          e = strX509;
        }
        public void getMdp(ref string e)
        {
          e = mdpMailGest;
        }

        public int getPrivateKey(ref string param_privateKey)
        {
            param_privateKey = privateKey;
            // Always returns 0, whether or not a key was loaded.
            return 0;
        }

        private void initCPS(object e)
        {
            // The button stays disabled while the card is probed; each branch below re-enables it.
            changeButtonOKState( false );

            if (apiSignature == null)
            {
                setTextTextBoxComCPS("Module CPS non détecté");
                changeButtonOKState(true);
            }
            else
            {
                setTextTextBoxComCPS("Initialisation CPS");

                System.Threading.Thread.Sleep(1000);

                // A non-zero result from checkIfCPS is treated as no card present.
                if (apiSignature.checkIfCPS() != 0)
                {
                    setTextTextBoxComCPS("Carte CPS non trouvée");
                    changeButtonOKState(true);
                }
                else
                {
                    unsafe
                    {
                        System.Threading.Thread.Sleep(1000);

                        setTextTextBoxComCPS("Récupération certificat X509");

                        // Requests 25048 * 2 = 50096 bytes, fills them through getX509Auth, copies
                        // them up to the first zero byte into strX509, then releases the buffer
                        // with Module1.free.
                        sbyte* myca = (sbyte*)Module1.malloc(25048 * 2);
                        apiSignature.getX509Auth(myca);

                        strX509 = new string(myca);

                        setTextTextBoxComCPS("OK");
                        Module1.free(myca);

                        changeButtonOKState(true);
                    }
                }
            }
        }

        private void setTextTextBoxComCPS(string s)
        {
            // initCPS calls this from a thread-pool thread, so the call is re-posted to the form's
            // UI thread and waited on for at most 1000 ms before returning.
            if (textBoxComCPS.InvokeRequired == true)
            {
                ChangeTextBoxCPSHandler cb = new ChangeTextBoxCPSHandler(setTextTextBoxComCPS);
                object[] param = { s };
                try  { this.BeginInvoke(cb, param).AsyncWaitHandle.WaitOne(1000, true);  }
                catch (System.Threading.ThreadAbortException )   { System.Console.WriteLine(" abort "); }
                catch (System.Threading.ThreadInterruptedException ) { System.Console.WriteLine(" ThreadInterruptedException "); }
            }
            else
            {
                    textBoxComCPS.Text = s;
            }
        }

        private void changeButtonOKState( bool etat)
        {
            // Same marshalling as setTextTextBoxComCPS: posted to the UI thread and waited on for
            // up to one second.
            if (buttonOk.InvokeRequired == true)
            {
                ChangeButtonOkState cb = new ChangeButtonOkState(changeButtonOKState);
                object[] param = { etat };
                try  { this.BeginInvoke(cb, param).AsyncWaitHandle.WaitOne(1000, true);  }
                catch (System.Threading.ThreadAbortException )   { System.Console.WriteLine(" abort "); }
                catch (System.Threading.ThreadInterruptedException )   { System.Console.WriteLine(" ThreadInterruptedException "); }
            }
            else
            {
                if (etat)
                {
                    this.buttonOk.Enabled = true;
                }
                else
                {
                    this.buttonOk.Enabled = false;
                }
            }
        }

        private void disposeComponents()
        {
            if (components != null)
                components.Dispose();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    disposeComponents();
                }
                finally
                {
                    // The finally block makes the base disposal run even if disposing the
                    // components throws.
                    base.Dispose(true);
                }
                return;
            }
            base.Dispose(false);
        }
        #region Windows Form Designer generated code
        ////
        //// <summary>
        //// Required method for Designer support - do not modify
        //// the contents of this method with the code editor.
        //// </summary>
        ////
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FrmFirstLaunch));
            tableLayoutPanel1 = new TableLayoutPanel();
            label6 = new Label();
            buttonSelectPrivateKeyPath = new Button();
            label1 = new Label();
            label2 = new Label();
            label3 = new Label();
            label4 = new Label();
            buttonOk = new Button();
            textBoxComCPS = new TextBox();
            textBoxMdp = new TextBox();
            textBoxConfirmeMDP = new TextBox();
            label5 = new Label();
            textBoxPrivateKey = new TextBox();
            openFileDialog = new OpenFileDialog();
            tableLayoutPanel1.SuspendLayout();
            SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            tableLayoutPanel1.ColumnCount = 3;
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 44.70199F));
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 55.29801F));
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 114F));
            tableLayoutPanel1.Controls.Add(label6, 0, 3);
            tableLayoutPanel1.Controls.Add(buttonSelectPrivateKeyPath, 2, 2);
            tableLayoutPanel1.Controls.Add(label1, 0, 0);
            tableLayoutPanel1.Controls.Add(label2, 0, 1);
            tableLayoutPanel1.Controls.Add(label3, 0, 4);
            tableLayoutPanel1.Controls.Add(label4, 0, 5);
            tableLayoutPanel1.Controls.Add(buttonOk, 0, 6);
            tableLayoutPanel1.Controls.Add(textBoxComCPS, 1, 1);
            tableLayoutPanel1.Controls.Add(textBoxMdp, 1, 4);
            tableLayoutPanel1.Controls.Add(textBoxConfirmeMDP, 1, 5);
            tableLayoutPanel1.Controls.Add(label5, 0, 2);
            tableLayoutPanel1.Controls.Add(textBoxPrivateKey, 1, 2);
            tableLayoutPanel1.Dock = DockStyle.Fill;
            tableLayoutPanel1.Location = new Point(0, 0);
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            tableLayoutPanel1.RowCount = 7;
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 35F));
            tableLayoutPanel1.RowStyles.Add(new RowStyle());
            tableLayoutPanel1.RowStyles.Add(new RowStyle());
            tableLayoutPanel1.RowStyles.Add(new RowStyle());
            tableLayoutPanel1.RowStyles.Add(new RowStyle());
            tableLayoutPanel1.RowStyles.Add(new RowStyle());
            tableLayoutPanel1.RowStyles.Add(new RowStyle());
            tableLayoutPanel1.Size = new Size(409, 213);
            tableLayoutPanel1.TabIndex = 0;
            // 
            // label6
            // 
            label6.AutoSize = true;
            tableLayoutPanel1.SetColumnSpan(label6, 3);
            label6.Dock = DockStyle.Fill;
            label6.Font = new Font("Microsoft Sans Serif", 8.25F, ((FontStyle)(FontStyle.Bold | FontStyle.Italic)), GraphicsUnit.Point, ((byte)(0)));
            label6.ForeColor = Color.Red;
            label6.Location = new Point(3, 90);
            label6.Name = "label6";
            label6.Size = new Size(403, 39);
            label6.TabIndex = 13;
            label6.Text = "Attention le mot de passe suivant vous sera demandé à chaque  lancement d'lannevioV3. Sans ce mot de passe vous ne pourrez accéder à vos messages.";
            label6.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // buttonSelectPrivateKeyPath
            // 
            buttonSelectPrivateKeyPath.Location = new Point(297, 64);
            buttonSelectPrivateKeyPath.Name = "buttonSelectPrivateKeyPath";
            buttonSelectPrivateKeyPath.Size = new Size(73, 23);
            buttonSelectPrivateKeyPath.TabIndex = 11;
            buttonSelectPrivateKeyPath.Text = "Choisir...";
            buttonSelectPrivateKeyPath.UseVisualStyleBackColor = true;
            buttonSelectPrivateKeyPath.Click += new EventHandler(buttonSelectPrivateKeyPath_Click);
            // 
            // label1
            // 
            label1.AutoSize = true;
            tableLayoutPanel1.SetColumnSpan(label1, 3);
            label1.Dock = DockStyle.Fill;
            label1.Font = new Font("Microsoft Sans Serif", 12F, ((FontStyle)(FontStyle.Bold | FontStyle.Italic)), GraphicsUnit.Point, ((byte)(0)));
            label1.Location = new Point(3, 0);
            label1.Name = "label1";
            label1.Size = new Size(403, 35);
            label1.TabIndex = 0;
            label1.Text = "Initialisation des paramètres de sécurité";
            label1.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Dock = DockStyle.Fill;
            label2.Location = new Point(3, 35);
            label2.Name = "label2";
            label2.Size = new Size(125, 26);
            label2.TabIndex = 1;
            label2.Text = "Communication CPS";
            label2.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Dock = DockStyle.Fill;
            label3.Location = new Point(3, 129);
            label3.Name = "label3";
            label3.Size = new Size(125, 26);
            label3.TabIndex = 2;
            label3.Text = "Mot de passe";
            label3.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // label4
            // 
            label4.AutoSize = true;
            label4.Dock = DockStyle.Fill;
            label4.Location = new Point(3, 155);
            label4.Name = "label4";
            label4.Size = new Size(125, 26);
            label4.TabIndex = 3;
            label4.Text = "Confirmation";
            label4.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // buttonOk
            // 
            buttonOk.Anchor = AnchorStyles.Top;
            tableLayoutPanel1.SetColumnSpan(buttonOk, 3);
            buttonOk.Location = new Point(167, 184);
            buttonOk.Name = "buttonOk";
            buttonOk.Size = new Size(75, 23);
            buttonOk.TabIndex = 5;
            buttonOk.Text = "Valider";
            buttonOk.UseVisualStyleBackColor = true;
            buttonOk.Click += new EventHandler(buttonOk_Click);
            // 
            // textBoxComCPS
            // 
            tableLayoutPanel1.SetColumnSpan(textBoxComCPS, 2);
            textBoxComCPS.Dock = DockStyle.Fill;
            textBoxComCPS.Enabled = false;
            textBoxComCPS.Location = new Point(134, 38);
            textBoxComCPS.Name = "textBoxComCPS";
            textBoxComCPS.Size = new Size(272, 20);
            textBoxComCPS.TabIndex = 6;
            // 
            // textBoxMdp
            // 
            tableLayoutPanel1.SetColumnSpan(textBoxMdp, 2);
            textBoxMdp.Dock = DockStyle.Fill;
            textBoxMdp.Location = new Point(134, 132);
            textBoxMdp.Name = "textBoxMdp";
            textBoxMdp.PasswordChar = '*';
            textBoxMdp.Size = new Size(272, 20);
            textBoxMdp.TabIndex = 7;
            // 
            // textBoxConfirmeMDP
            // 
            tableLayoutPanel1.SetColumnSpan(textBoxConfirmeMDP, 2);
            textBoxConfirmeMDP.Dock = DockStyle.Fill;
            textBoxConfirmeMDP.Location = new Point(134, 158);
            textBoxConfirmeMDP.Name = "textBoxConfirmeMDP";
            textBoxConfirmeMDP.PasswordChar = '*';
            textBoxConfirmeMDP.Size = new Size(272, 20);
            textBoxConfirmeMDP.TabIndex = 8;
            // 
            // label5
            // 
            label5.AutoSize = true;
            label5.Dock = DockStyle.Fill;
            label5.Location = new Point(3, 61);
            label5.Name = "label5";
            label5.Size = new Size(125, 29);
            label5.TabIndex = 9;
            label5.Text = "Clef privée (facultatif):";
            label5.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // textBoxPrivateKey
            // 
            textBoxPrivateKey.Dock = DockStyle.Fill;
            textBoxPrivateKey.Location = new Point(134, 64);
            textBoxPrivateKey.Name = "textBoxPrivateKey";
            textBoxPrivateKey.Size = new Size(157, 20);
            textBoxPrivateKey.TabIndex = 10;
            // 
            // FrmFirstLaunch
            // 
            AcceptButton = buttonOk;
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(409, 213);
            ControlBox = false;
            Controls.Add(tableLayoutPanel1);
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            Icon = ((Icon)(resources.GetObject("$this.Icon")));
            Name = "FrmFirstLaunch";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Initialisation";
            TopMost = true;
            Load += new EventHandler(FrmFirstLaunch_Load);
            tableLayoutPanel1.ResumeLayout(false);
            tableLayoutPanel1.PerformLayout();
            ResumeLayout(false);

        }
        #endregion

        private void buttonOk_Click(object sender, EventArgs e)
        {
            // Needs at least 8 characters: "abc12345" passes, "abc1234" is rejected.
            if (textBoxMdp.Text.Length < 8)
            {
                // The form is TopMost, so it is hidden while the message box is shown and restored
                // afterwards.
                this.Visible = false;
                MessageBox.Show("Mot de passe trop court");
                this.Visible = true;
                return;
            }

            // String.Compare here is case-sensitive and returns 0 only on a match.
            if (String.Compare(textBoxMdp.Text, textBoxConfirmeMDP.Text) != 0)
            {
                this.Visible = false;
                MessageBox.Show("Les mots de passe ne correspondent pas");
                this.Visible = true;
                return;
            }

            // The password is stored before the key checks, so it is already set even if the key
            // file then fails to load.
            mdpMailGest = textBoxMdp.Text;

            if (textBoxPrivateKey.Text.Length == 0 && cpsOK)
            {
                this.Visible = false;
                MessageBox.Show(" le chiffrage s/MIME n'est actif qu'une fois votre clef privée renseignée");
                this.Visible = true;
                return;
            }

            // Any read error, such as a missing file, keeps the form open so the user can correct
            // the path.
            if (textBoxPrivateKey.Text.Length > 0)
            {
                TextReader reader;

                try
                {
                    reader = new StreamReader(textBoxPrivateKey.Text);
                    this.privateKey = reader.ReadToEnd();
                    reader.Close();
                }
                catch (System.Exception)
                {
                    this.Visible = false;
                    MessageBox.Show("Impossible de charger la clef privée ");
                    this.Visible = true;
                    return;
                }
            }

            // Closing ends ShowDialog in the constructor, which then returns to the caller.
            this.Close();
        }

        private void FrmFirstLaunch_Load(object sender, EventArgs e)
        {
            // Queued on the thread pool so the card delays do not freeze the dialog.
            System.Threading.ThreadPool.QueueUserWorkItem(new System.Threading.WaitCallback(initCPS));
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            // Sets the flag read by isCanceled, then ends the application message loop.
            this.Hide();
            isCancel = true;
            Application.Exit();
        }

        public bool isCanceled()
        {
            return isCancel;
        }

        private void buttonSelectPrivateKeyPath_Click(object sender, EventArgs e)
        {
            openFileDialog.Title = "Chemin de la clef privée :";
            // Only .key files are offered; if the dialog is cancelled, the current path is left
            // unchanged.
            openFileDialog.Filter = "fichier clef (*.key)|*.key";
            if (openFileDialog.ShowDialog() == DialogResult.OK)
                textBoxPrivateKey.Text = openFileDialog.FileName;
        }

    }
}
