using System;
using System.Collections.Generic;
using System.IO;

namespace ThoughtsEngine {
	// The texts of another language: "key=text" lines, "\n" for a line break
	public class LanguageManager {
		private Dictionary<string, string> _texts = new Dictionary<string, string>();

		public LanguageManager( string path ) {
			int _pos;

			foreach (string _line in File.ReadAllLines( path )) {
				_pos = _line.IndexOf( '=' );
				if (_pos>0) {
					_texts[_line.Substring( 0, _pos ).Trim()] = _line.Substring( _pos + 1 ).Replace( "\\n", "\n" );
				}
			}
		}

		public string this[string key] {
			get { return _texts[key]; }
		}
	}
}
