using System;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml;
using Npgsql;
using ThoughtsEngine;
using Xunit;

[assembly: CollectionBehavior( DisableTestParallelization = true )]

// One test a job of ../shared/JOBS.md, through frmThoughts, then the rules the jobs rest on
public class ThoughtsTests {
	/// <summary>
	/// The time of 10:00 leaves room to shift by hours or minutes and stay on the same calendar
	/// day: +3 h gives 13:00 and +13 h gives 23:00.
	/// </summary>
	private static readonly DateTime _day = new DateTime( 2026, 3, 14, 10, 0, 0 );

	/// <summary>
	/// xUnit builds a new instance for each test, so every test starts from the shipped settings
	/// and no local entries.
	/// </summary>
	public ThoughtsTests() {
		Driver.reset();
	}

	/// <summary>
	/// A GUID in its 32-hex-digit form keeps this run's remote entries apart from those of any
	/// earlier run, since remote entries are kept by name and day.
	/// </summary>
	private static string newName() {
		return "test-" + Guid.NewGuid().ToString( "N" );
	}

	/// <summary>
	/// Where a day has no entry, the tests expect back an Entry whose Date is null.
	/// </summary>
	private static Entry local( DateTime date ) {
		return new EngineLib().fetchLocalEntry( date );
	}

	// the public text of the remote entry, null when there is none
	private static string remotePublic( string method, string name, DateTime date ) {
		XmlDocument _doc = new XmlDocument();

		if (method=="HTTP") {
			try {
				_doc.LoadXml( new WebClient().DownloadString( Driver.HttpUrl + "?name=" + name + "&date=" + Uri.EscapeDataString( date.ToShortDateString() ) ) );
				return _doc.SelectSingleNode( "/Entry/Public" ).InnerText;
			}
			catch (WebException) { return null; }
		}
		// These credentials match the ones connect is given in the tests. ExecuteScalar gives null
		// when no row matches, and the cast keeps it null.
		using (NpgsqlConnection _conn = new NpgsqlConnection( "Host=localhost;Database=thoughts;Username=thoughts;Password=thoughts" ))
		using (NpgsqlCommand _cmd = new NpgsqlCommand( "SELECT public_text FROM entries WHERE name=@n AND entry_date=@d", _conn )) {
			_conn.Open();
			_cmd.Parameters.AddWithValue( "n", name );
			_cmd.Parameters.AddWithValue( "d", date.ToShortDateString() );
			return (string)_cmd.ExecuteScalar();
		}
	}

	/// <summary>
	/// Sets the day first, then both texts, and only then presses Save.
	/// </summary>
	private static void write( Driver ui, DateTime date, string pub, string priv ) {
		ui.day( "dateTimePicker1", date );
		ui.type( "txtPublic", pub );
		ui.type( "txtPrivate", priv );
		ui.click( "cmdSave" );
	}

	[Fact]
	public void J1_StartShowsTabsTodayPlaceholdersAndFont() {
		using (Driver _ui = new Driver()) {
			Assert.Equal( 4, _ui.get<TabControl>( "tabControl1" ).TabCount );
			Assert.Equal( "Main", _ui.get<TabControl>( "tabControl1" ).TabPages[0].Text );
			Assert.Equal( DateTime.Today, _ui.get<DateTimePicker>( "dateTimePicker1" ).Value.Date );
			Assert.Equal( "[Public]", _ui.get<TextBox>( "txtPublic" ).Text );
			Assert.Equal( "[Private]", _ui.get<TextBox>( "txtPrivate" ).Text );
			// The expected size is read fresh from the shipped settings that reset copied in.
			Assert.Equal( float.Parse( new EngineLib().config["FontSize"] ), _ui.get<TextBox>( "txtPublic" ).Font.Size );
			Assert.Empty( _ui.messages );
		}
	}

	[Fact]
	public void J2_SaveLocally() {
		using (Driver _ui = new Driver()) {
			_ui.settings( "Ann", false, string.Empty, string.Empty, string.Empty );
			write( _ui, _day, "sunny", "happy" );

			Assert.Equal( "Local entry saved", _ui.status );
		}
		Assert.Equal( "Ann", local( _day ).Name );
		Assert.Equal( "sunny", local( _day ).Public );
		Assert.Equal( "happy", local( _day ).Private.Text );
		Assert.Equal( "no", local( _day ).Syncd );
	}

