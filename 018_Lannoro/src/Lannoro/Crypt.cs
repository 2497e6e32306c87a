using Hashing;
using System;
using System.IO;
using System.Security.Cryptography;

namespace Simbox
{
	/// <summary>
	/// Crypt.cs
	/// 
	/// Lannoro 8 Secure File Support.
	/// </summary>
	
	/// <summary>
	/// Crypt stream.
	/// </summary>
	public class Crypt: Stream
	{
		public enum Direction { Encrypt, Decrypt };
		
		/// <summary>
		/// Initialize a crypt stream.
		/// </summary>
		/// <param name="stream"></param>
		/// <param name="dir"></param>
		public Crypt(Stream stream, Direction dir)
		{
			// The default key and IV are used, with the full-length MD5 trailer.
			initialize(stream, dir, 0, null, null, null);
		}
		
		/// <summary>
		/// Initialize a crypt stream.
		/// </summary>
		/// <param name="stream"></param>
		/// <param name="dir"></param>
		/// <param name="maxHashLength"></param>
		/// <param name="hashAlgorithm"></param>
		public Crypt(Stream stream, Direction dir, int maxHashLength, HashAlgorithm hashAlgorithm)
		{
			initialize(stream, dir, maxHashLength, hashAlgorithm, null, null);
		}
		
		/// <summary>
		/// Initialize a crypt stream.
		/// </summary>
		/// <param name="stream"></param>
		/// <param name="dir"></param>
		public Crypt(Stream stream, Direction dir, byte[] _initializationVector, byte[] _codeKey)
		{
			initialize(stream, dir, 0, null, _initializationVector, _codeKey);
		}
		
		/// <summary>
		/// A null key or IV falls back to the default. TripleDES needs a 16- or 24-byte key and an
		/// 8-byte IV, or CreateEncryptor/CreateDecryptor throws.
		/// </summary>
		private void initialize(Stream stream, Direction dir, int maxHashLength, HashAlgorithm hashAlgorithm, byte[] _initializationVector, byte[] _codeKey)
		{
			direction = dir;
			byte[] initializationVector = defaultInitializationVector;
			if (null != _initializationVector) {
				initializationVector = _initializationVector;
			}
			
			byte[] codeKey = defaultCodeKey;
			if (null != _codeKey) {
				codeKey = _codeKey;
			}
			
			// The hashing stream sits under the CryptoStream, so the hash covers the ciphertext,
			// not the plaintext. When decrypting, it also keeps the trailer away from the
			// decryptor.
			_checkedStream = new HashingStream(stream, maxHashLength, hashAlgorithm);
			if (direction == Direction.Encrypt) {
				// An Encrypt stream is write-only and a Decrypt stream is read-only.
				_cryptStream = new CryptoStream(_checkedStream,
					new TripleDESCryptoServiceProvider().CreateEncryptor(codeKey, initializationVector), 
					CryptoStreamMode.Write);
			} else {
				_cryptStream = new CryptoStream(_checkedStream,
					new TripleDESCryptoServiceProvider().CreateDecryptor(codeKey, initializationVector), 
					CryptoStreamMode.Read);
			}
		}
		
		/// <summary>
		/// Call this method after you are sure that the
		/// entire stream was read or written. This is
		/// necessary when not reading or writing the
		/// stream up to the end.
		/// </summary>
		/// <returns>true if hash is ok. always true when encrypting.</returns>
		public bool FlushFinal()
		{
			// Order matters: the padded last cipher block must pass through the hashing stream
			// before the hash is closed and appended after it.
			if (direction == Direction.Encrypt) {
				if (_cryptStream != null) {
					_cryptStream.FlushFinalBlock();
				}
				_checkedStream.WriteFinalHash();
			} else {
				// The hash is complete only if reading reached the end of the data. Otherwise this
				// returns false.
				if (_checkedStream.IsHashValid() == false) {
					return false;
				}
			}
			return true;
		}
		
		/*
		 * The following method implementations just delegate to the
		 * crypto stream.
		 */
		public override bool CanRead {
			get { return _cryptStream != null ? _cryptStream.CanRead : false; }
		}
		public override bool CanSeek {
			get { return false; }
		}
		public override bool CanWrite {
			get { return _cryptStream != null ? _cryptStream.CanWrite : false; }
		}
		public override void Flush()
		{
			if (_cryptStream != null) {
				_cryptStream.Flush();
			}
		}
		public override long Length {
			get { return _cryptStream != null ? _cryptStream.Length : 0; }
		}
		public override long Position {
			get { return _cryptStream != null ? _cryptStream.Position : 0; }
			set { throw new ApplicationException("Adjustment of Crypt stream position is not supported."); }
		}
		public override long Seek(long offset, SeekOrigin origin)
		{
			throw new InvalidOperationException("Can't seek within Crypt stream.");
		}
		public override void SetLength(long value)
		{
			throw new InvalidOperationException("Can't set length of Crypt stream.");
		}
		public override void Write(byte[] buffer, int offset, int count)
		{
			if (_cryptStream != null) {
				_cryptStream.Write(buffer, offset, count);
			}
		}
		public override int Read(byte[] buffer, int offset, int count)
		{
			if (_cryptStream != null) {
				return _cryptStream.Read(buffer, offset, count);
			}
			
			return 0;
		}

