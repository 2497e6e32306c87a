/*
 * Single shared registry mapping unique short names to the full paths of media and X-ray files
 * used by a scenario. Adding a path returns its existing unique name, or makes a new one from the
 * file name, prefixing "2_", "3_" and so on on collision. Media entries are counted per add, so
 * removeUsedMediaFile drops one only when its count reaches zero; X-ray entries have no count.
 * updateFileLists does a mark-and-sweep against the names reported by the controls in ScenEdit's
 * panel2, dropping unreferenced entries. reset empties everything.
 */
using System;
using System.Collections;
using System.Windows.Forms;

namespace SimMan
{
	/// <summary>
	/// Summary description for ExternalFileManager.
	/// </summary>
	public class ExternalFileManager
	{
		/// <summary>
		/// Both tables map unique name to a UsedFileItem whose UniqueName equals its key.
		/// </summary>
		private Hashtable usedMediaFileTable;
		private Hashtable usedXRayFileTable;
		private static ExternalFileManager instance;
		/// <summary>
		/// Unique media name to a boxed int: AddUsedMediaFile calls minus removeUsedMediaFile
		/// calls. SetMediaFilePath creates no entry here.
		/// </summary>
		private Hashtable mediaFileCounter;


		/// <summary>
		/// Returns the live table, so callers' changes act on the manager's own state.
		/// </summary>
		public Hashtable UsedXRayFileTable
		{
			get
			{
				return usedXRayFileTable;
			}
		}

		public System.Collections.Hashtable UsedMediaFileTable
		{
			get
			{
				return usedMediaFileTable;
			}
		}

		private ExternalFileManager()
		{
			usedMediaFileTable = new Hashtable();
			usedXRayFileTable = new Hashtable();
			mediaFileCounter = new Hashtable();
		}

        /// <summary>
        /// Created on first call; every later call returns that same instance until the process
        /// ends, and reset clears it without replacing it.
        /// </summary>
        public static ExternalFileManager get()
        {
            if (instance == null)
            {
                instance = new ExternalFileManager();
            }
            return instance;
        }

        public void reset()
        {
            usedMediaFileTable.Clear();
            usedXRayFileTable.Clear();
            mediaFileCounter.Clear();
        }

        /// <summary>
        /// Runs in three passes: clear every mark, mark each name some control reports, then
        /// rebuild both tables from the marked items only.
        /// </summary>
        public void updateFileLists()
        {
            Hashtable tInitMediaFileTable = new Hashtable();
            
            //-------------------------------------
            //   Set ALL items to be unmarked
            //-------------------------------------
            IDictionaryEnumerator tEnum = usedMediaFileTable.GetEnumerator();
            while (tEnum.MoveNext())
            {
                ((UsedFileItem)tEnum.Value).resetMark();
            }

            tEnum = usedXRayFileTable.GetEnumerator();
            while (tEnum.MoveNext())
            {
                ((UsedFileItem)tEnum.Value).resetMark();
            }
            //-------------------------------------

            //---------------------------------------------------
            //   Mark all Used media and xray files, based on files that is found in all controls in the scenario file
            //---------------------------------------------------
            foreach (FrameIconComponent tIconComp in ScenEdit.Get().panel2.Controls)
            {
                string tUsedMediaFilesInControl = tIconComp.getUsedMediaFiles();
                string tUsedXRayFilesInControl = tIconComp.getUsedXRays();
                
                // A null list is treated as a control with no files.
                if (tUsedMediaFilesInControl == null) tUsedMediaFilesInControl = "";
                if (tUsedXRayFilesInControl == null) tUsedXRayFilesInControl = "";


                // Reported names are ";"-separated unique names; names not in the tables are
                // ignored.
                SupportClass.Tokenizer mediaList = new SupportClass.Tokenizer(tUsedMediaFilesInControl, ";");
                SupportClass.Tokenizer xRayList = new SupportClass.Tokenizer(tUsedXRayFilesInControl, ";");

                while (mediaList.HasMoreTokens())
                {
                    string tName = mediaList.NextToken();

                    // mark media found in control
                    if (usedMediaFileTable.ContainsKey(tName))
                    {
                        ((UsedFileItem)usedMediaFileTable[tName]).setMark();
                    }
                }

                while (xRayList.HasMoreTokens())
                {
                    string tName = xRayList.NextToken();

                    // mark xrays found in control
                    if (usedXRayFileTable.ContainsKey(tName))
                    {
                        ((UsedFileItem)usedXRayFileTable[tName]).setMark();
                    }
                }
            }//-------------------------------------
            
            
            //---------------------------------------------------
            //   Clean up: keep only the marked items
            //---------------------------------------------------
            tEnum = usedMediaFileTable.GetEnumerator();
            while (tEnum.MoveNext())
            {
                UsedFileItem tUsedFileItem = (UsedFileItem)tEnum.Value;
                if (tUsedFileItem.hasMark())
                {
                    // Marked items are copied to a temporary table because a Hashtable can't be
                    // changed while it is being enumerated.
                    tInitMediaFileTable.Add(tUsedFileItem.UniqueName, tUsedFileItem);
                }
                // Marks are cleared again so the next run starts unmarked.
                tUsedFileItem.resetMark();
            }
            usedMediaFileTable.Clear();
            tEnum = tInitMediaFileTable.GetEnumerator();
            while (tEnum.MoveNext())
            {
                UsedFileItem tUsedFileItem = (UsedFileItem)tEnum.Value;
                usedMediaFileTable.Add(tUsedFileItem.UniqueName, tUsedFileItem);
            }
            // The temporary table is emptied so the X-ray pass can reuse it.
            tInitMediaFileTable.Clear();


            tEnum = usedXRayFileTable.GetEnumerator();
            while (tEnum.MoveNext())
            {
                UsedFileItem tUsedFileItem = (UsedFileItem)tEnum.Value;
                if (tUsedFileItem.hasMark())
                {
                    tInitMediaFileTable.Add(tUsedFileItem.UniqueName, tUsedFileItem);
                }
                tUsedFileItem.resetMark();
            }
            usedXRayFileTable.Clear();
            tEnum = tInitMediaFileTable.GetEnumerator();
            while (tEnum.MoveNext())
            {
                UsedFileItem tUsedFileItem = (UsedFileItem)tEnum.Value;
                usedXRayFileTable.Add(tUsedFileItem.UniqueName, tUsedFileItem);
            }
            //---------------------------------------------------
        }