	[Fact]
	public void J3_OpenAfterRestartAndDayWithoutEntry() {
		using (Driver _ui = new Driver()) {
			write( _ui, _day, "sunny", "happy" );
		}
		using (Driver _ui = new Driver()) {
			// Three hours later is still the same day, so the entry opens. The next day has none,
			// so both placeholders come back.
			_ui.day( "dateTimePicker1", _day.AddHours( 3 ) );
			_ui.click( "cmdOpen" );
			Assert.Equal( "sunny", _ui.get<TextBox>( "txtPublic" ).Text );
			Assert.Equal( "happy", _ui.get<TextBox>( "txtPrivate" ).Text );

			_ui.day( "dateTimePicker1", _day.AddDays( 1 ) );
			_ui.click( "cmdOpen" );
			Assert.Equal( "[Public]", _ui.get<TextBox>( "txtPublic" ).Text );
			Assert.Equal( "[Private]", _ui.get<TextBox>( "txtPrivate" ).Text );
			Assert.Equal( "Unable to find an entry for this date", _ui.status );
		}
	}

	[Fact]
	public void J4_PrivateTextEncryptedAndWrongPasswordReported() {
		using (Driver _ui = new Driver()) {
			_ui.settings( "Ann", true, "-", "secret123", "secret123" );
			write( _ui, _day, "sunny", "my secret" );
		}
		// The saved file must not hold the private text in plain form.
		Assert.DoesNotContain( "my secret", File.ReadAllText( Path.Combine( AppDomain.CurrentDomain.BaseDirectory, "entries.xml" ) ) );

		using (Driver _ui = new Driver()) {
			_ui.day( "dateTimePicker1", _day.AddMinutes( 5 ) );
			_ui.click( "cmdOpen" );
			Assert.Equal( "my secret", _ui.get<TextBox>( "txtPrivate" ).Text );

			// After the password changes, the entry encrypted under the old one can't be opened.
			// The test expects exactly one box, an error status and the private placeholder.
			_ui.settings( "Ann", true, "secret123", "another99", "another99" );
			_ui.click( "cmdOpen" );
			Assert.Equal( "Error: Unable to decrypt saved password", _ui.status );
			Assert.Equal( "[Private]", _ui.get<TextBox>( "txtPrivate" ).Text );
			Assert.Single( _ui.messages );
		}
	}

	[Fact]
	public void J5_GeneralSettingsKeptAfterRestart() {
		using (Driver _ui = new Driver()) {
			// the font the user picks in the font dialog
			((FontDialog)typeof(ThoughtsUI.frmThoughts).GetField( "fontDialog1", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance ).GetValue( _ui.form )).Font = new System.Drawing.Font( "DejaVu Serif", 14 );
			_ui.click( "cmdFont" );
			_ui.settings( "Ann", true, string.Empty, string.Empty, string.Empty );
			Assert.Equal( 14, _ui.get<TextBox>( "txtPrivate" ).Font.Size );
		}
		using (Driver _ui = new Driver()) {
			Assert.Equal( "Ann", _ui.get<TextBox>( "txtName" ).Text );
			Assert.True( _ui.get<CheckBox>( "chkEncrypt" ).Checked );
			Assert.Equal( 14, _ui.get<TextBox>( "txtPublic" ).Font.Size );
			Assert.Equal( "DejaVu Serif, 14", _ui.get<Label>( "lblFont" ).Text );
		}
	}

