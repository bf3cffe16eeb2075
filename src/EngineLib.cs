/*
 * Keeps diary entries in a local XML list and copies them to a remote store chosen by the
 * ConnectMethod setting. Every local change loads the whole list from entries.xml, edits it in
 * memory and writes all of it back. An entry is found by the configured Name and the day's short
 * date string. Its Syncd field holds "yes" or "no" to mark whether it has been sent. Fetching a
 * remote entry stores it locally as synced, and syncing sends the matching local entries and then
 * rewrites the file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Xml.Serialization;
using Npgsql;

namespace ThoughtsEngine {
	// The diary's engine: entries kept locally in an XML file beside the program,
	// copied to a remote store by "SQL" (PostgreSQL) or "HTTP" (the Thoughts web service)
	public class EngineLib {
		public Settings config;
		private string _storePath;
		/// <summary>
		/// Shared by every instance: the list serializer reads and writes the whole file, and the
		/// entry serializer handles the single entry exchanged over HTTP.
		/// </summary>
		private static XmlSerializer _listXml = new XmlSerializer( typeof(List<Entry>) );
		private static XmlSerializer _entryXml = new XmlSerializer( typeof(Entry) );

		public EngineLib() {
			config = new Settings( Path.Combine( AppDomain.CurrentDomain.BaseDirectory, "settings.xml" ) );
			_storePath = Path.Combine( AppDomain.CurrentDomain.BaseDirectory, "entries.xml" );
		}

		// local storage
		private List<Entry> loadLocalEntries() {
			// A missing file counts as an empty diary, and the first save creates it.
			if (!File.Exists( _storePath )) return new List<Entry>();

			using (StreamReader _in = new StreamReader( _storePath )) {
				return (List<Entry>)_listXml.Deserialize( _in );
			}
		}

		private void saveLocalEntries( List<Entry> entries ) {
			// The file is overwritten, so the list passed in must hold every entry, not only the
			// changed ones.
			using (StreamWriter _out = new StreamWriter( _storePath )) {
				_listXml.Serialize( _out, entries );
			}
		}

		// the entry of the current name for that day
		private bool isEntryOf( Entry entry, DateTime date ) {
			// Dates compare as strings in the current culture's short format, so an entry stored
			// under another format does not match.
			return entry.Name==config["Name"] && entry.Date==date.ToShortDateString();
		}

		public Entry fetchLocalEntry( DateTime date ) {
			// A day with no entry gives a new blank Entry instead of null.
			return loadLocalEntries().Find( e => isEntryOf( e, date ) ) ?? new Entry();
		}

		public void saveLocalEntry( Entry entry ) {
			List<Entry> _entries = loadLocalEntries();

			// At most one entry per name and date is kept, and the older copy is replaced. This
			// matches on the entry's own Name, not the configured one.
			_entries.RemoveAll( e => e.Name==entry.Name && e.Date==entry.Date );
			_entries.Add( entry );
			saveLocalEntries( _entries );
		}

		private void removeLocalEntries( Predicate<Entry> match ) {
			List<Entry> _entries = loadLocalEntries();

			_entries.RemoveAll( match );
			saveLocalEntries( _entries );
		}

		public void removeLocalEntries( DateTime date ) {
			removeLocalEntries( e => isEntryOf( e, date ) );
		}

		// true: all synchronized entries, false: all local entries
		public void removeLocalEntries( bool syncdOnly ) {
			// With false the predicate is always true and the whole list is cleared. With true
			// only entries whose Syncd is exactly "yes" are removed.
			removeLocalEntries( e => !syncdOnly || e.Syncd=="yes" );
		}

		// remote store
		private WebClient openWeb() {
			WebClient _web = new WebClient();

			_web.Encoding = Encoding.UTF8;
			return _web;
		}

		private NpgsqlConnection openSql() {
			NpgsqlConnectionStringBuilder _csb = new NpgsqlConnectionStringBuilder();
			NpgsqlConnection _conn;

			_csb.Host = config["SQLServer"];
			_csb.Database = config["SQLDatabase"];
			_csb.Username = config["SQLUserName"];
			_csb.Password = Helper.DecryptString( config["SQLPassword"], string.Empty, new DateTime(0), true );
			_conn = new NpgsqlConnection( _csb.ConnectionString );
			_conn.Open();
			return _conn;
		}

		public void saveRemoteEntry( Entry entry ) {
			StringWriter _xml;

			// Any ConnectMethod other than "HTTP" goes to PostgreSQL.
			if (config["ConnectMethod"]=="HTTP") {
				_xml = new StringWriter();
				_entryXml.Serialize( _xml, entry );
				using (WebClient _web = openWeb()) {
					_web.UploadString( config["HttpUrl"], _xml.ToString() );
				}
				return;
			}

			// Upsert on (name, entry_date): saving the same day again overwrites syncd and both
			// texts instead of failing.
			using (NpgsqlConnection _conn = openSql())
			using (NpgsqlCommand _cmd = new NpgsqlCommand( "INSERT INTO entries VALUES (@name, @date, @syncd, @public, @encrypt, @text) " +
				"ON CONFLICT (name, entry_date) DO UPDATE SET syncd=@syncd, public_text=@public, private_encrypt=@encrypt, private_text=@text", _conn )) {
				_cmd.Parameters.AddWithValue( "name", entry.Name );
				_cmd.Parameters.AddWithValue( "date", entry.Date );
				_cmd.Parameters.AddWithValue( "syncd", entry.Syncd );
				_cmd.Parameters.AddWithValue( "public", entry.Public );
				_cmd.Parameters.AddWithValue( "encrypt", entry.Private.Encrypt );
				_cmd.Parameters.AddWithValue( "text", entry.Private.Text );
				_cmd.ExecuteNonQuery();
			}
		}

		// saves the remote entry of the current name for that day in local storage
		public void fetchRemoteEntry( DateTime date ) {
			Entry _ent = new Entry();

			if (config["ConnectMethod"]=="HTTP") {
				using (WebClient _web = openWeb()) {
					_ent = (Entry)_entryXml.Deserialize( new StringReader( _web.DownloadString( config["HttpUrl"] + "?name=" + Uri.EscapeDataString( config["Name"] ) +
						"&date=" + Uri.EscapeDataString( date.ToShortDateString() ) ) ) );
				}
			}
			else {
				using (NpgsqlConnection _conn = openSql())
				using (NpgsqlCommand _cmd = new NpgsqlCommand( "SELECT name, entry_date, public_text, private_encrypt, private_text FROM entries WHERE name=@name AND entry_date=@date", _conn )) {
					_cmd.Parameters.AddWithValue( "name", config["Name"] );
					_cmd.Parameters.AddWithValue( "date", date.ToShortDateString() );
					using (NpgsqlDataReader _rdr = _cmd.ExecuteReader()) {
						if (!_rdr.Read()) {
							throw new Exception( "No remote entry for " + config["Name"] + " on " + date.ToShortDateString() );
						}
						_ent.Name = _rdr.GetString( 0 );
						_ent.Date = _rdr.GetString( 1 );
						_ent.Public = _rdr.GetString( 2 );
						_ent.Private.Encrypt = _rdr.GetString( 3 );
						_ent.Private.Text = _rdr.GetString( 4 );
					}
				}
			}

			// The fetched entry replaces any local entry with the same name and date, unsent local
			// edits included.
			_ent.Syncd = "yes";
			saveLocalEntry( _ent );
		}

		private void syncEntries( Predicate<Entry> match ) {
			List<Entry> _entries = loadLocalEntries();

			foreach (Entry _ent in _entries.FindAll( match )) {
				// The flag is set before the upload, so the remote copy also says "yes". If an
				// upload throws, the file is not rewritten and keeps its old flags.
				_ent.Syncd = "yes";
				saveRemoteEntry( _ent );
			}
			saveLocalEntries( _entries );
		}

		// every local entry not yet synchronized
		public void syncEntries() {
			// Only an exact "no" matches, so entries whose Syncd is null or any other value are
			// not sent.
			syncEntries( e => e.Syncd=="no" );
		}

		public void syncEntries( DateTime date ) {
			syncEntries( e => isEntryOf( e, date ) );
		}
	}
}