        /// <summary>
        /// Finds an existing entry by exact full-path match with a linear scan. Adding
        /// "C:\m\beep.wav" twice returns "beep.wav" both times and leaves its count at 2. Otherwise
        /// a unique name is built from the file name without its path and the count starts at 1.
        /// </summary>
        public string AddUsedMediaFile(string _fullpath)
        {
            bool foundPath = false;
            string uniqueName = string.Empty;
            //---------------------------------------
            //   Check if mediafile already exists in table. If it does, return uniq name only
            //---------------------------------------
            IDictionaryEnumerator tEnum = usedMediaFileTable.GetEnumerator();
            while (tEnum.MoveNext())
            {
                UsedFileItem item = (UsedFileItem)tEnum.Value;
                if (item.Fullpath.Equals(_fullpath))
                {
                    uniqueName = item.UniqueName;
                    foundPath = true;
                    break;
                }
            }

            if (foundPath)
            {
                // Entries added through SetMediaFilePath have no count, so re-adding them returns
                // the name without counting.
                if (mediaFileCounter.Contains(uniqueName))
                {
                    mediaFileCounter[uniqueName] = System.Convert.ToInt32(mediaFileCounter[uniqueName]) + 1;
                }
                return uniqueName;
            }

            //---------------------------------------
            //   Add if not found in table 
            //---------------------------------------
            string unique = GetUniqueMediaFileName(UsedFileItem.getFileNameNoPath(_fullpath));
            usedMediaFileTable[unique] = new UsedFileItem(_fullpath, unique);
            mediaFileCounter[unique] = 1;
            
            return unique;
        }

        /// <summary>
        /// Returns true only when the entry is actually removed. With count 2, the first call
        /// leaves 1 and returns false, and the second removes it. A name with no count reads as 0
        /// through Convert.ToInt32(null), so it is removed on the first call.
        /// </summary>
        public bool removeUsedMediaFile(string uniqueName)
        {
            if (mediaFileCounter.Contains(uniqueName))
            {
                mediaFileCounter[uniqueName] = System.Convert.ToInt32(mediaFileCounter[uniqueName]) - 1;
            }

            if (System.Convert.ToInt32(mediaFileCounter[uniqueName]) > 0)
            {
                return false;
            }

            if (usedMediaFileTable.Contains(uniqueName))
            {
                usedMediaFileTable.Remove(uniqueName);
                return true;
            }

            return false;
        }




