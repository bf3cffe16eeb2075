/*
 * Turns a string into "base64(IV followed by AES ciphertext):base64(HMAC-SHA256 of that)" and
 * back. Both directions derive one key stream and read it in the same order: the first 32 bytes
 * are the AES key and the next 32 are the HMAC key. DecryptString checks the HMAC before
 * decrypting, so any other password, day or key throws CryptographicException instead of returning
 * garbage.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace ThoughtsEngine {
	// Symmetric encryption (AES, with an HMAC so that a wrong key fails)
	public class Helper {
		private const string _programKey = "Thoughts-0f3c9a61-program-key";
		private static readonly byte[] _salt = Encoding.UTF8.GetBytes( "ThoughtsSalt" );

		// The program's own key, or the user's password with the entry's calendar day
		private static Rfc2898DeriveBytes deriveKey( string password, DateTime date, bool useProgramKey ) {
			// Only the calendar day enters the key, so 10:00 and 23:00 on one day give the same
			// key and the next day does not. With the program key, password and date are ignored.
			return new Rfc2898DeriveBytes( useProgramKey ? _programKey : password + date.ToString( "yyyyMMdd" ), _salt, 1000 );
		}

		public static string EncryptString( string text, string password, DateTime date, bool useProgramKey ) {
			byte[] _data;
			Rfc2898DeriveBytes _key = deriveKey( password, date, useProgramKey );

			using (Aes _aes = Aes.Create())
			using (MemoryStream _out = new MemoryStream()) {
				_aes.Key = _key.GetBytes( 32 );
				// The IV goes out unencrypted ahead of the ciphertext, and DecryptString reads its
				// first 16 bytes back.
				_out.Write( _aes.IV, 0, _aes.IV.Length );
				using (CryptoStream _cs = new CryptoStream( _out, _aes.CreateEncryptor(), CryptoStreamMode.Write )) {
					_data = Encoding.UTF8.GetBytes( text );
					_cs.Write( _data, 0, _data.Length );
				}
				// This runs after the CryptoStream is disposed, which writes the final padded
				// block.
				_data = _out.ToArray();
			}
			using (HMACSHA256 _mac = new HMACSHA256( _key.GetBytes( 32 ) )) {
				return Convert.ToBase64String( _data ) + ":" + Convert.ToBase64String( _mac.ComputeHash( _data ) );
			}
		}

		public static string DecryptString( string text, string password, DateTime date, bool useProgramKey ) {
			byte[] _data;
			byte[] _iv = new byte[16];
			string[] _parts;
			Rfc2898DeriveBytes _key = deriveKey( password, date, useProgramKey );
			byte[] _aesKey = _key.GetBytes( 32 );

			// Empty input returns empty before any split or check.
			if (text==string.Empty) return string.Empty;

			_parts = text.Split( ':' );
			_data = Convert.FromBase64String( _parts[0] );
			using (HMACSHA256 _mac = new HMACSHA256( _key.GetBytes( 32 ) )) {
				if (Convert.ToBase64String( _mac.ComputeHash( _data ) )!=_parts[1]) {
					throw new CryptographicException( "Unable to decrypt: the password is not the one this text was encrypted with" );
				}
			}
			// The first 16 bytes are the IV and the rest is the ciphertext.
			Array.Copy( _data, _iv, _iv.Length );
			using (Aes _aes = Aes.Create())
			using (ICryptoTransform _dec = _aes.CreateDecryptor( _aesKey, _iv )) {
				return Encoding.UTF8.GetString( _dec.TransformFinalBlock( _data, _iv.Length, _data.Length - _iv.Length ) );
			}
		}
	}
}
