/*
 * Defines an undo record that holds an undo string, an editable description and a list of child
 * records, plus an exception type that carries a message for undo failures. A record counts as
 * composite once at least one child has been added through addComposite.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

namespace SimMan
{
	/// <summary>
	/// Exception thrown when an undo item cannot be undone.
	/// </summary>
	public class UndoRedoException : Exception
	{
		public UndoRedoException(string message) : base(message) {}
	}

	/// <summary>
	/// Summary description for Undo.
	/// </summary>
	public class UndoItem
	{
		private string undoString;
		private string description = "";
		/// <summary>
		/// Child undo records. Both constructors create this list empty, so Composites never
		/// returns null.
		/// </summary>
		private ArrayList compositeObjects;

		public string UndoString
		{ 
			get { return undoString; }  
		}

        public ArrayList Composites
		{
			get { return compositeObjects;  }
		}
		public string Description
		{
			get{ return description; }
			set{ description = value; }
		}

		public UndoItem(string _undoString)
		{
			undoString = _undoString;

			compositeObjects = new ArrayList();
        }
		public UndoItem(string _undoString, string _description)
		{
			undoString = _undoString;
			description = _description;

			compositeObjects = new ArrayList();
		}

		public void addComposite(UndoItem _ui)
		{
			compositeObjects.Add(_ui);
		}
		public bool isComposite()
		{
			return compositeObjects.Count > 0;
		}
	}
}