	[Fact]
	public void J6_PasswordRules() {
		string _stored;

		using (Driver _ui = new Driver()) {
			_ui.settings( "Ann", true, "-", "secret123", "secret123" );
			_stored = new EngineLib().config["Password"];
			Assert.NotEqual( "secret123", _stored );
			// The stored password is encrypted with the program key, so an empty password and a
			// zero date still get it back.
			Assert.Equal( "secret123", Helper.DecryptString( _stored, string.Empty, new DateTime( 0 ), true ) );

			// Each call breaks one rule, in this order: blank, 5 characters against the minimum of
			// 8, confirmation differs, wrong old password. Each must raise its own box and leave
			// the stored password as it was.
			_ui.settings( "Ann", true, "secret123", string.Empty, string.Empty );
			_ui.settings( "Ann", true, "secret123", "short", "short" );
			_ui.settings( "Ann", true, "secret123", "another99", "another98" );
			_ui.settings( "Ann", true, "wrong", "another99", "another99" );

			Assert.Equal( 4, _ui.messages.Count );
			Assert.StartsWith( "Blank passwords are not permitted.", _ui.messages[0] );
			Assert.StartsWith( "Password must be at least 8 characters.", _ui.messages[1] );
			Assert.StartsWith( "Passwords do not match.", _ui.messages[2] );
			Assert.StartsWith( "Old password is not correct.", _ui.messages[3] );
			Assert.Equal( _stored, new EngineLib().config["Password"] );
		}
	}

	[Fact]
	public void J7_ConnectionSettingsKeptAfterRestart() {
		using (Driver _ui = new Driver()) {
			_ui.connect( "HTTP", "pg-secret" );
			Assert.Equal( "New connection settings have successfully been applied", _ui.status );
		}
		// The SQL password is not stored as typed, yet after a restart the form shows it as typed.
		Assert.NotEqual( "pg-secret", new EngineLib().config["SQLPassword"] );
		using (Driver _ui = new Driver()) {
			Assert.Equal( 1, _ui.get<ComboBox>( "cboConnMethod" ).SelectedIndex );
			Assert.Equal( "localhost", _ui.get<TextBox>( "txtServer" ).Text );
			Assert.Equal( "thoughts", _ui.get<TextBox>( "txtDatabase" ).Text );
			Assert.Equal( "thoughts", _ui.get<TextBox>( "txtUserName" ).Text );
			Assert.Equal( "pg-secret", _ui.get<TextBox>( "txtPassword" ).Text );
			Assert.Equal( Driver.HttpUrl, _ui.get<TextBox>( "txtWSDL" ).Text );
		}
	}

	[Theory]
	[InlineData( "SQL" )]
	[InlineData( "HTTP" )]
	public void J8_SaveRemotely( string method ) {
		string _name = newName();

		using (Driver _ui = new Driver()) {
			_ui.connect( method, "thoughts" );
			_ui.settings( _name, false, string.Empty, string.Empty, string.Empty );
			// Ticked after the settings are applied, so this save goes both remotely and locally,
			// and the status names both in that order.
			_ui.get<CheckBox>( "chkConnected" ).Checked = true;
			write( _ui, _day, "sunny", "happy" );

			Assert.Equal( "Remote entry saved - Local entry saved", _ui.status );
		}
		Assert.Equal( "sunny", remotePublic( method, _name, _day ) );
		Assert.Equal( "yes", local( _day ).Syncd );
	}

	[Theory]
	[InlineData( "SQL" )]
	[InlineData( "HTTP" )]
	public void J9_SynchronizeForADateThenAll( string method ) {
		string _name = newName();

		using (Driver _ui = new Driver()) {
			_ui.connect( method, "thoughts" );
			_ui.settings( _name, false, string.Empty, string.Empty, string.Empty );
			// Both are saved while unconnected, so both stay unsynchronized until cmdSync runs.
			// Syncing for a date sends only the second day.
			write( _ui, _day, "first", "-" );
			write( _ui, _day.AddDays( 1 ), "second", "-" );

			_ui.click( "radioSyncDate" );
			_ui.day( "dtSync", _day.AddDays( 1 ) );
			_ui.click( "cmdSync" );
			Assert.Equal( "Synchronization complete", _ui.status );
			Assert.Null( remotePublic( method, _name, _day ) );
			Assert.Equal( "second", remotePublic( method, _name, _day.AddDays( 1 ) ) );
			Assert.Equal( "no", local( _day ).Syncd );
			Assert.Equal( "yes", local( _day.AddDays( 1 ) ).Syncd );

			_ui.click( "radioSyncAll" );
			_ui.click( "cmdSync" );
			Assert.Equal( "first", remotePublic( method, _name, _day ) );
			Assert.Equal( "yes", local( _day ).Syncd );
		}
	}

