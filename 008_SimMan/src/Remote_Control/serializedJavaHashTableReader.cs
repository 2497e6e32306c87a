/*
 * Reads and writes a string-to-string Hashtable in a fixed binary layout whose header names
 * java.util.Hashtable. write emits a constant header, a four-byte big-endian entry count, and then
 * each key and value as a 't' byte, a two-byte big-endian length and UTF-8 bytes, ending with 'x'.
 * read skips to the first 'w' byte and then five more bytes. It takes the count from the next four
 * bytes and reads that many key/value pairs through readString.
 */
using System;
using System.IO;
using System.Text;
using System.Collections;
namespace SimMan.Remote_Control {
	public class serializedJavaHashTableReader {
		public static Hashtable read(string _path) {
			
			FileStream fs = File.OpenRead(_path);
			int c = 0;
			int endOfFs = (int)fs.Length;
			
			while (c<endOfFs) {
				byte b = (byte)fs.ReadByte();
				// The scan stops on the first 'w' byte anywhere in the file, so the header bytes
				// are not parsed. If there is no 'w', later reads return -1 and the count comes
				// out negative, which gives an empty table.
				if (b=='w') {	// first appearance of the start of the hashtable	
					break;
				}
				++c;
			}
			Console.WriteLine("position of TC_BLOCKDATA byte: "+c);

			// just read the rest of them into the input var
			endOfFs -= c;
			++c;

			fs.ReadByte();
			int a = fs.ReadByte();
			int b23 = fs.ReadByte();
			int d = fs.ReadByte();
			int e = fs.ReadByte();
			a = fs.ReadByte();
			b23 = fs.ReadByte();
			d = fs.ReadByte();
			e = fs.ReadByte();
			// The count is big-endian: bytes 0, 0, 1, 44 give 256+44 = 300 entries.
			int _items = (a<<24)+(b23<<16)+(d<<8)+e;
			Hashtable _return = new Hashtable();
			for (int i = 0;i<_items;++i) {
				string txtid = readString(fs);
				string txt = readString(fs);
				// Hashtable.Add throws on a repeated key.
				_return.Add(txtid, txt);
				
				Console.WriteLine(txtid+"="+txt);
			}
			fs.Close();
			return _return;
		}

		private static String readString(FileStream fs) {
			int id = fs.ReadByte();
			if (id!=(int)'t') {
				throw (new Exception(Params.resTranslate("ErrDeserializeJavaHazhText")));
			}
			int a = fs.ReadByte();
			int b = fs.ReadByte();
			a = a<<8;
			// Example: length bytes 1 and 2 give 256+2 = 258 bytes to decode.
			a=a+b;
			byte[] str = new byte[a];
			for (int i=0; i<a;++i) {
				int readByte =fs.ReadByte();
				str[i] = (byte) readByte;
			}
			return System.Text.Encoding.UTF8.GetString(str);
		}

		public static void write(Hashtable _htable, string _path) {
			ArrayList write = new ArrayList();
			int items = _htable.Count;
			byte[] buffer = {(byte)172, (byte)237};
			write.AddRange(buffer);
			byte[] buffer1 = {(byte)0, (byte)5};
			write.AddRange(buffer1);
			byte U1 = (byte)'s';
			write.Add(U1);
			byte U2 = (byte)'r';
			write.Add(U2);
			byte[] buffer2 = {(byte)0, (byte)19};
			write.AddRange(buffer2);
			byte[] buffer3 = Encoding.UTF8.GetBytes("java.util.Hashtable");
			write.AddRange(buffer3);
			byte[] buffer4 = {(byte)19, (byte)187, (byte)15, (byte)37, 
								 (byte)33, (byte)74, (byte)228, (byte)184, 
								 (byte)3, (byte)0, (byte)2, (byte) 'F', (byte)0, (byte)10};
			write.AddRange(buffer4);
			byte[] buffer5 = Encoding.UTF8.GetBytes("loadFactor");
			write.AddRange(buffer5);
			byte I = (byte)'I';
			write.Add(I);
			byte[] buffer6 = {(byte)0, (byte)9};
			write.AddRange(buffer6);
			byte[] buffer7 = Encoding.UTF8.GetBytes("threshold");
			write.AddRange(buffer7);
			byte[] buffer8 = {(byte)'x', (byte)'p', (byte)63, (byte)64, 
								 (byte)0, (byte)0,
								 (byte)0, (byte)0, (byte)0 ,(byte)45};
			write.AddRange(buffer8);
			byte w = (byte)'w';
			write.Add(w);
			byte[] buffer9 = {(byte)8, (byte)0, (byte)0, (byte)0, (byte)60};
			write.AddRange(buffer9);
			// The byte cast keeps the low eight bits of each shift, so the count is written most
			// significant byte first, matching read.
			byte[] buffer10 = {(byte)(items>>24), (byte)(items>>16), (byte)(items>>8), (byte)items};
			write.AddRange(buffer10);
			byte t = (byte)'t';
			byte x = (byte)'x';
			IEnumerator enum1 = _htable.GetEnumerator();
			
			while (enum1.MoveNext()) {
				string id = (string)((DictionaryEntry)enum1.Current).Key;
				string stmp = (string)_htable[id];

				byte[] write3 = Encoding.UTF8.GetBytes(id);
				// Example: the key "AB" is written as 't', 0, 2, 'A', 'B', which readString reads
				// back. Lengths must stay below 65536 to fit the two length bytes.
				byte bytmp = (byte) (write3.Length/256);
				byte byrem = (byte)(write3.Length % 256);
				write.Add(t);
				write.Add(bytmp);
				write.Add(byrem);
				write.AddRange(write3);

				write3 = Encoding.UTF8.GetBytes(stmp);
				bytmp = (byte) (write3.Length/256);
				byrem = (byte)(write3.Length % 256);
				write.Add(t);
				write.Add(bytmp);
				write.Add(byrem);
				write.AddRange(write3);
			}
			write.Add(x);
			byte[] towrite = (byte[])write.ToArray(typeof(byte));

			// File.Create truncates an existing file, so no old trailing bytes remain.
			FileStream fs = File.Create(_path);
			fs.Write(towrite, 0, towrite.Length);
			fs.Flush();
			fs.Close();
		}
	}
}
