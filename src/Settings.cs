using System;
using System.Xml;

namespace ThoughtsEngine {
	// The program's settings, one element a key in an XML file
	public class Settings {
		private string _path;
		private XmlDocument _doc = new XmlDocument();

		public Settings( string path ) {
			_path = path;
			_doc.Load( _path );
		}

		public string this[string key] {
			get { return _doc.DocumentElement[key].InnerText; }
			set { _doc.DocumentElement[key].InnerText = value; }
		}

		public void saveSettings() {
			_doc.Save( _path );
		}
	}
}
