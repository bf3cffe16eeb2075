using System;

namespace ThoughtsEngine {
	// One diary entry: a name and a day, with a public and a private text
	public class Entry {
		public string Name;
		public string Date;
		public string Syncd;
		public string Public;
		public PrivateText Private = new PrivateText();
	}

	public class PrivateText {
		public string Encrypt;
		public string Text;
	}
}