        /// <summary>
        /// Same lookup as for media, but without counting: repeated adds return the same name, and
        /// nothing tracks how many users it has.
        /// </summary>
        public string AddUsedXRay(string _fullpath)
        {
            bool foundPath = false;
            string uniqueName = string.Empty;
            //---------------------------------------
            //   Check if xray file already exists in table. If it does, return uniq name only
            //---------------------------------------
            IDictionaryEnumerator tEnum = usedXRayFileTable.GetEnumerator();
            while (tEnum.MoveNext())
            {
                UsedFileItem item = (UsedFileItem)tEnum.Value;
                if (item.Fullpath.Equals(_fullpath))
                {
                    uniqueName = item.UniqueName;
                    foundPath = true;
                    break;
                }
            }
            if (foundPath)
            {
                return uniqueName;
            }
            //---------------------------------------
            //   Add if not found in table 
            //---------------------------------------
            string unique = GetUniqueXRayFileName(UsedFileItem.getFileNameNoPath(_fullpath));
            usedXRayFileTable[unique] = new UsedFileItem(_fullpath, unique);
            
            return unique;
        }

        /// <summary>
        /// Each entry is written as unique name, five spaces and full path, followed by delim,
        /// including after the last entry; the order is the Hashtable's, not insertion order.
        /// </summary>
        public string GetAllMediaFiles(string delim)
        {
            string all = string.Empty;
            IDictionaryEnumerator tEnum = usedMediaFileTable.GetEnumerator();
            while (tEnum.MoveNext())
            {
                UsedFileItem item = (UsedFileItem)tEnum.Value;
                all += item.UniqueName + "     " + item.Fullpath + delim;
            }
            return all;
        }

        public string GetAllXRayFiles(string delim)
        {
            string all = string.Empty;
            IDictionaryEnumerator tEnum = usedXRayFileTable.GetEnumerator();
            while (tEnum.MoveNext())
            {
                UsedFileItem item = (UsedFileItem)tEnum.Value;
                all += item.UniqueName + "     " + item.Fullpath + delim;
            }
            return all;
        }

        public string GetUniqueXRayFileName(string _filename)
        {
            return GetUniqueFileName(_filename, false);
        }

        public string GetUniqueMediaFileName(string _filename)
        {
            return GetUniqueFileName(_filename, true);
        }

        /// <summary>
        /// The first candidate is the file name with ";" changed to "_"; after that it tries count
        /// + "_" + the given name, starting at 2. For example, "a.wav" taken gives "2_a.wav", then
        /// "3_a.wav". Only the table named by media is checked.
        /// </summary>
        private string GetUniqueFileName(string _filename, bool media)
        {
            int count = 2;
            string returnName = _filename.Replace(";", "_");
            bool doit = true;
            bool exists;
            do
            {
                if (doit)
                    doit = false;
                else
                {
                    returnName = (count++).ToString() + "_" + _filename;
                }
                exists = false;
                if (media && usedMediaFileTable.ContainsKey(returnName))
                {
                    exists = true;
                }
                if (!media && usedXRayFileTable.ContainsKey(returnName))
                {
                    exists = true;
                }
            } while (exists);
            return returnName;
        }

        /// <summary>
        /// Returns an empty string for an unknown name; GetMediaFilePath behaves the same for
        /// media.
        /// </summary>
        public string GetXrayFilePath(string _name)
        {
            if (usedXRayFileTable.ContainsKey(_name))
            {
                return ((UsedFileItem)usedXRayFileTable[_name]).Fullpath;
            }
            return string.Empty;
        }

        public string GetMediaFilePath(string _name)
        {
            if (usedMediaFileTable.ContainsKey(_name))
            {
                return ((UsedFileItem)usedMediaFileTable[_name]).Fullpath;
            }
            return string.Empty;
        }

        /// <summary>
        /// Adds a new name, or replaces an existing one only when overwrite is true; the return
        /// value says whether the table changed. No media count is created, which affects later
        /// removeUsedMediaFile calls.
        /// </summary>
        public bool SetMediaFilePath(string _name, string _path, bool overwrite)
        {
            if (!usedMediaFileTable.ContainsKey(_name))
            {
                usedMediaFileTable.Add(_name, new UsedFileItem(_path, _name));
                return true;
            }
            else
            {
                if (overwrite)
                {
                    usedMediaFileTable.Remove(_name);
                    usedMediaFileTable.Add(_name, new UsedFileItem(_path, _name));
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Same rules as SetMediaFilePath, applied to the X-ray table.
        /// </summary>
        public bool SetXRayFilePath(string _name, string _path, bool overwrite)
        {
            if (!usedXRayFileTable.ContainsKey(_name))
            {
                usedXRayFileTable.Add(_name, new UsedFileItem(_path, _name));
                return true;
            }
            else
            {
                if (overwrite)
                {
                    usedXRayFileTable.Remove(_name);
                    usedXRayFileTable.Add(_name, new UsedFileItem(_path, _name));
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }
	}
}
