using System;
using System.Text;
using System.Xml.Serialization;
using System.Collections;
using System.IO;

namespace SimMan
{
    /// <summary>
    /// This serialized java file reader needs to be verified for compatibility with other snapshot files before being introduced into an application.
    /// To make sure that the table is being read correc see original java TC ids like TC_ARRAY TC_BLOCKDATA etc. (in TC_ prefix)
    /// </summary>
    public class serializedJavaHashTableReader
    {
        /// <summary>
        /// Reads a snapshot written as a Java-serialized Hashtable of string pairs. It skips to the
        /// first 0x77 (TC_BLOCKDATA) byte and takes everything before it as the header.
        /// </summary>
        public static Hashtable read(String _path)
        {
            using (FileStream serializedFile = File.OpenRead(_path))
            {
                int ptr = 0;
                int endptr = (int)serializedFile.Length;

                //seek to point where block begins - mark as read byte TC_BLOCKDATA - meant to 0x77
                while (ptr < endptr)
                {
                    int temp = serializedFile.ReadByte();
                    // The scan stops at the first 0x77 byte anywhere in the header, so a header
                    // containing that value is misread.
                    if (temp == 0x77)
                    {
                        break;
                    }
                    ptr++;
                }

                //reset enpointer to the beginning of the TC_BLOCKDATA 0x77
                System.Console.WriteLine("position of TC_BLOCKDATA byte: " + ptr);
                endptr = endptr - ptr;
                ptr++;

                //"total count amount"

                int amount;
                // Skips the block length byte and the first int of the block data (the 4 bytes
                // read into counttemp1-4).
                serializedFile.ReadByte();
                int counttemp1 = serializedFile.ReadByte();
                int counttemp2 = serializedFile.ReadByte();
                int counttemp3 = serializedFile.ReadByte();
                int counttemp4 = serializedFile.ReadByte();

                int counttemp5 = serializedFile.ReadByte();
                counttemp1 = serializedFile.ReadByte();
                counttemp2 = serializedFile.ReadByte();
                counttemp3 = serializedFile.ReadByte();
                // Big-endian 32-bit entry count from the second int of the block data. For
                // example, 00 00 00 2A gives 42.
                amount = (counttemp5 << 24) + (counttemp1 << 16) + (counttemp2 << 8) + counttemp3;

                Hashtable res = new Hashtable();
                for (int i = 0; i < amount; i++)
                {
                    string first = readString(serializedFile);
                    string second = readString(serializedFile);

                    // Hashtable.Add throws on a repeated key, so duplicate keys make the whole
                    // read fail.
                    res.Add(first, second);
                    Console.WriteLine(first + "=" + second);
                }
                return res;
            }
        }

        /// <summary>
        /// Reads one TC_STRING (0x74) with a 2-byte big-endian length; 0x00 0x0A means 10 bytes.
        /// Any other tag throws.
        /// </summary>
        private static string readString(FileStream fs)
        {
            //TC_STRING
            if (fs.ReadByte() != 0x74)
            {
                throw new Exception(Params.resTranslate("ErrDeserializeJavaHazhText"));
            }

            int ptrhigh = fs.ReadByte();
            int ptrlow = fs.ReadByte();
            
            //2 bytes holds the length: note
            int len = (ptrhigh << 8) + ptrlow;

            byte[] stringMtechLen = new Byte[len];
            for (int i = 0; i < len; i++)
            {
                // At end of file ReadByte returns -1, which is stored as 0xFF, so a truncated file
                // yields garbage rather than an error.
                int bytetemp = fs.ReadByte();
                stringMtechLen[i] = (byte)bytetemp;
            }
            // Decodes the bytes as standard UTF-8.
            return Encoding.UTF8.GetString(stringMtechLen);
        }

