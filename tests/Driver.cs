using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using ThoughtsUI;

// Drives frmThoughts as its user does: controls found by name, their tab selected before a click.
// Every message box or dialog the form opens is closed at once with `answer`, its text kept in `messages`.
class Driver : IDisposable {
	public const string HttpUrl = "http://localhost:8091/";
	public frmThoughts form = new frmThoughts();
	public List<string> messages = new List<string>();
	public DialogResult answer = DialogResult.OK;
	private System.Windows.Forms.Timer _closer = new System.Windows.Forms.Timer();
	private static Thread _service;

	public Driver() {
		// The timer ticks on the UI thread, also inside a message box's modal loop, so dialogs
		// close while the click that opened them still runs.
		_closer.Interval = 50;
		_closer.Tick += closeDialogs;
		_closer.Start();
		form.Show();
		Application.DoEvents();
	}

	// a fresh start: the shipped settings, no local entries
	public static void reset() {
		File.Copy( Path.Combine( AppDomain.CurrentDomain.BaseDirectory, "settings.default.xml" ), Path.Combine( AppDomain.CurrentDomain.BaseDirectory, "settings.xml" ), true );
		File.Delete( Path.Combine( AppDomain.CurrentDomain.BaseDirectory, "entries.xml" ) );
	}

	private void closeDialogs( object sender, EventArgs e ) {
		// Copied first, because closing a dialog changes OpenForms.
		foreach (Form _f in new List<Form>( Application.OpenForms.Cast<Form>() )) {
			if (_f.Modal) {
				// Forms with a private msgbox_text field record that text, and others record their
				// title.
				FieldInfo _text = _f.GetType().GetField( "msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance );
				messages.Add( _text==null ? _f.Text : (string)_text.GetValue( _f ) );
				_f.DialogResult = answer;
			}
		}
	}

	public T get<T>( string name ) where T : Control {
		// This searches nested controls, and an unknown name throws IndexOutOfRangeException.
		return (T)form.Controls.Find( name, true )[0];
	}

	public void type( string name, string text ) {
		get<Control>( name ).Text = text;
	}

	public void click( string name ) {
		Control _c = get<Control>( name );

		for (Control _p = _c.Parent; _p!=null; _p = _p.Parent) {
			if (_p is TabPage) get<TabControl>( "tabControl1" ).SelectedTab = (TabPage)_p;
		}
		Application.DoEvents();
		if (_c is RadioButton) ((RadioButton)_c).Checked = true;
		else ((Button)_c).PerformClick();
		Application.DoEvents();
	}

	public string status {
		get { return get<StatusBar>( "sbThoughts" ).Text; }
	}

	public void day( string picker, DateTime date ) {
		get<DateTimePicker>( picker ).Value = date;
	}

	// General Settings: name, and a new password with its confirmation and the old one
	public void settings( string name, bool encrypt, string oldPwd, string newPwd, string confirm ) {
		type( "txtName", name );
		get<CheckBox>( "chkEncrypt" ).Checked = encrypt;
		type( "txtOldPassword", oldPwd );
		type( "txtPassword1", newPwd );
		type( "txtPassword2", confirm );
		click( "cmdGenApply" );
	}

	// Connection Settings pointed at this machine: PostgreSQL as .ci/run sets it up, the stand-in service
	public void connect( string method, string sqlPassword ) {
		get<ComboBox>( "cboConnMethod" ).SelectedIndex = (method=="SQL" ? 0 : 1);
		type( "txtServer", "localhost" );
		type( "txtDatabase", "thoughts" );
		type( "txtUserName", "thoughts" );
		type( "txtPassword", sqlPassword );
		type( "txtWSDL", HttpUrl );
		click( "cmdConnApply" );
		if (method=="HTTP") startService();
	}

	private static void startService() {
		// One service serves the whole run, and later calls reuse it.
		if (_service!=null) return;
		_service = new Thread( () => ThoughtsStubs.ThoughtsService.Main( new string[] { "8091" } ) );
		// Background, so the service's endless loop does not keep the test process alive.
		_service.IsBackground = true;
		_service.Start();
		// Waits up to 50 × 100 ms. A 404 carries a response and shows the listener is up, while a
		// refused connection has none.
		for (int _i = 0; _i<50; _i++) {
			try { new WebClient().DownloadString( HttpUrl ); }
			catch (WebException ex) { if (ex.Response!=null) return; }
			Thread.Sleep( 100 );
		}
	}

	public void Dispose() {
		_closer.Stop();
		form.Dispose();
	}
}