	[Fact]
	public void J10_RemoveLocalEntries() {
		using (Driver _ui = new Driver()) {
			_ui.connect( "SQL", "thoughts" );
			_ui.settings( newName(), false, string.Empty, string.Empty, string.Empty );
			write( _ui, _day, "not synchronized", "-" );
			write( _ui, _day.AddDays( 1 ), "not synchronized either", "-" );
			_ui.get<CheckBox>( "chkConnected" ).Checked = true;
			write( _ui, _day.AddDays( 2 ), "synchronized", "-" );

			_ui.click( "radioRemDate" );
			_ui.day( "dtRemove", _day.AddDays( 1 ) );
			_ui.click( "cmdRemove" );
			Assert.Equal( "Entry removal was successful", _ui.status );
			Assert.Null( local( _day.AddDays( 1 ) ).Date );
			Assert.NotNull( local( _day ).Date );

			// Only the third day was saved while connected, so only it goes. The unsynchronized
			// first day stays until all local entries are removed.
			_ui.click( "radioRemAllSyncd" );
			_ui.click( "cmdRemove" );
			Assert.Null( local( _day.AddDays( 2 ) ).Date );
			Assert.NotNull( local( _day ).Date );

			_ui.click( "radioRemAllLocal" );
			_ui.click( "cmdRemove" );
			Assert.Null( local( _day ).Date );
		}
	}

	[Theory]
	[InlineData( "SQL" )]
	[InlineData( "HTTP" )]
	public void J11_RetrieveThenOpen( string method ) {
		using (Driver _ui = new Driver()) {
			_ui.connect( method, "thoughts" );
			_ui.settings( newName(), false, string.Empty, string.Empty, string.Empty );
			_ui.get<CheckBox>( "chkConnected" ).Checked = true;
			write( _ui, _day, "sunny", "happy" );
			_ui.click( "radioRemAllLocal" );
			_ui.click( "cmdRemove" );

			_ui.day( "dtRetrieve", _day );
			_ui.click( "cmdRetrieve" );
			Assert.Equal( "Remote entry has been retrieved and saved in local storage", _ui.status );
			_ui.type( "txtPublic", string.Empty );
			_ui.click( "cmdOpen" );
			Assert.Equal( "sunny", _ui.get<TextBox>( "txtPublic" ).Text );
			Assert.Equal( "happy", _ui.get<TextBox>( "txtPrivate" ).Text );

			// no remote entry for that day
			_ui.day( "dtRetrieve", _day.AddDays( 1 ) );
			_ui.click( "cmdRetrieve" );
			Assert.Equal( "Error: Entry retrieval was NOT successful", _ui.status );
			Assert.Single( _ui.messages );
		}
	}

	[Fact]
	public void J12_CloseAsksAboutUnsavedChanges() {
		using (Driver _ui = new Driver()) {
			_ui.type( "txtPublic", "unsaved" );
			_ui.answer = DialogResult.Cancel;
			_ui.click( "cmdClose" );
			Assert.True( _ui.form.Visible );
			// Cancel keeps the form open and writes nothing for today, the picker's starting day.
			Assert.Null( local( DateTime.Now ).Date );

			// Yes with a local save that fails stays open
			_ui.answer = DialogResult.Yes;
			// A directory named entries.xml makes the local save fail, so Yes leaves the form
			// open. It is removed before the next Yes, which then saves and closes.
			Directory.CreateDirectory( Path.Combine( AppDomain.CurrentDomain.BaseDirectory, "entries.xml" ) );
			_ui.click( "cmdClose" );
			Directory.Delete( Path.Combine( AppDomain.CurrentDomain.BaseDirectory, "entries.xml" ) );
			Assert.True( _ui.form.Visible );

			_ui.click( "cmdClose" );
			Assert.False( _ui.form.Visible );
			// The count takes in every box raised across the three Close clicks.
			Assert.Equal( 4, _ui.messages.Count );
		}
		Assert.Equal( "unsaved", local( DateTime.Now ).Public );
	}

