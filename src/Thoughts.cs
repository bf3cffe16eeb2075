/*
 * Edits one dated entry made of public text and private text, where the private part is optionally
 * encrypted, and stores it through an EngineLib. The constructor builds the controls and applies
 * any language file, then Load creates the engine, fills the settings tabs from `_engine.config`
 * and shows the entry for today. Save writes the current `_entry` either locally only, or remotely
 * and then locally. The settings tabs write back into the same config and persist it. The
 * Synchronize tab passes dates and options straight to the engine's sync, remove and fetch calls.
 * `_isChanged` links the text boxes, Save, Open and Close so that unsaved edits are noticed before
 * exit.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;

using ThoughtsEngine;

namespace ThoughtsUI {
	/// <summary>
	/// Every handler reaches storage through `_engine`, which is null until Load runs, so no
	/// handler that touches the engine or `_entry` may run before the form has loaded.
	/// </summary>
	public class frmThoughts : System.Windows.Forms.Form {
		private System.Windows.Forms.TabControl tabControl1;
		private System.Windows.Forms.GroupBox grpDirect;
		private System.Windows.Forms.GroupBox grpWebService;
		private System.Windows.Forms.Label lblWSDL;
		private System.Windows.Forms.TextBox txtWSDL;
		private System.Windows.Forms.Label lblServer;
		private System.Windows.Forms.Label lblDatabase;
		private System.Windows.Forms.Label lblUserName;
		private System.Windows.Forms.Label lblPassword;
		private System.Windows.Forms.TextBox txtServer;
		private System.Windows.Forms.TextBox txtDatabase;
		private System.Windows.Forms.TextBox txtUserName;
		private System.Windows.Forms.TextBox txtPassword;
		private System.Windows.Forms.Button cmdConnApply;
		private System.Windows.Forms.TabPage tabConnSettings;
		private System.Windows.Forms.TabPage tabGenSettings;
		private System.Windows.Forms.TextBox txtName;
		private System.Windows.Forms.Label lblName;
		private System.Windows.Forms.GroupBox grpPrivate;
		private System.Windows.Forms.TextBox txtPassword2;
		private System.Windows.Forms.TextBox txtPassword1;
		private System.Windows.Forms.Label lblPassword2;
		private System.Windows.Forms.Label lblPassword1;
		private System.Windows.Forms.Button cmdGenApply;
		private System.Windows.Forms.TabPage tabSynchronize;
		private System.Windows.Forms.Label lblConnMethod;
		private System.Windows.Forms.ComboBox cboConnMethod;
		private System.Windows.Forms.Label lblOldPassword;
		private System.Windows.Forms.TextBox txtOldPassword;
		private System.Windows.Forms.GroupBox grpSync;
		private System.Windows.Forms.GroupBox grpRemove;
		private System.Windows.Forms.GroupBox grpRetrieve;
		private System.Windows.Forms.Button cmdSync;
		private System.Windows.Forms.Button cmdRemove;
		private System.Windows.Forms.Button cmdRetrieve;
		private System.Windows.Forms.DateTimePicker dtSync;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.DateTimePicker dtRemove;
		private System.Windows.Forms.DateTimePicker dtRetrieve;
		private System.Windows.Forms.RadioButton radioRemDate;
		private System.Windows.Forms.RadioButton radioRemAllLocal;
		private System.Windows.Forms.RadioButton radioRemAllSyncd;
		private System.Windows.Forms.RadioButton radioSyncDate;
		private System.Windows.Forms.RadioButton radioSyncAll;
		private System.Windows.Forms.StatusBar sbThoughts;
		private System.Windows.Forms.CheckBox chkEncrypt;
		private System.Windows.Forms.FontDialog fontDialog1;
		private System.Windows.Forms.Button cmdFont;
		private System.Windows.Forms.Label lblCurrentFont;
		private System.Windows.Forms.Label lblFont;
		private System.Windows.Forms.TabPage tabMain;
		private System.Windows.Forms.DateTimePicker dateTimePicker1;
		private System.Windows.Forms.Button cmdSave;
		private System.Windows.Forms.Button cmdClose;
		private System.Windows.Forms.CheckBox chkConnected;
		private System.Windows.Forms.TextBox txtPrivate;
		private System.Windows.Forms.TextBox txtPublic;
		private System.Windows.Forms.Button cmdOpen;
		private System.Windows.Forms.Label lblDate;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Splitter splitter1;
		private System.Windows.Forms.Label label2;
		/// <summary>
		/// Set to true by any edit to either text box, and cleared only by a successful save or by
		/// showEntry. cmdClose_Click uses it to decide whether to prompt and whether the save
		/// worked.
		/// </summary>
		private bool _isChanged;

		private System.ComponentModel.Container components = null;
		
		/// <summary>
		/// These user-visible strings are defaults; ApplyAlternateLanguage overwrites each one when
		/// a language file loads, so code must read the fields rather than copy the literals.
		/// </summary>
		private string _cboConnMethodSql                       = "Direct SQL Connection";
		private string _cboConnMethodHttp                      = "Web Service Connection";
		private string _MsgBoxClosingMsg                       = "Save this entry locally before exiting?";
		private string _MsgBoxClosingTitle                     = "This entry hasn't been changed";
		private string _SBEntryChanged                         = "This entry has not been saved";
		private string _SBRemoteSaved                          = "Remote entry saved - ";
		private string _SBLocalSaved                           = "Local entry saved";
		private string _SBEntryNotSaved                        = "Error: Save was NOT successful";
		private string _MsgBoxBlankPwd                         = "Blank passwords are not permitted.\nJust turn off encryption if you want to disable privacy security.\nPassword has not been changed.";
		private string _MsgBoxPwdMinSize                       = "Password must be at least 8 characters.\nPassword has not been changed.";
		private string _MsgBoxPwdDontMatch                     = "Passwords do not match.\nPassword has not been changed.";
		private string _MsgBoxOldPwdWrong                      = "Old password is not correct.\nPassword has not been changed.";
		private string _SBNewSettingsApplied                   = "New settings have successfully been applied";
		private string _SBNewSettingsNotApplied                = "Error: New settings have NOT been successfully applied";
		private string _SBNewConnSettingsApplied               = "New connection settings have successfully been applied";
		private string _SBNewConnSettingsNotApplied            = "Error: New connection settings have NOT been successfully applied";
		private string _SBSyncing                              = "Synchronizing ... please be patient";
		private string _SBSyncNotGood                          = "Error: Synchronization was NOT successful";
		private string _SBSyncComplete                         = "Synchronization complete";
		private string _SBRemNotGood                           = "Error: Entry removal was NOT successful";
		private string _SBRemGood                              = "Entry removal was successful";
		private string _SBRetrieving                           = "Retrieving remote entry ... please be patient";
		private string _SBRetrieveGood                         = "Remote entry has been retrieved and saved in local storage";
		private string _SBRetrieveNotGood                      = "Error: Entry retrieval was NOT successful";
		private string _SBCantDecryptPwd                       = "Error: Unable to decrypt saved password";
		private string _SBCantFindEntry                        = "Unable to find an entry for this date";

		/// <summary>
		/// The entry that showEntry last loaded; cmdSave_Click fills in and saves this same object,
		/// so showEntry must have run before the first save.
		/// </summary>
		private Entry        _entry     = null;
		private EngineLib    _engine    = null;
		/// <summary>
		/// Stays null unless a language file was found and loaded.
		/// </summary>
		private LanguageManager _lang   = null;
		
		public frmThoughts() {
			
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			AutoScaleMode = AutoScaleMode.None;	// Mono would scale the tab pages' controls twice, past the window's edge

			// Runs before Load, so the translated combo-box captions are already in place when
			// frmThoughts_Load adds them as items.
			ApplyAlternateLanguage();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing ) {
			if( disposing ) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		
		#region Windows Form Designer generated code
		
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() 
		{
			this.lblDatabase = new System.Windows.Forms.Label();
			this.txtPassword2 = new System.Windows.Forms.TextBox();
			this.grpRemove = new System.Windows.Forms.GroupBox();
			this.radioRemDate = new System.Windows.Forms.RadioButton();
			this.radioRemAllLocal = new System.Windows.Forms.RadioButton();
			this.radioRemAllSyncd = new System.Windows.Forms.RadioButton();
			this.cmdRemove = new System.Windows.Forms.Button();
			this.dtRemove = new System.Windows.Forms.DateTimePicker();
			this.lblName = new System.Windows.Forms.Label();
			this.tabGenSettings = new System.Windows.Forms.TabPage();
			this.lblFont = new System.Windows.Forms.Label();
			this.lblCurrentFont = new System.Windows.Forms.Label();
			this.cmdFont = new System.Windows.Forms.Button();
			this.chkEncrypt = new System.Windows.Forms.CheckBox();
			this.cmdGenApply = new System.Windows.Forms.Button();
			this.grpPrivate = new System.Windows.Forms.GroupBox();
			this.txtOldPassword = new System.Windows.Forms.TextBox();
			this.lblOldPassword = new System.Windows.Forms.Label();
			this.txtPassword1 = new System.Windows.Forms.TextBox();
			this.lblPassword2 = new System.Windows.Forms.Label();
			this.lblPassword1 = new System.Windows.Forms.Label();
			this.txtName = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.txtPassword = new System.Windows.Forms.TextBox();
			this.lblConnMethod = new System.Windows.Forms.Label();
			this.txtWSDL = new System.Windows.Forms.TextBox();
			this.grpDirect = new System.Windows.Forms.GroupBox();
			this.txtUserName = new System.Windows.Forms.TextBox();
			this.txtDatabase = new System.Windows.Forms.TextBox();
			this.txtServer = new System.Windows.Forms.TextBox();
			this.lblPassword = new System.Windows.Forms.Label();
			this.lblUserName = new System.Windows.Forms.Label();
			this.lblServer = new System.Windows.Forms.Label();
			this.grpRetrieve = new System.Windows.Forms.GroupBox();
			this.dtRetrieve = new System.Windows.Forms.DateTimePicker();
			this.label1 = new System.Windows.Forms.Label();
			this.cmdRetrieve = new System.Windows.Forms.Button();
			this.radioSyncDate = new System.Windows.Forms.RadioButton();
			this.tabControl1 = new System.Windows.Forms.TabControl();
			this.tabMain = new System.Windows.Forms.TabPage();
			this.panel1 = new System.Windows.Forms.Panel();
			this.splitter1 = new System.Windows.Forms.Splitter();
			this.txtPublic = new System.Windows.Forms.TextBox();
			this.txtPrivate = new System.Windows.Forms.TextBox();
			this.dateTimePicker1 = new System.Windows.Forms.DateTimePicker();
			this.cmdSave = new System.Windows.Forms.Button();
			this.cmdClose = new System.Windows.Forms.Button();
			this.chkConnected = new System.Windows.Forms.CheckBox();
			this.cmdOpen = new System.Windows.Forms.Button();
			this.lblDate = new System.Windows.Forms.Label();
			this.tabConnSettings = new System.Windows.Forms.TabPage();
			this.cboConnMethod = new System.Windows.Forms.ComboBox();
			this.cmdConnApply = new System.Windows.Forms.Button();
			this.grpWebService = new System.Windows.Forms.GroupBox();
			this.lblWSDL = new System.Windows.Forms.Label();
			this.tabSynchronize = new System.Windows.Forms.TabPage();
			this.grpSync = new System.Windows.Forms.GroupBox();
			this.dtSync = new System.Windows.Forms.DateTimePicker();
			this.radioSyncAll = new System.Windows.Forms.RadioButton();
			this.cmdSync = new System.Windows.Forms.Button();
			this.sbThoughts = new System.Windows.Forms.StatusBar();
			this.fontDialog1 = new System.Windows.Forms.FontDialog();
			this.grpRemove.SuspendLayout();
			this.tabGenSettings.SuspendLayout();
			this.grpPrivate.SuspendLayout();
			this.grpDirect.SuspendLayout();
			this.grpRetrieve.SuspendLayout();
			this.tabControl1.SuspendLayout();
			this.tabMain.SuspendLayout();
			this.panel1.SuspendLayout();
			this.tabConnSettings.SuspendLayout();
			this.grpWebService.SuspendLayout();
			this.tabSynchronize.SuspendLayout();
			this.grpSync.SuspendLayout();
			this.SuspendLayout();
			// 
			// lblDatabase
			// 
			this.lblDatabase.Location = new System.Drawing.Point(16, 52);
			this.lblDatabase.Name = "lblDatabase";
			this.lblDatabase.Size = new System.Drawing.Size(144, 16);
			this.lblDatabase.TabIndex = 0;
			this.lblDatabase.Text = "Database:";
			// 
			// txtPassword2
			// 
			this.txtPassword2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.txtPassword2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.txtPassword2.Location = new System.Drawing.Point(192, 64);
			this.txtPassword2.Name = "txtPassword2";
			this.txtPassword2.PasswordChar = '•';
			this.txtPassword2.Size = new System.Drawing.Size(144, 20);
			this.txtPassword2.TabIndex = 4;
			this.txtPassword2.Text = "";
			// 
			// grpRemove
			// 
			this.grpRemove.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.grpRemove.Controls.Add(this.radioRemDate);
			this.grpRemove.Controls.Add(this.radioRemAllLocal);
			this.grpRemove.Controls.Add(this.radioRemAllSyncd);
			this.grpRemove.Controls.Add(this.cmdRemove);
			this.grpRemove.Controls.Add(this.dtRemove);
			this.grpRemove.Location = new System.Drawing.Point(8, 112);
			this.grpRemove.Name = "grpRemove";
			this.grpRemove.Size = new System.Drawing.Size(352, 122);
			this.grpRemove.TabIndex = 5;
			this.grpRemove.TabStop = false;
			this.grpRemove.Text = " Entry Removal";
			// 
			// radioRemDate
			// 
			this.radioRemDate.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.radioRemDate.Location = new System.Drawing.Point(16, 67);
			this.radioRemDate.Name = "radioRemDate";
			this.radioRemDate.Size = new System.Drawing.Size(328, 16);
			this.radioRemDate.TabIndex = 3;
			this.radioRemDate.Text = "Remove the entry for";
			this.radioRemDate.CheckedChanged += new System.EventHandler(this.radioRemChanged);
			// 
			// radioRemAllLocal
			// 
			this.radioRemAllLocal.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.radioRemAllLocal.Location = new System.Drawing.Point(16, 45);
			this.radioRemAllLocal.Name = "radioRemAllLocal";
			this.radioRemAllLocal.Size = new System.Drawing.Size(328, 16);
			this.radioRemAllLocal.TabIndex = 2;
			this.radioRemAllLocal.Text = "Remove all local entries";
			this.radioRemAllLocal.CheckedChanged += new System.EventHandler(this.radioRemChanged);
			// 
			// radioRemAllSyncd
			// 
			this.radioRemAllSyncd.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.radioRemAllSyncd.Checked = true;
			this.radioRemAllSyncd.Location = new System.Drawing.Point(16, 24);
			this.radioRemAllSyncd.Name = "radioRemAllSyncd";
			this.radioRemAllSyncd.Size = new System.Drawing.Size(328, 16);
			this.radioRemAllSyncd.TabIndex = 1;
			this.radioRemAllSyncd.TabStop = true;
			this.radioRemAllSyncd.Text = "Remove all synchronized entries";
			this.radioRemAllSyncd.CheckedChanged += new System.EventHandler(this.radioRemChanged);
			// 
			// cmdRemove
			// 
			this.cmdRemove.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
			this.cmdRemove.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.cmdRemove.Location = new System.Drawing.Point(232, 88);
			this.cmdRemove.Name = "cmdRemove";
			this.cmdRemove.Size = new System.Drawing.Size(112, 23);
			this.cmdRemove.TabIndex = 0;
			this.cmdRemove.Text = "Remove";
			this.cmdRemove.Click += new System.EventHandler(this.cmdRemove_Click);
			// 
			// dtRemove
			// 
			this.dtRemove.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.dtRemove.Enabled = false;
			this.dtRemove.Location = new System.Drawing.Point(32, 89);
			this.dtRemove.Name = "dtRemove";
			this.dtRemove.Size = new System.Drawing.Size(192, 20);
			this.dtRemove.TabIndex = 2;
			// 
			// lblName
			// 
			this.lblName.Location = new System.Drawing.Point(16, 106);
			this.lblName.Name = "lblName";
			this.lblName.Size = new System.Drawing.Size(200, 16);
			this.lblName.TabIndex = 4;
			this.lblName.Text = "User\'s Full Name:";
			// 
			// tabGenSettings
			// 
			this.tabGenSettings.Controls.Add(this.lblFont);
			this.tabGenSettings.Controls.Add(this.lblCurrentFont);
			this.tabGenSettings.Controls.Add(this.cmdFont);
			this.tabGenSettings.Controls.Add(this.chkEncrypt);
			this.tabGenSettings.Controls.Add(this.cmdGenApply);
			this.tabGenSettings.Controls.Add(this.grpPrivate);
			this.tabGenSettings.Controls.Add(this.txtName);
			this.tabGenSettings.Controls.Add(this.lblName);
			this.tabGenSettings.Controls.Add(this.label2);
			this.tabGenSettings.Location = new System.Drawing.Point(4, 22);
			this.tabGenSettings.Name = "tabGenSettings";
			this.tabGenSettings.Size = new System.Drawing.Size(368, 322);
			this.tabGenSettings.TabIndex = 2;
			this.tabGenSettings.Text = "General Settings";
			// 
			// lblFont
			// 
			this.lblFont.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.lblFont.Location = new System.Drawing.Point(152, 272);
			this.lblFont.Name = "lblFont";
			this.lblFont.Size = new System.Drawing.Size(208, 16);
			this.lblFont.TabIndex = 11;
			// 
			// lblCurrentFont
			// 
			this.lblCurrentFont.Location = new System.Drawing.Point(16, 272);
			this.lblCurrentFont.Name = "lblCurrentFont";
			this.lblCurrentFont.Size = new System.Drawing.Size(128, 16);
			this.lblCurrentFont.TabIndex = 10;
			this.lblCurrentFont.Text = "Current font:";
			// 
			// cmdFont
			// 
			this.cmdFont.Anchor = ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left));
			this.cmdFont.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.cmdFont.Location = new System.Drawing.Point(16, 295);
			this.cmdFont.Name = "cmdFont";
			this.cmdFont.Size = new System.Drawing.Size(120, 23);
			this.cmdFont.TabIndex = 9;
			this.cmdFont.Text = "Change font";
			this.cmdFont.Click += new System.EventHandler(this.cmdFont_Click);
			// 
			// chkEncrypt
			// 
			this.chkEncrypt.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.chkEncrypt.Location = new System.Drawing.Point(8, 128);
			this.chkEncrypt.Name = "chkEncrypt";
			this.chkEncrypt.Size = new System.Drawing.Size(352, 32);
			this.chkEncrypt.TabIndex = 5;
			this.chkEncrypt.Text = "Encrypt private messages with the password below";
			this.chkEncrypt.CheckedChanged += new System.EventHandler(this.chkEncrypt_CheckedChanged);
			// 
			// cmdGenApply
			// 
			this.cmdGenApply.Anchor = ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
			this.cmdGenApply.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.cmdGenApply.Location = new System.Drawing.Point(232, 294);
			this.cmdGenApply.Name = "cmdGenApply";
			this.cmdGenApply.Size = new System.Drawing.Size(120, 23);
			this.cmdGenApply.TabIndex = 8;
			this.cmdGenApply.Text = "Apply";
			this.cmdGenApply.Click += new System.EventHandler(this.cmdGenApply_Click);
			// 
			// grpPrivate
			// 
			this.grpPrivate.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.grpPrivate.Controls.Add(this.txtOldPassword);
			this.grpPrivate.Controls.Add(this.lblOldPassword);
			this.grpPrivate.Controls.Add(this.txtPassword2);
			this.grpPrivate.Controls.Add(this.txtPassword1);
			this.grpPrivate.Controls.Add(this.lblPassword2);
			this.grpPrivate.Controls.Add(this.lblPassword1);
			this.grpPrivate.Location = new System.Drawing.Point(8, 168);
			this.grpPrivate.Name = "grpPrivate";
			this.grpPrivate.Size = new System.Drawing.Size(352, 96);
			this.grpPrivate.TabIndex = 2;
			this.grpPrivate.TabStop = false;
			this.grpPrivate.Text = " Private Thoughts";
			// 
			// txtOldPassword
			// 
			this.txtOldPassword.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.txtOldPassword.Location = new System.Drawing.Point(192, 16);
			this.txtOldPassword.Name = "txtOldPassword";
			this.txtOldPassword.PasswordChar = '•';
			this.txtOldPassword.Size = new System.Drawing.Size(144, 20);
			this.txtOldPassword.TabIndex = 2;
			this.txtOldPassword.Text = "";
			// 
			// lblOldPassword
			// 
			this.lblOldPassword.Location = new System.Drawing.Point(16, 19);
			this.lblOldPassword.Name = "lblOldPassword";
			this.lblOldPassword.Size = new System.Drawing.Size(168, 16);
			this.lblOldPassword.TabIndex = 0;
			this.lblOldPassword.Text = "Old password:";
			// 
			// txtPassword1
			// 
			this.txtPassword1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.txtPassword1.Location = new System.Drawing.Point(192, 40);
			this.txtPassword1.Name = "txtPassword1";
			this.txtPassword1.PasswordChar = '•';
			this.txtPassword1.Size = new System.Drawing.Size(144, 20);
			this.txtPassword1.TabIndex = 3;
			this.txtPassword1.Text = "";
			// 
			// lblPassword2
			// 
			this.lblPassword2.Location = new System.Drawing.Point(16, 67);
			this.lblPassword2.Name = "lblPassword2";
			this.lblPassword2.Size = new System.Drawing.Size(168, 16);
			this.lblPassword2.TabIndex = 1;
			this.lblPassword2.Text = "Confirm new:";
			// 
			// lblPassword1
			// 
			this.lblPassword1.Location = new System.Drawing.Point(16, 43);
			this.lblPassword1.Name = "lblPassword1";
			this.lblPassword1.Size = new System.Drawing.Size(168, 16);
			this.lblPassword1.TabIndex = 0;
			this.lblPassword1.Text = "New password:";
			// 
			// txtName
			// 
			this.txtName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.txtName.Location = new System.Drawing.Point(224, 104);
			this.txtName.Name = "txtName";
			this.txtName.Size = new System.Drawing.Size(120, 20);
			this.txtName.TabIndex = 1;
			this.txtName.Text = "";
			// 
			// label2
			// 
			this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.label2.Location = new System.Drawing.Point(16, 13);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(336, 83);
			this.label2.TabIndex = 5;
			this.label2.Text = "NOTE:  Your name and password are associated with every entry.  So, if after usin" +
				"g Thoughts for a while, you decide to change your name or password, you will be " +
				"unable to read old messages until you change your name and password back to the" +
				" original here.";
			// 
			// txtPassword
			// 
			this.txtPassword.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.txtPassword.Location = new System.Drawing.Point(168, 96);
			this.txtPassword.Name = "txtPassword";
			this.txtPassword.PasswordChar = '•';
			this.txtPassword.Size = new System.Drawing.Size(168, 20);
			this.txtPassword.TabIndex = 4;
			this.txtPassword.Text = "";
			// 
			// lblConnMethod
			// 
			this.lblConnMethod.Location = new System.Drawing.Point(8, 244);
			this.lblConnMethod.Name = "lblConnMethod";
			this.lblConnMethod.Size = new System.Drawing.Size(160, 16);
			this.lblConnMethod.TabIndex = 4;
			this.lblConnMethod.Text = "Connection method:";
			// 
			// txtWSDL
			// 
			this.txtWSDL.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.txtWSDL.Location = new System.Drawing.Point(168, 24);
			this.txtWSDL.Name = "txtWSDL";
			this.txtWSDL.Size = new System.Drawing.Size(168, 20);
			this.txtWSDL.TabIndex = 5;
			this.txtWSDL.Text = "http://";
			// 
			// grpDirect
			// 
			this.grpDirect.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.grpDirect.Controls.Add(this.txtPassword);
			this.grpDirect.Controls.Add(this.txtUserName);
			this.grpDirect.Controls.Add(this.txtDatabase);
			this.grpDirect.Controls.Add(this.txtServer);
			this.grpDirect.Controls.Add(this.lblPassword);
			this.grpDirect.Controls.Add(this.lblUserName);
			this.grpDirect.Controls.Add(this.lblDatabase);
			this.grpDirect.Controls.Add(this.lblServer);
			this.grpDirect.Location = new System.Drawing.Point(8, 16);
			this.grpDirect.Name = "grpDirect";
			this.grpDirect.Size = new System.Drawing.Size(352, 128);
			this.grpDirect.TabIndex = 0;
			this.grpDirect.TabStop = false;
			this.grpDirect.Text = " Direct SQL Connection";
			// 
			// txtUserName
			// 
			this.txtUserName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.txtUserName.Location = new System.Drawing.Point(168, 72);
			this.txtUserName.Name = "txtUserName";
			this.txtUserName.Size = new System.Drawing.Size(168, 20);
			this.txtUserName.TabIndex = 3;
			this.txtUserName.Text = "";
			// 
			// txtDatabase
			// 
			this.txtDatabase.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.txtDatabase.Location = new System.Drawing.Point(168, 48);
			this.txtDatabase.Name = "txtDatabase";
			this.txtDatabase.Size = new System.Drawing.Size(168, 20);
			this.txtDatabase.TabIndex = 2;
			this.txtDatabase.Text = "";
			// 
			// txtServer
			// 
			this.txtServer.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.txtServer.Location = new System.Drawing.Point(168, 24);
			this.txtServer.Name = "txtServer";
			this.txtServer.Size = new System.Drawing.Size(168, 20);
			this.txtServer.TabIndex = 1;
			this.txtServer.Text = "";
			// 
			// lblPassword
			// 
			this.lblPassword.Location = new System.Drawing.Point(16, 100);
			this.lblPassword.Name = "lblPassword";
			this.lblPassword.Size = new System.Drawing.Size(144, 16);
			this.lblPassword.TabIndex = 0;
			this.lblPassword.Text = "Password:";
			// 
			// lblUserName
			// 
			this.lblUserName.Location = new System.Drawing.Point(16, 76);
			this.lblUserName.Name = "lblUserName";
			this.lblUserName.Size = new System.Drawing.Size(144, 16);
			this.lblUserName.TabIndex = 0;
			this.lblUserName.Text = "User name:";
			// 
			// lblServer
			// 
			this.lblServer.Location = new System.Drawing.Point(16, 28);
			this.lblServer.Name = "lblServer";
			this.lblServer.Size = new System.Drawing.Size(144, 16);
			this.lblServer.TabIndex = 0;
			this.lblServer.Text = "Server:";
			// 
			// grpRetrieve
			// 
			this.grpRetrieve.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.grpRetrieve.Controls.Add(this.dtRetrieve);
			this.grpRetrieve.Controls.Add(this.label1);
			this.grpRetrieve.Controls.Add(this.cmdRetrieve);
			this.grpRetrieve.Location = new System.Drawing.Point(8, 240);
			this.grpRetrieve.Name = "grpRetrieve";
			this.grpRetrieve.Size = new System.Drawing.Size(352, 76);
			this.grpRetrieve.TabIndex = 6;
			this.grpRetrieve.TabStop = false;
			this.grpRetrieve.Text = " Entry Retrieval";
			// 
			// dtRetrieve
			// 
			this.dtRetrieve.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.dtRetrieve.Location = new System.Drawing.Point(24, 46);
			this.dtRetrieve.Name = "dtRetrieve";
			this.dtRetrieve.Size = new System.Drawing.Size(192, 20);
			this.dtRetrieve.TabIndex = 2;
			// 
			// label1
			// 
			this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.label1.Location = new System.Drawing.Point(24, 24);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(320, 16);
			this.label1.TabIndex = 1;
			this.label1.Text = "Retrieve the entry for";
			// 
			// cmdRetrieve
			// 
			this.cmdRetrieve.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
			this.cmdRetrieve.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.cmdRetrieve.Location = new System.Drawing.Point(224, 46);
			this.cmdRetrieve.Name = "cmdRetrieve";
			this.cmdRetrieve.Size = new System.Drawing.Size(120, 23);
			this.cmdRetrieve.TabIndex = 0;
			this.cmdRetrieve.Text = "Retrieve";
			this.cmdRetrieve.Click += new System.EventHandler(this.cmdRetrieve_Click);
			// 
			// radioSyncDate
			// 
			this.radioSyncDate.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.radioSyncDate.Location = new System.Drawing.Point(16, 44);
			this.radioSyncDate.Name = "radioSyncDate";
			this.radioSyncDate.Size = new System.Drawing.Size(328, 16);
			this.radioSyncDate.TabIndex = 2;
			this.radioSyncDate.Text = "Synchronize the entry for";
			this.radioSyncDate.CheckedChanged += new System.EventHandler(this.radioSyncChanged);
			// 
			// tabControl1
			// 
			this.tabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.tabControl1.Controls.Add(this.tabMain);
			this.tabControl1.Controls.Add(this.tabGenSettings);
			this.tabControl1.Controls.Add(this.tabConnSettings);
			this.tabControl1.Controls.Add(this.tabSynchronize);
			this.tabControl1.Location = new System.Drawing.Point(8, 8);
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.SelectedIndex = 0;
			this.tabControl1.Size = new System.Drawing.Size(376, 348);
			this.tabControl1.TabIndex = 0;
			// 
			// tabMain
			// 
			this.tabMain.Controls.Add(this.panel1);
			this.tabMain.Controls.Add(this.dateTimePicker1);
			this.tabMain.Controls.Add(this.cmdSave);
			this.tabMain.Controls.Add(this.cmdClose);
			this.tabMain.Controls.Add(this.chkConnected);
			this.tabMain.Controls.Add(this.cmdOpen);
			this.tabMain.Controls.Add(this.lblDate);
			this.tabMain.Location = new System.Drawing.Point(4, 22);
			this.tabMain.Name = "tabMain";
			this.tabMain.Size = new System.Drawing.Size(368, 322);
			this.tabMain.TabIndex = 0;
			this.tabMain.Text = "Main";
			// 
			// panel1
			// 
			this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.panel1.Controls.AddRange(new System.Windows.Forms.Control[] {
																				 this.splitter1,
																				 this.txtPublic,
																				 this.txtPrivate});
			this.panel1.Location = new System.Drawing.Point(8, 40);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(352, 242);
			this.panel1.TabIndex = 8;
			// 
			// splitter1
			// 
			this.splitter1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.splitter1.Location = new System.Drawing.Point(0, 138);
			this.splitter1.Name = "splitter1";
			this.splitter1.Size = new System.Drawing.Size(352, 8);
			this.splitter1.TabIndex = 4;
			this.splitter1.TabStop = false;
			// 
			// txtPublic
			// 
			this.txtPublic.AcceptsReturn = true;
			this.txtPublic.Dock = System.Windows.Forms.DockStyle.Fill;
			this.txtPublic.Multiline = true;
			this.txtPublic.Name = "txtPublic";
			this.txtPublic.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.txtPublic.Size = new System.Drawing.Size(352, 146);
			this.txtPublic.TabIndex = 3;
			this.txtPublic.Text = "";
			this.txtPublic.TextChanged += new System.EventHandler(this.txtPublic_TextChanged);
			// 
			// txtPrivate
			// 
			this.txtPrivate.AcceptsReturn = true;
			this.txtPrivate.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.txtPrivate.Location = new System.Drawing.Point(0, 146);
			this.txtPrivate.Multiline = true;
			this.txtPrivate.Name = "txtPrivate";
			this.txtPrivate.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.txtPrivate.Size = new System.Drawing.Size(352, 96);
			this.txtPrivate.TabIndex = 4;
			this.txtPrivate.Text = "";
			this.txtPrivate.TextChanged += new System.EventHandler(this.txtPrivate_TextChanged);
			// 
			// dateTimePicker1
			// 
			this.dateTimePicker1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.dateTimePicker1.Location = new System.Drawing.Point(48, 10);
			this.dateTimePicker1.Name = "dateTimePicker1";
			this.dateTimePicker1.Size = new System.Drawing.Size(216, 20);
			this.dateTimePicker1.TabIndex = 1;
			this.dateTimePicker1.Value = new System.DateTime(2002, 2, 15, 0, 0, 0, 0);
			// 
			// cmdSave
			// 
			this.cmdSave.Anchor = ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
			this.cmdSave.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.cmdSave.Location = new System.Drawing.Point(272, 292);
			this.cmdSave.Name = "cmdSave";
			this.cmdSave.Size = new System.Drawing.Size(88, 23);
			this.cmdSave.TabIndex = 6;
			this.cmdSave.Text = "Save";
			this.cmdSave.Click += new System.EventHandler(this.cmdSave_Click);
			// 
			// cmdClose
			// 
			this.cmdClose.Anchor = ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
			this.cmdClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cmdClose.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.cmdClose.Location = new System.Drawing.Point(176, 292);
			this.cmdClose.Name = "cmdClose";
			this.cmdClose.Size = new System.Drawing.Size(88, 23);
			this.cmdClose.TabIndex = 7;
			this.cmdClose.Text = "Close";
			this.cmdClose.Click += new System.EventHandler(this.cmdClose_Click);
			// 
			// chkConnected
			// 
			this.chkConnected.Anchor = ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left));
			this.chkConnected.Location = new System.Drawing.Point(8, 292);
			this.chkConnected.Name = "chkConnected";
			this.chkConnected.TabIndex = 5;
			this.chkConnected.Text = "Connected";
			// 
			// cmdOpen
			// 
			this.cmdOpen.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
			this.cmdOpen.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.cmdOpen.Location = new System.Drawing.Point(272, 8);
			this.cmdOpen.Name = "cmdOpen";
			this.cmdOpen.Size = new System.Drawing.Size(88, 23);
			this.cmdOpen.TabIndex = 2;
			this.cmdOpen.Text = "Open";
			this.cmdOpen.Click += new System.EventHandler(this.cmdOpen_Click);
			// 
			// lblDate
			// 
			this.lblDate.Location = new System.Drawing.Point(8, 13);
			this.lblDate.Name = "lblDate";
			this.lblDate.Size = new System.Drawing.Size(40, 16);
			this.lblDate.TabIndex = 0;
			this.lblDate.Text = "Date:";
			// 
			// tabConnSettings
			// 
			this.tabConnSettings.Controls.Add(this.cboConnMethod);
			this.tabConnSettings.Controls.Add(this.lblConnMethod);
			this.tabConnSettings.Controls.Add(this.cmdConnApply);
			this.tabConnSettings.Controls.Add(this.grpWebService);
			this.tabConnSettings.Controls.Add(this.grpDirect);
			this.tabConnSettings.Location = new System.Drawing.Point(4, 22);
			this.tabConnSettings.Name = "tabConnSettings";
			this.tabConnSettings.Size = new System.Drawing.Size(368, 322);
			this.tabConnSettings.TabIndex = 1;
			this.tabConnSettings.Text = "Connection Settings";
			// 
			// cboConnMethod
			// 
			this.cboConnMethod.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.cboConnMethod.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboConnMethod.DropDownWidth = 232;
			this.cboConnMethod.Location = new System.Drawing.Point(176, 240);
			this.cboConnMethod.Name = "cboConnMethod";
			this.cboConnMethod.Size = new System.Drawing.Size(176, 21);
			this.cboConnMethod.TabIndex = 6;
			// 
			// cmdConnApply
			// 
			this.cmdConnApply.Anchor = ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
			this.cmdConnApply.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.cmdConnApply.Location = new System.Drawing.Point(230, 294);
			this.cmdConnApply.Name = "cmdConnApply";
			this.cmdConnApply.Size = new System.Drawing.Size(120, 23);
			this.cmdConnApply.TabIndex = 7;
			this.cmdConnApply.Text = "Apply";
			this.cmdConnApply.Click += new System.EventHandler(this.cmdConnApply_Click);
			// 
			// grpWebService
			// 
			this.grpWebService.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.grpWebService.Controls.Add(this.txtWSDL);
			this.grpWebService.Controls.Add(this.lblWSDL);
			this.grpWebService.Location = new System.Drawing.Point(8, 160);
			this.grpWebService.Name = "grpWebService";
			this.grpWebService.Size = new System.Drawing.Size(352, 56);
			this.grpWebService.TabIndex = 1;
			this.grpWebService.TabStop = false;
			this.grpWebService.Text = " Web Service";
			// 
			// lblWSDL
			// 
			this.lblWSDL.Location = new System.Drawing.Point(16, 26);
			this.lblWSDL.Name = "lblWSDL";
			this.lblWSDL.Size = new System.Drawing.Size(144, 16);
			this.lblWSDL.TabIndex = 0;
			this.lblWSDL.Text = "WSDL File Path:";
			// 
			// tabSynchronize
			// 
			this.tabSynchronize.Controls.Add(this.grpRetrieve);
			this.tabSynchronize.Controls.Add(this.grpRemove);
			this.tabSynchronize.Controls.Add(this.grpSync);
			this.tabSynchronize.Location = new System.Drawing.Point(4, 22);
			this.tabSynchronize.Name = "tabSynchronize";
			this.tabSynchronize.Size = new System.Drawing.Size(368, 322);
			this.tabSynchronize.TabIndex = 3;
			this.tabSynchronize.Text = "Synchronize";
			// 
			// grpSync
			// 
			this.grpSync.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.grpSync.Controls.Add(this.dtSync);
			this.grpSync.Controls.Add(this.radioSyncDate);
			this.grpSync.Controls.Add(this.radioSyncAll);
			this.grpSync.Controls.Add(this.cmdSync);
			this.grpSync.Location = new System.Drawing.Point(8, 8);
			this.grpSync.Name = "grpSync";
			this.grpSync.Size = new System.Drawing.Size(352, 96);
			this.grpSync.TabIndex = 4;
			this.grpSync.TabStop = false;
			this.grpSync.Text = " Synchronization";
			// 
			// dtSync
			// 
			this.dtSync.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.dtSync.Enabled = false;
			this.dtSync.Location = new System.Drawing.Point(32, 67);
			this.dtSync.Name = "dtSync";
			this.dtSync.Size = new System.Drawing.Size(184, 20);
			this.dtSync.TabIndex = 3;
			// 
			// radioSyncAll
			// 
			this.radioSyncAll.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.radioSyncAll.Checked = true;
			this.radioSyncAll.Location = new System.Drawing.Point(16, 24);
			this.radioSyncAll.Name = "radioSyncAll";
			this.radioSyncAll.Size = new System.Drawing.Size(328, 16);
			this.radioSyncAll.TabIndex = 1;
			this.radioSyncAll.TabStop = true;
			this.radioSyncAll.Text = "Synchronize all non-synchronized entries";
			this.radioSyncAll.CheckedChanged += new System.EventHandler(this.radioSyncChanged);
			// 
			// cmdSync
			// 
			this.cmdSync.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
			this.cmdSync.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.cmdSync.Location = new System.Drawing.Point(224, 66);
			this.cmdSync.Name = "cmdSync";
			this.cmdSync.Size = new System.Drawing.Size(120, 23);
			this.cmdSync.TabIndex = 0;
			this.cmdSync.Text = "Synchronize";
			this.cmdSync.Click += new System.EventHandler(this.cmdSync_Click);
			// 
			// sbThoughts
			// 
			this.sbThoughts.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.sbThoughts.Dock = System.Windows.Forms.DockStyle.None;
			this.sbThoughts.Location = new System.Drawing.Point(0, 356);
			this.sbThoughts.Name = "sbThoughts";
			this.sbThoughts.SizingGrip = false;
			this.sbThoughts.Size = new System.Drawing.Size(392, 20);
			this.sbThoughts.TabIndex = 1;
			// 
			// frmThoughts
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(392, 376);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.sbThoughts,
																		  this.tabControl1});
			this.MaximizeBox = false;
			this.MaximumSize = new System.Drawing.Size(800, 600);
			this.MinimumSize = new System.Drawing.Size(400, 410);
			this.Name = "frmThoughts";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Thoughts";
			this.Load += new System.EventHandler(this.frmThoughts_Load);
			this.grpRemove.ResumeLayout(false);
			this.tabGenSettings.ResumeLayout(false);
			this.grpPrivate.ResumeLayout(false);
			this.grpDirect.ResumeLayout(false);
			this.grpRetrieve.ResumeLayout(false);
			this.tabControl1.ResumeLayout(false);
			this.tabMain.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			this.tabConnSettings.ResumeLayout(false);
			this.grpWebService.ResumeLayout(false);
			this.tabSynchronize.ResumeLayout(false);
			this.grpSync.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main() {
			Application.Run(new frmThoughts());
		}

		private void cmdClose_Click(object sender, System.EventArgs e) {
			// Starts as No so that a form with no unsaved edits falls straight through to exit.
			DialogResult result = DialogResult.No;
			
			if ( _isChanged ) {
				result = MessageBox.Show( _MsgBoxClosingMsg, _MsgBoxClosingTitle, MessageBoxButtons.YesNoCancel );

				if (result==DialogResult.Yes) {
					// Clearing Connected makes the save below local only, which matches the
					// prompt's wording about saving locally.
					chkConnected.Checked = false;
					cmdSave_Click( sender, e );
					// not saved: stay open
					if ( _isChanged ) result = DialogResult.Cancel;
				}
			}

			// Yes-with-a-successful-save and No both exit, while Cancel or a failed save keeps the
			// form open.
			if (result!=DialogResult.Cancel) {
				Application.Exit();
			}
		}

		private void txtPublic_TextChanged(object sender, System.EventArgs e) {
			_isChanged = true;
			sbThoughts.Text = _SBEntryChanged;
		}

		private void frmThoughts_Load(object sender, System.EventArgs e) {
			// Must come first because PopulateSettings and showEntry both read `_engine.config`
			// and fetch through the engine.
			_engine = new EngineLib();
			
			dateTimePicker1.Value = DateTime.Now;
			// The items have to exist before PopulateSettings sets SelectedIndex. Their order
			// defines the mapping index 0 to SQL and index 1 to HTTP, which cmdConnApply_Click
			// relies on.
			cboConnMethod.Items.AddRange( new object[] { _cboConnMethodSql, _cboConnMethodHttp } );
			PopulateSettings();
			// No "not found" warning here, so a day with no entry opens quietly with placeholders;
			// it also sets `_entry`, which Save needs.
			showEntry( false );
			
			// Clears whatever showEntry left in the status bar, including a decryption error
			// message.
			sbThoughts.Text = string.Empty;
		}

		private void txtPrivate_TextChanged(object sender, System.EventArgs e) {
			_isChanged = true;
			sbThoughts.Text = _SBEntryChanged;
		}

		private void cmdSave_Click(object sender, System.EventArgs e) {
			string _storePwd;
			
			sbThoughts.Text = string.Empty;
			
			// The name and encryption flag come from the saved config, not from the General
			// Settings boxes, so unapplied edits there have no effect on this save.
			_entry.Name = _engine.config["Name"];
			_entry.Date = dateTimePicker1.Value.ToShortDateString();
			_entry.Syncd = "no";
			_entry.Public = txtPublic.Text;
			_entry.Private.Encrypt = _engine.config["Encrypt"];
			
			// Any Encrypt value other than "no" takes the encrypting branch.
			if (_entry.Private.Encrypt=="no") {
				_entry.Private.Text = txtPrivate.Text;
			}
			else {
				// The stored password is decrypted with the same key, date and flag arguments that
				// cmdGenApply_Click used to encrypt it, so those two calls must stay matched.
				_storePwd = Helper.DecryptString( _engine.config["Password"], string.Empty, new DateTime(0), true );
				// The private text is encrypted with the picker's date, and showEntry decrypts
				// with the picker's value as well, so an entry can only be read back under the
				// same date value.
				_entry.Private.Text = Helper.EncryptString( txtPrivate.Text, _storePwd, dateTimePicker1.Value, false );
			}

			try {				
				// The remote save runs before the local one. If it throws, the local save is
				// skipped and `_isChanged` stays true, which is what lets cmdClose_Click detect
				// the failure.
				if ( chkConnected.Checked ) {
					_entry.Syncd = "yes";
					
					_engine.saveRemoteEntry( _entry );
					sbThoughts.Text = _SBRemoteSaved;
				}
				
				_engine.saveLocalEntry( _entry );
				// Appends to the text so that a connected save shows the remote message followed
				// by the local one.
				sbThoughts.Text = sbThoughts.Text + _SBLocalSaved;
				_isChanged = false;
			}
			catch ( Exception ex ) {
				// Appended as well, so a local failure after a remote success shows both messages.
				sbThoughts.Text = sbThoughts.Text + _SBEntryNotSaved;
				MessageBox.Show( ex.Message );
			}
		}

		private void cmdOpen_Click(object sender, System.EventArgs e) {
			showEntry( true );
		}

		private void cmdGenApply_Click(object sender, System.EventArgs e) {
			string _oldPwd;
			
			_engine.config["Name"] = txtName.Text;
			_engine.config["Encrypt"] = (chkEncrypt.Checked ? "yes" : "no");
			// The font comes from the dialog's current choice, which cmdFont_Click only displays;
			// it is stored and applied here.
			_engine.config["FontName"] = fontDialog1.Font.Name;
			// Written with the current culture's formatting, and PopulateSettings reads it back
			// with float.Parse in that same culture.
			_engine.config["FontSize"] = fontDialog1.Font.Size.ToString();
			
			txtPublic.Font = txtPrivate.Font = fontDialog1.Font;
			
			_oldPwd = Helper.DecryptString( _engine.config["Password"], string.Empty, new DateTime(0), true );
			
			// A password change is attempted only when the old-password box is filled; otherwise
			// name, encryption and font are saved while the stored password stays as it is.
			if (txtOldPassword.Text!=string.Empty) {
				// An empty stored password means none has been set yet, so any old-password entry
				// is accepted. For example, with nothing stored, typing "x" as the old password
				// lets a first password be set.
				if (_oldPwd==txtOldPassword.Text || _oldPwd==string.Empty ) {
					if (txtPassword1.Text==string.Empty) {
						MessageBox.Show( _MsgBoxBlankPwd );
					} else if (txtPassword1.Text.Length<8) {
						MessageBox.Show( _MsgBoxPwdMinSize );
					} else if (txtPassword1.Text==txtPassword2.Text) {
						_engine.config["Password"] = Helper.EncryptString( txtPassword1.Text, string.Empty, new DateTime(0), true );
					} else {
						MessageBox.Show( _MsgBoxPwdDontMatch );
					}
				}
				else {
					MessageBox.Show( _MsgBoxOldPwdWrong );
				}
			}
			
			// All three boxes are cleared whether the change succeeded or was rejected; the other
			// settings are still saved below.
			txtOldPassword.Text = txtPassword1.Text = txtPassword2.Text = string.Empty;
			
			try {
				_engine.config.saveSettings();
				sbThoughts.Text = _SBNewSettingsApplied;
			}
			catch (Exception ex) {
				sbThoughts.Text = _SBNewSettingsNotApplied;
				MessageBox.Show( ex.Message );
			}
		}

		private void cmdConnApply_Click(object sender, System.EventArgs e) {
			_engine.config["SQLServer"] = txtServer.Text;
			_engine.config["SQLDatabase"] = txtDatabase.Text;
			_engine.config["SQLUserName"] = txtUserName.Text;
			// Stored encrypted with the same fixed arguments that PopulateSettings uses to decrypt
			// it back into the box.
			_engine.config["SQLPassword"] = Helper.EncryptString( txtPassword.Text, string.Empty, new DateTime(0), true );
			_engine.config["HttpUrl"] = txtWSDL.Text;
			
			// With nothing selected (index -1), ConnectMethod keeps its previous value.
			if (cboConnMethod.SelectedIndex==0) {
				_engine.config["ConnectMethod"] = "SQL";
			} else if (cboConnMethod.SelectedIndex==1) {
				_engine.config["ConnectMethod"] = "HTTP";
			}

			try {
				_engine.config.saveSettings();
				sbThoughts.Text = _SBNewConnSettingsApplied;
			}
			catch (Exception ex) {
				sbThoughts.Text = _SBNewConnSettingsNotApplied;
				MessageBox.Show( ex.Message );
			}			
		}

		private void cmdFont_Click(object sender, System.EventArgs e) {
			fontDialog1.ShowDialog();
			// Only updates the label; the font is not stored or applied until General Settings
			// Apply is pressed.
			lblFont.Text = fontDialog1.Font.Name + ", " + fontDialog1.Font.Size.ToString();
		}

		/// <summary>
		/// Shared by both sync radio buttons. CheckedChanged fires on both the button being checked
		/// and the one being unchecked, so the state is recomputed from radioSyncDate each time.
		/// </summary>
		private void radioSyncChanged(object sender, System.EventArgs e) {
			if (radioSyncDate.Checked==true) {
				dtSync.Enabled = true;
			}
			else {
				dtSync.Enabled = false;
			}
		}

		/// <summary>
		/// Shared by the three removal radio buttons; the date picker is enabled only while the
		/// by-date option is selected.
		/// </summary>
		private void radioRemChanged(object sender, System.EventArgs e) {
			if (radioRemDate.Checked==true) {
				dtRemove.Enabled = true;
			}
			else {
				dtRemove.Enabled = false;
			}		
		}

		private void cmdSync_Click(object sender, System.EventArgs e) {
			sbThoughts.Text = _SBSyncing;
			
			try {				
				// "All" uses the parameterless overload, and otherwise the picker's date is
				// passed.
				if (radioSyncAll.Checked) {
					_engine.syncEntries();
				}
				else {
					_engine.syncEntries( dtSync.Value );		
				}

				sbThoughts.Text = _SBSyncComplete;
			}
			catch (Exception ex) {
				sbThoughts.Text = _SBSyncNotGood;
				MessageBox.Show( ex.Message );
			}
		}

		private void cmdRemove_Click(object sender, System.EventArgs e) {
			try {
				if (radioRemDate.Checked) {
					_engine.removeLocalEntries( dtRemove.Value );
				}
				else {
					// When not removing by date, the choice is between the other two options, so
					// this passes true for "all synchronized" and false for "all local".
					_engine.removeLocalEntries( radioRemAllSyncd.Checked );
				}

				sbThoughts.Text = _SBRemGood;
			}
			catch (Exception ex) {
				sbThoughts.Text = _SBRemNotGood;
				MessageBox.Show( ex.Message );
			}
		}

		private void cmdRetrieve_Click(object sender, System.EventArgs e) {
			sbThoughts.Text = _SBRetrieving;
			
			try {
				_engine.fetchRemoteEntry( dtRetrieve.Value );
				sbThoughts.Text = _SBRetrieveGood;
			}
			catch (Exception ex) {
				sbThoughts.Text = _SBRetrieveNotGood;
				MessageBox.Show( ex.Message );
			}
		}

		private void chkEncrypt_CheckedChanged(object sender, System.EventArgs e) {
			// The old, new and confirm password boxes are usable only while encryption is on.
			grpPrivate.Enabled = chkEncrypt.Checked;
		}
		
		private void showEntry( bool warnIfNotFound ) {
			string _pwd;
			Entry _ent;
			
			// The result is used without a null check. A missing entry is signalled by null fields
			// such as Date, not by a null `_ent`.
			_ent = _engine.fetchLocalEntry( dateTimePicker1.Value );

			// Placeholder text stands in when the entry has no public part.
			txtPublic.Text = (_ent.Public==null ? "[Public]" : _ent.Public);

			// An Encrypt value that is neither "yes" nor "no", such as null for a date with no
			// entry, falls through to the placeholder below.
			if (_ent.Private.Encrypt=="yes") {
				try {
					_pwd = Helper.DecryptString( _engine.config["Password"], string.Empty, new DateTime(0), true );
					// Decrypts with the same password and date arguments that cmdSave_Click used
					// to encrypt.
					txtPrivate.Text = Helper.DecryptString( _ent.Private.Text, _pwd, dateTimePicker1.Value, false );
				}
				catch (Exception ex) {
					txtPrivate.Text = "[Private]";
					sbThoughts.Text = _SBCantDecryptPwd;
					MessageBox.Show( ex.Message );
				}
			}
			else if (_ent.Private.Encrypt=="no") {
				txtPrivate.Text = _ent.Private.Text;
			}
			else {
				txtPrivate.Text = "[Private]";
			}

			// The warning is shown only on an explicit Open. Otherwise the status bar is cleared
			// unless it holds the decryption error set above.
			if (warnIfNotFound && _ent.Date==null) {
				sbThoughts.Text = _SBCantFindEntry;
			}
			else if (sbThoughts.Text!=_SBCantDecryptPwd) {
				sbThoughts.Text = string.Empty;
			}
			
			// Setting the text boxes above fires their TextChanged handlers, which mark the entry
			// as changed; resetting the flag here makes a freshly loaded entry count as
			// unsaved-free.
			_isChanged = false;
			_entry = _ent;
		}
		
		private void PopulateSettings() {
			// A ConnectMethod that is neither "SQL" nor "HTTP" leaves the combo box with nothing
			// selected.
			if ( _engine.config["ConnectMethod"] == "SQL" ) {
				cboConnMethod.SelectedIndex = 0;
			}
			
			if ( _engine.config["ConnectMethod"] == "HTTP" ) {
				cboConnMethod.SelectedIndex = 1;
			}

			chkEncrypt.Checked = (_engine.config["Encrypt"] == "yes");
			txtServer.Text = _engine.config["SQLServer"];
			txtDatabase.Text = _engine.config["SQLDatabase"];
			txtUserName.Text = _engine.config["SQLUserName"];
			// Reverses the fixed-argument encryption that cmdConnApply_Click applies before
			// storing.
			txtPassword.Text = Helper.DecryptString( _engine.config["SQLPassword"], string.Empty, new DateTime(0), true );
			txtWSDL.Text = _engine.config["HttpUrl"];
			txtName.Text = _engine.config["Name"];
			
			// float.Parse throws if FontSize is missing or not a number in the current culture;
			// Load does not catch this.
			Font _fnt = new Font( _engine.config["FontName"], float.Parse( _engine.config["FontSize"] ) );
			
			lblFont.Text = _fnt.Name + ", " + _fnt.Size.ToString();
			// Setting the dialog's Font here makes it the starting choice the next time the font
			// dialog opens.
			txtPublic.Font = txtPrivate.Font = fontDialog1.Font = _fnt;
		}
		
		void ApplyAlternateLanguage() {
			try {
				// Uses the first .lang file found in the current directory. Any exception,
				// including there being no such file so that index 0 is out of range, leaves
				// `_lang` null and keeps the built-in texts.
				_lang = new LanguageManager( Directory.GetFiles(".", "*.lang")[0] );
			} catch { /* do nothing - use default */ }
			
			if (_lang==null) return;
			
			lblDatabase.Text = _lang["lblDatabase"];
			grpRemove.Text = _lang["grpRemove"];
			radioRemDate.Text = _lang["radioRemDate"];
			radioRemAllLocal.Text = _lang["radioRemAllLocal"];
			radioRemAllSyncd.Text = _lang["radioRemAllSyncd"];
			cmdRemove.Text = _lang["cmdRemove"];
			lblName.Text = _lang["lblName"];
			tabGenSettings.Text = _lang["tabGenSettings"];
			lblCurrentFont.Text = _lang["lblCurrentFont"];
			cmdFont.Text = _lang["cmdFont"];
			chkEncrypt.Text = _lang["chkEncrypt"];
			cmdGenApply.Text = _lang["cmdGenApply"];
			grpPrivate.Text = _lang["grpPrivate"];
			lblOldPassword.Text = _lang["lblOldPassword"];
			lblPassword2.Text = _lang["lblPassword2"];
			lblPassword1.Text = _lang["lblPassword1"];
			label2.Text = _lang["label2"];
			lblConnMethod.Text = _lang["lblConnMethod"];
			grpDirect.Text = _lang["grpDirect"];
			lblPassword.Text = _lang["lblPassword"];
			lblUserName.Text = _lang["lblUserName"];
			lblServer.Text = _lang["lblServer"];
			grpRetrieve.Text = _lang["grpRetrieve"];
			label1.Text = _lang["label1"];
			cmdRetrieve.Text = _lang["cmdRetrieve"];
			radioSyncDate.Text = _lang["radioSyncDate"];
			tabMain.Text = _lang["tabMain"];
			cmdSave.Text = _lang["cmdSave"];
			cmdClose.Text = _lang["cmdClose"];
			chkConnected.Text = _lang["chkConnected"];
			cmdOpen.Text = _lang["cmdOpen"];
			lblDate.Text = _lang["lblDate"];
			tabConnSettings.Text = _lang["tabConnSettings"];
			cmdConnApply.Text = _lang["cmdConnApply"];
			grpWebService.Text = _lang["grpWebService"];
			lblWSDL.Text = _lang["lblWSDL"];
			tabSynchronize.Text = _lang["tabSynchronize"];
			grpSync.Text = _lang["grpSync"];
			radioSyncAll.Text = _lang["radioSyncAll"];
			cmdSync.Text = _lang["cmdSync"];
			
			// These are read by later handlers and by Load, so replacing the fields here changes
			// every message and the combo-box captions shown afterwards.
			_cboConnMethodSql = _lang["cboConnMethodSql"];
			_cboConnMethodHttp = _lang["cboConnMethodHttp"];
			_MsgBoxClosingMsg = _lang["MsgBoxClosingMsg"];
			_MsgBoxClosingTitle = _lang["MsgBoxClosingTitle"];
			_SBEntryChanged = _lang["SBEntryChanged"];
			_SBRemoteSaved = _lang["SBRemoteSaved"];
			_SBLocalSaved = _lang["SBLocalSaved"];
			_SBEntryNotSaved = _lang["SBEntryNotSaved"];
			_MsgBoxBlankPwd = _lang["MsgBoxBlankPwd"];
			_MsgBoxPwdMinSize = _lang["MsgBoxPwdMinSize"];
			_MsgBoxPwdDontMatch = _lang["MsgBoxPwdDontMatch"];
			_MsgBoxOldPwdWrong = _lang["MsgBoxOldPwdWrong"];
			_SBNewSettingsApplied = _lang["SBNewSettingsApplied"];
			_SBNewSettingsNotApplied = _lang["SBNewSettingsNotApplied"];
			_SBNewConnSettingsApplied = _lang["SBNewConnSettingsApplied"];
			_SBNewConnSettingsNotApplied = _lang["SBNewConnSettingsNotApplied"];
			_SBSyncing = _lang["SBSyncing"];
			_SBSyncNotGood = _lang["SBSyncNotGood"];
			_SBSyncComplete = _lang["SBSyncComplete"];
			_SBRemNotGood = _lang["SBRemNotGood"];
			_SBRemGood = _lang["SBRemGood"];
			_SBRetrieving = _lang["SBRetrieving"];
			_SBRetrieveGood = _lang["SBRetrieveGood"];
			_SBRetrieveNotGood = _lang["SBRetrieveNotGood"];
			_SBCantDecryptPwd = _lang["SBCantDecryptPwd"];
			_SBCantFindEntry = _lang["SBCantFindEntry"];
		}
	}
}
