/*
 * A WinForms user control for entering an email address: one text box suggests entries from a
 * caller-supplied string list, and a side button opens a FrmAutoComplete popup placed just under
 * the control. When UseLdap is set, each text change restarts a timer whose tick shows or hides
 * the button by the three-character rule, and either passes the text to the open popup or restores
 * the local suggestions. Picking an entry in the popup raises its close event, which writes the
 * address back into the text box. The parent form calls setAutoCompleteList after construction,
 * windowMove when it moves and setVisible to show the popup.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace ControlLannevioV3
{
    public class controlEmailFinder : UserControl
    {
        /* Delegate for handler who's catch when control user leave control */
        public delegate void LeaveControlHandler(object sender, EventArgs e);

        /* Declaration of delegate */
        public event LeaveControlHandler onLeaveControl;

        /* Define variable of class*/
        public string temp;
        /// <summary>
        /// Popup for directory results; it is replaced on every button click that opens it, so the
        /// current LdapServer and BaseDn are passed to it, and onFrmLdapClose is attached again
        /// each time.
        /// </summary>
        private FrmAutoComplete frmLdap;
        private bool useLdap;
        private string ldapServer, baseDn;
        private Timer timer;
        private TableLayoutPanel tableLayoutPanel1;
        private Button buttonShowAnnu;
        /// <summary>
        /// Kept so that timer_Tick can refill the text box suggestions after they were cleared
        /// while the popup was open.
        /// </summary>
        public string[] autoCompleteList;
        private TextBox textBoxCur;
        private System.ComponentModel.IContainer components;
        
        /*  Constructor
         *  Initialize all variable of class and create Autocomplet form
         */
        public controlEmailFinder()
        {
            //Display controls
            this.InitializeComponent();
            // The button starts hidden and its table column starts at 0 px, so the text box fills
            // the whole width.
            buttonShowAnnu.Visible = false;
            buttonShowAnnu.Hide();

            this.ResumeLayout(false);

            //Set variable off class to default value
            this.useLdap = false; this.ldapServer = ""; this.baseDn = "";

            // An empty array lets timer_Tick call AddRange before setAutoCompleteList is ever
            // called.
            this.autoCompleteList = new string[0];

            //Create Autocomplete form to show result of researsh
            frmLdap = null;
            // Built with empty server and base values because the properties are not set yet;
            // buttonShowAnnu_Click swaps in a fresh popup.
            frmLdap = new FrmAutoComplete(ldapServer,baseDn);
            frmLdap.onWindowsClose += new WindowCloseHandler(onFrmLdapClose);
        }

        /* Call at the end off constructor to initialize list auto complete */
        public void setAutoCompleteList(string[] param_autoCompleteList)
        {
            this.autoCompleteList = param_autoCompleteList;
            // AddRange appends, so calling this twice keeps the entries from the first call in the
            // suggestion source.
            this.textBoxCur.AutoCompleteCustomSource.AddRange(this.autoCompleteList);
        }

        /* Simple Getter and Setter */
        public override String Text
        {
            get
            {
                // Text and TextEmail both read and write the inner text box, not the UserControl's
                // own text.
                return this.textBoxCur.Text;
            }
            set
            {
                this.textBoxCur.Text = value;
            }
        }
        public String TextEmail
        {
            get
            {
                return this.textBoxCur.Text;
            }
            set
            {
                this.textBoxCur.Text = value;
            }
        }
        public String LdapServer
        {
            get
            {
                // Read only when a click builds a new popup; changing it later does not reach a
                // popup that is already open.
                return this.ldapServer;
            }
            set
            {
                this.ldapServer = value;
            }
        }
        public String BaseDn
        {
            get
            {
                return this.baseDn;
            }
            set
            {
                this.baseDn = value;
            }
        }
        public Boolean UseLdap
        {
            get
            {
                return this.useLdap;
            }
            set
            {
                this.useLdap = value;
            }
        }
        
        /* This method is called when control is desallocate. */
        private void disposeResources()
        {
            if (components != null)
            {
                components.Dispose();
            }
            // A visible popup is hidden before it is disposed.
            if(frmLdap.Visible == true)
            {
                frmLdap.Hide();
            }
            frmLdap.Dispose();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    // The finally block makes sure the base class is disposed even if releasing
                    // the popup throws.
                    disposeResources();
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                base.Dispose(false);
            }
        }

        /* 
         *  This method is called by de constructor to initialize component 
         *  Never call this method
         */
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.textBoxCur = new System.Windows.Forms.TextBox();
            this.timer = new System.Windows.Forms.Timer(this.components);
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.buttonShowAnnu = new System.Windows.Forms.Button();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // textBoxCur
            // 
            this.textBoxCur.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this.textBoxCur.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.CustomSource;
            this.textBoxCur.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBoxCur.Location = new System.Drawing.Point(3, 3);
            this.textBoxCur.Name = "textBoxCur";
            this.textBoxCur.Size = new System.Drawing.Size(1, 20);
            this.textBoxCur.TabIndex = 0;
            this.textBoxCur.TextChanged += new System.EventHandler(this.textBoxCur_TextChanged);
            this.textBoxCur.Leave += new System.EventHandler(this.textBoxCur_Leave);
            this.textBoxCur.Enter += new System.EventHandler(this.textBoxCur_Enter);
            // 
            // timer
            // 
            this.timer.Interval = 1000;
            this.timer.Tick += new System.EventHandler(this.timer_Tick);
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 0F));
            this.tableLayoutPanel1.Controls.Add(this.textBoxCur, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.buttonShowAnnu, 1, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(0, 0);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // buttonShowAnnu
            // 
            this.buttonShowAnnu.AutoSize = true;
            this.buttonShowAnnu.Location = new System.Drawing.Point(4, 3);
            this.buttonShowAnnu.Name = "buttonShowAnnu";
            this.buttonShowAnnu.Size = new System.Drawing.Size(1, 1);
            this.buttonShowAnnu.TabIndex = 1;
            this.buttonShowAnnu.TabStop = false;
            this.buttonShowAnnu.Text = "Annuaire en ligne";
            this.buttonShowAnnu.UseVisualStyleBackColor = true;
            this.buttonShowAnnu.Click += new System.EventHandler(this.buttonShowAnnu_Click);
            // 
            // controlEmailFinder
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "controlEmailFinder";
            this.Size = new System.Drawing.Size(0, 0);
            this.Leave += new System.EventHandler(this.controlEmailFinder_Leave);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);

        }

        /* Catch when user selceted the item into Autocomplete
         * Put the value into control */
        private void onFrmLdapClose(string param_selectedEmail)
        {
            // Setting Text raises TextChanged, so with UseLdap on, this also schedules a new timer
            // check.
            this.textBoxCur.Text = param_selectedEmail;
        }

        /* Catch when user leave the controlle
         * close the autocomplete form if is visible */
        private void textBoxCur_Leave(object sender, EventArgs e)
        {
            if (frmLdap.Visible == true)
            {
                frmLdap.Hide();
            }
        }

        /* Move Autocomplete form when controle is move */
        public void windowMove()
        {
            Point curLocation;
            // The control's top-left corner in screen coordinates, moved one pixel below its
            // bottom edge; for example, a control at (200,300) with height 20 puts the popup at
            // (200,321).
            curLocation = this.PointToScreen(new Point(0,0));
            curLocation.Y += (this.Height+1);

            frmLdap.Location = curLocation;
            // The popup is kept as wide as the control.
            frmLdap.setWidth(this.Size.Width);
        }

        /* Called by the parent form
         * Use to show the autocomplete form */
        public void setVisible(bool param_visible)
        {
            if(this.Focused == true)
            {
                frmLdap.setVisible(param_visible);
            }
        }

        /* Check the input once the user stops typing */
        private void timer_Tick(object sender, EventArgs e)
        {
            ColumnStyle buttonColumn;
            // The timer is stopped first so each pause in typing gives a single tick; TextChanged
            // starts it again.
            timer.Stop();
            try
            {
                // Three characters is the threshold: "ab" collapses the button, while "abc" opens
                // its column to 105 px.
                if (textBoxCur.Text.Length >= 3)
                {
                    if (!buttonShowAnnu.Visible)
                    {
                        this.SuspendLayout();
                        buttonColumn = this.tableLayoutPanel1.ColumnStyles[1];
                        buttonColumn.SizeType = SizeType.Absolute;
                        buttonColumn.Width = 105;
                        buttonShowAnnu.Visible = true;
                        buttonShowAnnu.Show();
                        this.ResumeLayout(false);
                    }

                    // While the popup is open, the built-in suggestions are switched off and
                    // cleared so that only the popup's results show, and the popup receives the
                    // current text.
                    if (frmLdap.Visible == true)
                    {
                        if (this.textBoxCur.AutoCompleteMode != AutoCompleteMode.None)
                        {
                            this.textBoxCur.AutoCompleteSource = AutoCompleteSource.None;
                            this.textBoxCur.AutoCompleteCustomSource.Clear();
                            this.textBoxCur.AutoCompleteMode = AutoCompleteMode.None;
                        }
                        frmLdap.request(this.textBoxCur.Text);
                    }
                    else
                    {
                        // The popup is closed and the suggestions were switched off earlier, so
                        // they are rebuilt from autoCompleteList and turned back on.
                        if (this.textBoxCur.AutoCompleteMode == AutoCompleteMode.None)
                        {
                            if (frmLdap.Visible == true)
                            {
                                frmLdap.Hide();
                            }
                            this.textBoxCur.AutoCompleteSource = AutoCompleteSource.CustomSource;
                            this.textBoxCur.AutoCompleteCustomSource.AddRange(autoCompleteList);
                            this.textBoxCur.AutoCompleteMode = AutoCompleteMode.Suggest;
                            
                        }
                    }
                }
                else
                {
                    if (buttonShowAnnu.Visible == true)
                    {
                        this.SuspendLayout();
                        buttonColumn = this.tableLayoutPanel1.ColumnStyles[1];
                        buttonColumn.SizeType = SizeType.Absolute;
                        buttonColumn.Width = 0;
                        buttonShowAnnu.Visible = false;
                        buttonShowAnnu.Hide();
                        this.ResumeLayout(false);
                    }
                }
                textBoxCur.Focus();
            }
            catch (Exception) { }
        }

        /* Start timer when user input into mail textboxes */
        private void textBoxCur_TextChanged(object sender, EventArgs e)
        {
            if (this.useLdap == true)
            {
                // This overrides the 1000 ms set in InitializeComponent; without UseLdap,
                // timer_Tick never runs, so typing never changes the button.
                timer.Interval = 500;
                timer.Start();
            }
        }

        /* Peform LDAP research when users press button Annuaire */
        private void buttonShowAnnu_Click(object sender, EventArgs e)
        {
            Point curLocation;
            
            // The button toggles the popup: a hidden popup is rebuilt and shown, and a visible one
            // is hidden.
            if (!frmLdap.isVisible())
            {
                // Suggestions are turned off first so the text box dropdown does not cover the
                // popup.
                if (this.textBoxCur.AutoCompleteMode != AutoCompleteMode.None)
                {
                    this.textBoxCur.AutoCompleteSource = AutoCompleteSource.None;
                    this.textBoxCur.AutoCompleteCustomSource.Clear();
                    this.textBoxCur.AutoCompleteMode = AutoCompleteMode.None;
                }
                curLocation = this.PointToScreen(new Point(0, 0));
                curLocation.Y += (this.Height + 1);

                // The old popup is disposed and a new one built, so that it uses the current
                // LdapServer and BaseDn.
                if (frmLdap != null)
                {
                    frmLdap.Dispose();
                }
                frmLdap = new FrmAutoComplete(ldapServer, baseDn);
                frmLdap.onWindowsClose += new WindowCloseHandler(onFrmLdapClose);

                // The same one-pixel-below placement as windowMove.
                frmLdap.setLocation(curLocation);
                frmLdap.setWidth(this.Size.Width);
                // The current text is sent as the first query before the popup is shown.
                frmLdap.request(this.textBoxCur.Text);
                frmLdap.showFrm();
                // Focus goes back to the text box so typing can continue and the timer keeps
                // feeding the popup.
                textBoxCur.Focus();
            }
            else
            {
                textBoxCur.Focus();
                frmLdap.hideFrm();
            }
        }

        /* Catch when user leave whole control */
        private void controlEmailFinder_Leave(object sender, EventArgs e)
        {
            // Leaving the whole control always collapses the button column to 0 px and hides the
            // button, whatever the text length.
            ColumnStyle buttonColumn;
            this.SuspendLayout();
            buttonColumn = this.tableLayoutPanel1.ColumnStyles[1];
            buttonColumn.SizeType = SizeType.Absolute;
            buttonColumn.Width = 0;
            buttonShowAnnu.Visible = false;
            buttonShowAnnu.Hide();
            this.ResumeLayout(false);

            // The event is copied to a local variable before the null check, so a subscriber
            // removed in between cannot cause a null call.
            LeaveControlHandler handler = this.onLeaveControl;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        /* Catch when user enter into the control */
        private void textBoxCur_Enter(object sender, EventArgs e)
        {
            ColumnStyle buttonColumn;
            // On entry, the button state is set again by the three-character rule, because leaving
            // the control collapsed it.
            if (textBoxCur.Text.Length >= 3)
            {
                this.SuspendLayout();
                buttonColumn = this.tableLayoutPanel1.ColumnStyles[1];
                buttonColumn.SizeType = SizeType.Absolute;
                buttonColumn.Width = 105;
                buttonShowAnnu.Visible = true;
                buttonShowAnnu.Show();
                this.ResumeLayout(false);
            }
            else
            {
                this.SuspendLayout();
                buttonColumn = this.tableLayoutPanel1.ColumnStyles[1];
                buttonColumn.SizeType = SizeType.Absolute;
                buttonColumn.Width = 0;
                buttonShowAnnu.Visible = false;
                buttonShowAnnu.Hide();
                this.ResumeLayout(false);
            }

        }
    }
}