        /// <summary>
        /// Writes _htable in the layout that read parses: a fixed Java serialization header, then
        /// TC_BLOCKDATA, then alternating key and value TC_STRINGs. Keys and values must be
        /// strings.
        /// </summary>
        public static void write(Hashtable _htable, String _path)
        {
            System.Collections.ArrayList lstTemp = new System.Collections.ArrayList();

            int hashTableCount = _htable.Count;

            //header 0xAC 0xED
            byte[] startoffourfile = { 0xAC, 0xED };

            //version 00 05
            byte[] version = { 0x00, 0x05 };

            //TC_OBJECT
            byte mTypeObj = 0x73;

            //TC_CLASSDESC
            byte mClassDesc = 0x72;

            //"string length"  
            byte[] mStringLength = { 0x00, 0x13 };

            //java hashtable string  "java.util.Hashtable"
            byte[] mStringJavaHashTable = UTF8Encoding.UTF8.GetBytes("java.util.Hashtable");

            //Mapdivider(TO BE INVESTIAGATED MORE) 
            byte[] SnapShotPropTableDivider = { 0x13, 0xBB, 0x0F, 0x25, 0x21, 0x4A, 0xE4, 0xB8, 0x03, 0x00, 0x02, 0x46, 0x00, 0x0A };

            //"loadFactor"
            byte[] loadFactor = UTF8Encoding.UTF8.GetBytes("loadFactor");

            //TC_INT
            byte mTypeTCInt = 0x49;

            //16bit length of below String "threshold"
            byte[] MstringLengthThreshold = { 0x00, 0x09 };

            //"threshold" cap-T
            byte[] strThreshold = UTF8Encoding.UTF8.GetBytes("threshold");

            //TC_ENDBLOCK,TCNULL
            byte[] mTC_ENDBLOCK_TC_NULL = { 0x78, 0x70 };

            //Table of somekind ((load factor = 0.75f * 0x100000xx (length of table))
            byte[] tableFactorStuff = { 0x3f, 0x40, 0x00, 0x00 };

            // Goes into the block header right after the load factor; the reader does not use it.
            byte[] tableLength = { 0x00, 0x00, 0x00, 0x2d };

            //ＨＥＡＤＥＲ

            byte mTC_BLOCKDATA = 0x77;
            // The block data is 8 bytes: the two ints that follow.
            byte mTC_BLOCKDATA_LENGTH = 0x08;

            // The first block int; the reader skips it and takes the entry count only from the
            // second.
            byte[] mTemp_TableIntefraction = { 0x00, 0x00, 0x00, 0x3C };

            // Big-endian 32-bit entry count.
            byte[] mTable_Hashtable_Elements = { (byte)(hashTableCount >> 24), (byte)(hashTableCount >> 16), (byte)(hashTableCount >> 8), (byte)hashTableCount };

            byte mTC_STRING = 0x74;
            //remember 2 byte length of below string (inside the TC_STRING type)
            byte mTC_ENDBLOCK = 0x78;

            lstTemp.AddRange(startoffourfile);
            lstTemp.AddRange(version);

            //facit:  sr java.util.HashTable ... 0x13 0xBB (gap) ff 40 00 00 00 (2'D 00) TC_BLOCKDATA(77) 08 length(00 00 00 3C)
            lstTemp.Add(mTypeObj);
            lstTemp.Add(mClassDesc);

            lstTemp.AddRange(mStringLength);
            lstTemp.AddRange(mStringJavaHashTable);
            lstTemp.AddRange(SnapShotPropTableDivider);
            lstTemp.AddRange(loadFactor);
            lstTemp.Add(mTypeTCInt);
            lstTemp.AddRange(MstringLengthThreshold);
            lstTemp.AddRange(strThreshold);
            lstTemp.AddRange(mTC_ENDBLOCK_TC_NULL);
            lstTemp.AddRange(tableFactorStuff);
            lstTemp.AddRange(tableLength);
            lstTemp.Add(mTC_BLOCKDATA);
            lstTemp.Add(mTC_BLOCKDATA_LENGTH);
            lstTemp.AddRange(mTemp_TableIntefraction);
            lstTemp.AddRange(mTable_Hashtable_Elements);

            IDictionaryEnumerator e = _htable.GetEnumerator();
            while (e.MoveNext())
            {
                string key = (string)e.Key;                         //equals first 
                string value = (string)_htable[key]; //equals second

                // 2-byte big-endian UTF-8 byte length; a string of 300 bytes gives 0x01 0x2C.
                // Strings over 65535 bytes wrap around.
                byte mStringRowOneHigh = (byte)(UTF8Encoding.UTF8.GetByteCount(key) / 0x100); //FirstTCTypeH
                byte mStringRowOneLow = (byte)(UTF8Encoding.UTF8.GetByteCount(key) % 0x100); //FirstTCTypeL
                byte[] array_strFirst = UTF8Encoding.UTF8.GetBytes(key); //FirstTCTypeUTF8String

                lstTemp.Add(mTC_STRING);
                lstTemp.Add(mStringRowOneHigh);
                lstTemp.Add(mStringRowOneLow);
                lstTemp.AddRange(array_strFirst);

                byte mStringRowTwoHigh = (byte)(UTF8Encoding.UTF8.GetByteCount(value) / 0x100); //SecondTCTypeH
                byte mStringRowTwoLow = (byte)(UTF8Encoding.UTF8.GetByteCount(value) % 0x100); //SecondTCTypeL
                byte[] array_strSecond = UTF8Encoding.UTF8.GetBytes(value); //SecondTCTypeUTF8String

                lstTemp.Add(mTC_STRING);
                lstTemp.Add(mStringRowTwoHigh);
                lstTemp.Add(mStringRowTwoLow);
                lstTemp.AddRange(array_strSecond);
            }

            // Closes the block data; the reader never reads this byte.
            lstTemp.Add(mTC_ENDBLOCK);

            byte[] mWholethingAsArray = (byte[])lstTemp.ToArray(typeof(byte));
            // File.Create overwrites any existing file at _path.
            using (FileStream fs = File.Create(_path))
            {
                fs.Write(mWholethingAsArray, 0, mWholethingAsArray.Length);
                fs.Flush();
            }
        }
    }

}