	[Fact]
	public void J13_OtherLanguage() {
		string _dir = Path.Combine( Path.GetTempPath(), Guid.NewGuid().ToString( "N" ) );
		string _cwd = Environment.CurrentDirectory;
		StringWriter _lang = new StringWriter();

		// every key the form asks for, its text in "another language"
		foreach (Match _m in Regex.Matches( File.ReadAllText( Path.Combine( AppDomain.CurrentDomain.BaseDirectory, "../../../../src/Thoughts.cs" ) ), "_lang\\[\"(\\w+)\"\\]" )) {
			_lang.WriteLine( _m.Groups[1].Value + "=~" + _m.Groups[1].Value );
		}
		Directory.CreateDirectory( _dir );
		File.WriteAllText( Path.Combine( _dir, "Other.lang" ), _lang.ToString() );
		// The form is expected to find Other.lang in the current directory. The current directory
		// is process-wide, so the finally restores it and removes the temporary one.
		Environment.CurrentDirectory = _dir;
		try {
			using (Driver _ui = new Driver()) {
				Assert.Equal( "~tabMain", _ui.get<TabControl>( "tabControl1" ).TabPages[0].Text );
				Assert.Equal( "~cmdSave", _ui.get<Button>( "cmdSave" ).Text );
				Assert.Equal( "~cboConnMethodSql", _ui.get<ComboBox>( "cboConnMethod" ).Items[0] );
				_ui.click( "cmdSave" );
				Assert.Equal( "~SBLocalSaved", _ui.status );
			}
		}
		finally {
			Environment.CurrentDirectory = _cwd;
			Directory.Delete( _dir, true );
		}
	}

	[Fact]
	public void J14_RemoteErrorsReportedAndProgramGoesOn() {
		using (Driver _ui = new Driver()) {
			_ui.settings( newName(), false, string.Empty, string.Empty, string.Empty );
			// Wrong SQL credentials make the remote save fail. The edited text still counts as
			// unsaved, so Close asks again.
			_ui.connect( "SQL", "wrong password" );
			write( _ui, _day, "sunny", "-" );
			_ui.get<CheckBox>( "chkConnected" ).Checked = true;
			_ui.type( "txtPublic", "sunnier" );
			_ui.click( "cmdSave" );
			Assert.Equal( "Error: Save was NOT successful", _ui.status );
			// the change is still unsaved: Close asks
			_ui.answer = DialogResult.Cancel;
			_ui.click( "cmdClose" );
			Assert.True( _ui.form.Visible );

			// the stand-in service not there
			_ui.connect( "HTTP", "thoughts" );
			// Nothing listens on port 1, so both sync and retrieve must fail with an error status.
			_ui.type( "txtWSDL", "http://localhost:1/" );
			_ui.click( "cmdConnApply" );
			_ui.click( "cmdSync" );
			Assert.Equal( "Error: Synchronization was NOT successful", _ui.status );
			_ui.click( "cmdRetrieve" );
			Assert.Equal( "Error: Entry retrieval was NOT successful", _ui.status );
			Assert.Equal( 4, _ui.messages.Count );

			// the settings applied now are used by the next call
			_ui.connect( "SQL", "thoughts" );
			_ui.click( "cmdSave" );
			Assert.Equal( "Remote entry saved - Local entry saved", _ui.status );
		}
	}

	[Fact]
	public void EncryptionRoundTripKeyOfTheDayAndWrongPassword() {
		string _secret = Helper.EncryptString( "dear diary", "secret123", _day, false );

		Assert.NotEqual( "dear diary", _secret );
		// The 13 hours added take 10:00 to 23:00 on the same day, so the key is unchanged. One
		// changed password character or the next day changes the key, and the HMAC check throws.
		Assert.Equal( "dear diary", Helper.DecryptString( _secret, "secret123", _day.AddHours( 13 ), false ) );
		Assert.Throws<CryptographicException>( () => Helper.DecryptString( _secret, "secret124", _day, false ) );
		Assert.Throws<CryptographicException>( () => Helper.DecryptString( _secret, "secret123", _day.AddDays( 1 ), false ) );
		// With the program key, the password and date play no part. An empty input comes back
		// empty without any check.
		Assert.Equal( "pg", Helper.DecryptString( Helper.EncryptString( "pg", string.Empty, new DateTime( 0 ), true ), string.Empty, new DateTime( 0 ), true ) );
		Assert.Equal( string.Empty, Helper.DecryptString( string.Empty, string.Empty, new DateTime( 0 ), true ) );
	}
}
