// Stand-in for the Thoughts web service (the real one is a separate server, not in this
// repository). It keeps the entries it is sent, in memory, by name and day, and returns
// the one asked for; an unknown one is an error (404). Listens on localhost only.
//   POST /            an entry as XML (<Entry><Name/><Date/>...</Entry>): kept, replacing the same name and day
//   GET  /?name=&date= the entry of that name and day, as it was sent
// Start: mono ThoughtsService.exe PORT
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Xml;

namespace ThoughtsStubs {
	public class ThoughtsService {
		public static void Main( string[] args ) {
			Dictionary<string, string> _entries = new Dictionary<string, string>();
			HttpListener _listener = new HttpListener();
			HttpListenerContext _ctx;
			XmlDocument _doc = new XmlDocument();
			string _body;
			byte[] _reply;

			_listener.Prefixes.Add( "http://localhost:" + args[0] + "/" );
			_listener.Start();
			Console.WriteLine( "Thoughts stand-in web service on http://localhost:" + args[0] + "/" );

			while (true) {
				_ctx = _listener.GetContext();
				try {
					if (_ctx.Request.HttpMethod=="POST") {
						_body = new StreamReader( _ctx.Request.InputStream, Encoding.UTF8 ).ReadToEnd();
						_doc.LoadXml( _body );
						_entries[_doc.SelectSingleNode( "/Entry/Name" ).InnerText + "|" + _doc.SelectSingleNode( "/Entry/Date" ).InnerText] = _body;
						_body = string.Empty;
					}
					else if (!_entries.TryGetValue( _ctx.Request.QueryString["name"] + "|" + _ctx.Request.QueryString["date"], out _body )) {
						_ctx.Response.StatusCode = 404;
						_body = "No entry for that name and day";
					}
				}
				catch (Exception ex) {
					_ctx.Response.StatusCode = 400;
					_body = ex.Message;
				}
				_reply = Encoding.UTF8.GetBytes( _body );
				_ctx.Response.OutputStream.Write( _reply, 0, _reply.Length );
				_ctx.Response.Close();
			}
		}
	}
}
