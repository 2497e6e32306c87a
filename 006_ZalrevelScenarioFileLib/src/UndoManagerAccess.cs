using System;
using System.Collections.Specialized;

namespace Zalrevel.ScenarioFileLib
{
	/// <summary>
	/// The undo manager the generated setters and collections report to. Until a program sets
	/// one, changes go to a manager that records nothing.
	/// </summary>
	public static class UndoManagerAccess
	{
		static IUndoManager _undoManager = new NoUndoManager();

		public static IUndoManager UndoManager
		{
			get { return _undoManager; }
			set { _undoManager = value ?? new NoUndoManager(); }
		}

		/// <summary>
		/// Records nothing; only counts ignore scopes so PushIgnore/PopIgnore stay balanced.
		/// </summary>
		sealed class NoUndoManager : IUndoManager
		{
			int _ignore;

			public event Action<string> PropertyChanged { add { } remove { } }
			public event Action Changed { add { } remove { } }
			public bool CanUndo { get { return false; } }
			public bool CanRedo { get { return false; } }
			public int IgnoreCount { get { return _ignore; } }
			public void PushIgnore() { _ignore++; }
			public void PopIgnore() { if (_ignore > 0) _ignore--; }
			public void ClearIgnore() { _ignore = 0; }
			public void Undo() { }
			public void Redo() { }
			public void OnChanged(object instance, string propertyName, object oldValue, object newValue) { }
			public void OnCollectionChanged(object instance, string propertyName, object collection, NotifyCollectionChangedEventArgs e) { }
			public IDisposable CreateBatch(string description) { return new Batch(); }
			public void Clear() { }
			public string GetUndoStack() { return ""; }
			public string GetRedoStack() { return ""; }

			sealed class Batch : IDisposable
			{
				public void Dispose() { }
			}
		}
	}
}
