/*
 * Lets code written against IUndoManager use the one shared static undo manager. Each property and
 * method reads or calls it directly, and its two events are re-raised on this instance.
 */
using System;
using System.Collections.Specialized;
using Zalrevel.ScenarioFileLib;

namespace SimDesigner
{
    /// <summary>
    /// Forwards IUndoManager to the shared Zalrevel.UndoManager. Every instance reads and changes
    /// the same undo and redo state.
    /// </summary>
    public class SimDesignerUndoManager : IUndoManager
    {
        public bool CanUndo => Zalrevel.UndoManager.CanUndo;

        public bool CanRedo => Zalrevel.UndoManager.CanRedo;
        
        public int IgnoreCount => Zalrevel.UndoManager.IgnoreCount;
        public event Action<string> PropertyChanged;
        public event Action Changed;

        public SimDesignerUndoManager()
        {
            // Each new instance adds its own handlers to the shared events and none are removed,
            // so the shared manager keeps every instance reachable and notifies all of them.
            Zalrevel.UndoManager.PropertyChanged += (str) =>
            {
                // With no subscriber on this instance the notification is dropped.
                if (PropertyChanged != null)
                    PropertyChanged(str);
            };
            Zalrevel.UndoManager.Changed += () =>
            {
                if (Changed != null)
                    Changed();
            };
        }

        public void Clear()
        {
            Zalrevel.UndoManager.Clear();
        }

        public void ClearIgnore()
        {
            Zalrevel.UndoManager.ClearIgnore();
        }

        /// <summary>
        /// The returned IDisposable comes straight from the shared manager; what disposing it ends
        /// is decided there.
        /// </summary>
        public IDisposable CreateBatch(string description)
        {
            return Zalrevel.UndoManager.CreateBatch(description);
        }

        public string GetRedoStack()
        {
            return Zalrevel.UndoManager.GetRedoStack();
        }

        public string GetUndoStack()
        {
            return Zalrevel.UndoManager.GetUndoStack();
        }

        public void OnChanged(object instance, string propertyName, object oldValue, object newValue)
        {
            Zalrevel.UndoManager.OnChanged(instance, propertyName, oldValue, newValue);
        }

        public void OnCollectionChanged(object instance, string propertyName, object collection, NotifyCollectionChangedEventArgs e)
        {
            Zalrevel.UndoManager.OnCollectionChanged(instance, propertyName, collection, e);
        }

        public void PopIgnore()
        {
            Zalrevel.UndoManager.PopIgnore();
        }

        public void PushIgnore()
        {
            Zalrevel.UndoManager.PushIgnore();
        }

        public void Redo()
        {
            Zalrevel.UndoManager.Redo();
        }

        public void Undo()
        {
            Zalrevel.UndoManager.Undo();
        }
    }
}
