/*
 * A file entry with a full path and a unique name, plus a mark flag set and cleared through
 * setMark and resetMark. The static helpers split a path at the last platform directory separator
 * into a file name and a directory. The path can be changed later, but the unique name is fixed at
 * construction.
 */
using System;

namespace SimMan
{
	public class UsedFileItem
    {
        #region Public properties

        public string UniqueName
        {
            get { return this.name_unique; }
        }

        public string Fullpath
        {
            get { return this.fullpath; }
            set { this.fullpath = value; }
        }

        #endregion

        private string name_unique;
        private string fullpath;
        /// <summary>
        /// Starts false until setMark is called.
        /// </summary>
        private bool mark;

        public void setMark()
        {
            this.mark = true;
        }

        public void resetMark()
        {
            this.mark = false;
        }

        public bool hasMark()
        {
            return mark;
        }

        public UsedFileItem (string _fullpath, string _uniquename)
		{
            this.name_unique = _uniquename;
            this.fullpath = _fullpath;
		}

        /// <summary>
        /// On Windows, "C:\dir\a.txt" gives "a.txt", a path ending in a separator gives "", and a
        /// string with no separator is returned whole. A null argument throws.
        /// </summary>
        public static string getFileNameNoPath (string _fullname)
        {
            int LastIndex = _fullname.LastIndexOf(System.IO.Path.DirectorySeparatorChar);
            if (LastIndex != -1)
            {
                if (_fullname.EndsWith(System.IO.Path.DirectorySeparatorChar.ToString()))
                {
                    return string.Empty;
                }
                else
                {
                    return _fullname.Substring(LastIndex + 1);
                }
            }
            else
            {
                return _fullname;
            }
        }

        /// <summary>
        /// "C:\dir\a.txt" gives "C:\dir" without the trailing separator, yet a path that already
        /// ends in a separator is returned unchanged with it. A string with no separator gives "".
        /// </summary>
        public static string getPathNoFileName (string _fullname)
        {
            int LastIndex = _fullname.LastIndexOf(System.IO.Path.DirectorySeparatorChar);
            if (LastIndex != -1)
            {
                if (_fullname.EndsWith(System.IO.Path.DirectorySeparatorChar.ToString()))
                {
                    return _fullname;
                }
                else
                {
                    return _fullname.Substring(0, LastIndex);
                }
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Returns the full path, so the item shows as its path wherever it is turned into text.
        /// </summary>
        public override string ToString ()
        {
            return fullpath;
        }
	}

}