		/// <summary>
		/// Convert bytes array into base32 string.
		/// </summary>
		/// <param name="bytes"></param>
		/// <returns></returns>
		public static string toBase32(byte[] bytes)
		{
			// The output has one char per 5 bits, rounded up. For example, 3 bytes are 24 bits and
			// give (24+4)/5 = 5 chars, the last with one zero pad bit. Empty input gives an empty
			// string.
			char[] encodedChars = new char[(((bytes.Length * 8) + 4) / 5)];
			int encodedCharIndex = 0;
			int current = 0;
			int pos = 0;
			
			foreach (byte b in bytes) {
				byte specific = b;
				
                for (int bit = 0; bit != 8; bit++)
                {
                    // Bits are taken most significant first. pos counts the bits already in
                    // current, so the fifth bit completes a char.
                    current = ((current << 1) | (((specific & 0x80) != 0) ? 1 : 0));
                    if (pos == 4)
                    {
                        encodedChars[encodedCharIndex] = alphabet[current];
                        ++encodedCharIndex;
                        current = 0;
                        pos = 0;
                    }
                    else
                    {
                        pos++;
                    }
                    specific <<= 1;
                }
			}
			if (pos != 0) {
				// Leftover bits are left-aligned and zero-padded. For example, pos 4 is shifted by
				// 1.
				encodedChars[encodedCharIndex] = alphabet[current << (5 - pos)];
			}
			return new string(encodedChars);
		}

		/// <summary>
		/// Convert base32 to bytes array.
		/// </summary>
		/// <param name="s"></param>
		/// <returns></returns>
		public static byte[] fromBase32(string s)
		{
			// Bits that do not fill a whole byte are dropped. 5 chars are 25 bits and give 3
			// bytes, so toBase32 output of n bytes decodes back to n bytes.
			byte[] ret = new byte[(s.Length * 5) / 8];
			int retIndex = 0;
			byte current = 0;
			int pos = 0;
			
			foreach (char c in s) {
				// Decoding ignores case. Chars of 0x80 or above and chars not in the alphabet
				// throw.
				if (c >= alphabetReverse.Length || alphabetReverse[c] == -1) {
					throw new ApplicationException("Invalid character in base32 string.");
				}
				
				int val = alphabetReverse[c];
				for (int bit = 0; bit != 5; ++bit) {
					current = (byte)((current << 1) | (((val & 0x10) != 0) ? 1 : 0));
					if (pos == 7) {
						ret[retIndex] = current;
						++retIndex;
						current = 0;
						pos = 0;
					}
					else
					{
						++pos;
					}
					val = (val << 1) & 31;
				}
			}
			
			return ret;
		}
		
		// Create inverse of alphabet array.
		private static int[] getAlphabetReverse()
		{
			// The table covers ASCII only, which matches the range check in fromBase32.
			const int end = 0x80;
			int[] ret = new int[end];
			
			int i;
			
			for (i = 0; i != ret.Length; ++i) {
				ret[i] = -1;
			}
			
			i = 0;
			
			foreach (char c in alphabet) {
				ret[c] = i;
				ret[Char.ToUpperInvariant(c)] = i;
				++i;
			}
			
			// Special cases.
			ret['l'] = ret['L'] = ret['1'] = ret['i'];
			return ret;
		}

		/// <summary>
		/// There are exactly 32 chars, and each index is its 5-bit value. Reordering them changes
		/// every encoded string.
		/// </summary>
		private static char[] alphabet = new char[]{
			'2','3','4','5','6','7','8','9', // numbers start at 48
			'a','b','c','d','e','f', // after numbers, characters start at 97
			'g','h','i','j','k','m','n','p','q','r','s','t','u','v',
			'w','x','y','z'
		};

		/// <summary>
		/// Static fields initialise in text order, so this must stay below alphabet, which it
		/// reads.
		/// </summary>
		private static int[] alphabetReverse = getAlphabetReverse();

		// Placeholder key material.
		private static byte[] defaultCodeKey = { 
			(byte)0x01, (byte)0x02, (byte)0x03, (byte)0x04, (byte)0x05, (byte)0x06, (byte)0x07, (byte)0x08,
			(byte)0x09, (byte)0x0A, (byte)0x0B, (byte)0x0C, (byte)0x0D, (byte)0x0E, (byte)0x0F, (byte)0x10,
			(byte)0x11, (byte)0x12, (byte)0x13, (byte)0x14, (byte)0x15, (byte)0x16, (byte)0x17, (byte)0x18,
		};
		
		// Placeholder initialization vector.
		private static byte[] defaultInitializationVector = { (byte)0x01, (byte)0x02, (byte)0x03, (byte)0x04, (byte)0x05, (byte)0x06, (byte)0x07, (byte)0x08 };
		
		private CryptoStream _cryptStream;
		private HashingStream _checkedStream;
		private Direction direction;
	};
}
