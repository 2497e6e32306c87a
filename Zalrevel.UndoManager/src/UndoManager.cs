/*
 * Records each reported change as a Change object that can reapply either its old or its new
 * state, and groups these into Steps held on two stacks behind one lock. OnChanged and
 * OnCollectionChanged wrap a change and pass it to Record. Record drops the change while ignoring
 * or replaying, adds it to the open batch if there is one, or else pushes a one-change step and
 * empties the redo stack. Undo and Redo pop a step from one stack, apply its changes with the
 * replaying flag set, and push the step onto the other stack. Listeners are notified only after
 * the lock has been released.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Reflection;

namespace Zalrevel
{
    /// <summary>
    /// The one undo/redo history of the process. Data classes report each property change
    /// (OnChanged) and collection change (OnCollectionChanged); Undo puts the old value back and
    /// Redo the new one. Changes made inside CreateBatch(...) are undone as one step. While the
    /// ignore count is above zero (PushIgnore/PopIgnore) nothing is recorded; undoing and redoing
    /// themselves are never recorded.
    /// </summary>
    public static class UndoManager
    {
        /// <summary>One undoable step: a description and the changes it holds, in order.</summary>
        class Step
        {
            /// <summary>
            /// For a batch this comes from CreateBatch; for a single change it is the property name
            /// passed to OnChanged or OnCollectionChanged.
            /// </summary>
            public string Description;
            /// <summary>
            /// Redo applies these in list order and Undo in reverse order, so the latest change is
            /// reverted first.
            /// </summary>
            public readonly List<Change> Changes = new List<Change>();
        }

        abstract class Change
        {
            public abstract void Undo();
            public abstract void Redo();
        }

        sealed class PropertyChange : Change
        {
            /// <summary>
            /// Held by a normal reference, so the object stays reachable as long as the step sits
            /// in either stack.
            /// </summary>
            public object Instance;
            public string PropertyName;
            public object OldValue;
            public object NewValue;

            public override void Undo() => Set(OldValue);
            public override void Redo() => Set(NewValue);

            /// <summary>Sets the property, or else the field, of that name.</summary>
            void Set(object value)
            {
                // Non-public members are included so that private setters and backing fields can
                // be restored; static members are not searched.
                const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
                var type = Instance.GetType();
                var property = type.GetProperty(PropertyName, flags);
                // A read-only property falls through to the field search; for example, a get-only
                // Name whose value lives in m_Name is restored through that field.
                if (property != null && property.CanWrite)
                {
                    property.SetValue(Instance, value);
                    return;
                }
                // Walks the base types because GetField with NonPublic does not return private
                // fields declared in a base class.
                for (var t = type; t != null; t = t.BaseType)
                {
                    // Within each type of the chain, the exact name is tried first and then the
                    // name with an m_ prefix, before moving on to the base type.
                    var field = t.GetField(PropertyName, flags) ?? t.GetField("m_" + PropertyName, flags);
                    if (field != null)
                    {
                        field.SetValue(Instance, value);
                        return;
                    }
                }
                // Reached when no writable property and no matching field exists anywhere in the
                // hierarchy; the exception propagates out of Undo or Redo.
                throw new InvalidOperationException("No settable member " + PropertyName + " on " + type + ".");
            }
        }

        sealed class CollectionChange : Change
        {
            /// <summary>
            /// Only IList collections get here, because OnCollectionChanged drops any other kind.
            /// </summary>
            public IList Collection;
            public NotifyCollectionChangedEventArgs Args;

            /// <summary>
            /// Reverses each action by swapping the argument lists that Redo uses: an Add is undone
            /// by removing the new items, and a Remove by reinserting the old items at their old
            /// index.
            /// </summary>
            public override void Undo()
            {
                switch (Args.Action)
                {
                    case NotifyCollectionChangedAction.Add:
                        Remove(Args.NewItems);
                        break;
                    case NotifyCollectionChangedAction.Remove:
                        Insert(Args.OldItems, Args.OldStartingIndex);
                        break;
                    case NotifyCollectionChangedAction.Replace:
                        Replace(Args.NewItems, Args.OldItems);
                        break;
                    case NotifyCollectionChangedAction.Move:
                        Move(Args.NewStartingIndex, Args.OldStartingIndex, Args.OldItems.Count);
                        break;
                    // On undo a Reset leaves the list as it is; only Redo acts on it, by clearing
                    // the list.
                    case NotifyCollectionChangedAction.Reset:
                        break;
                }
            }

            public override void Redo()
            {
                switch (Args.Action)
                {
                    case NotifyCollectionChangedAction.Add:
                        Insert(Args.NewItems, Args.NewStartingIndex);
                        break;
                    case NotifyCollectionChangedAction.Remove:
                        Remove(Args.OldItems);
                        break;
                    case NotifyCollectionChangedAction.Replace:
                        Replace(Args.OldItems, Args.NewItems);
                        break;
                    case NotifyCollectionChangedAction.Move:
                        Move(Args.OldStartingIndex, Args.NewStartingIndex, Args.NewItems.Count);
                        break;
                    case NotifyCollectionChangedAction.Reset:
                        Collection.Clear();
                        break;
                }
            }

            /// <summary>
            /// Removes by value, so the first equal item in the list goes, not necessarily the one
            /// at the recorded position.
            /// </summary>
            void Remove(IList items)
            {
                foreach (var item in items)
                    Collection.Remove(item);
            }

            /// <summary>
            /// Items go in one after another from index onward; for example, A and B inserted at
            /// index 2 land at positions 2 and 3.
            /// </summary>
            void Insert(IList items, int index)
            {
                for (int i = 0; i < items.Count; i++)
                {
                    // A negative index, or one past the current end, appends the item instead, so
                    // an out-of-range position never reaches Insert.
                    if (index < 0 || index + i > Collection.Count)
                        Collection.Add(items[i]);
                    else
                        Collection.Insert(index + i, items[i]);
                }
            }

            /// <summary>
            /// Works pairwise by value: from[i] is located with IndexOf and overwritten with to[i].
            /// Pairs whose from item is no longer present are skipped, and any surplus items in the
            /// longer list are ignored.
            /// </summary>
            void Replace(IList from, IList to)
            {
                for (int i = 0; i < from.Count && i < to.Count; i++)
                {
                    int at = Collection.IndexOf(from[i]);
                    if (at >= 0)
                        Collection[at] = to[i];
                }
            }

            /// <summary>
            /// Each pass takes the item at from and reinserts it at to. For example, from 0 to 3
            /// with count 1 on [A,B,C,D] removes A, giving [B,C,D], then inserts it at 3, giving
            /// [B,C,D,A].
            /// </summary>
            void Move(int from, int to, int count)
            {
                for (int i = 0; i < count; i++)
                {
                    var item = Collection[from];
                    Collection.RemoveAt(from);
                    Collection.Insert(to, item);
                }
            }
        }

        /// <summary>Ends its batch when disposed; batches may nest, the outermost one makes the step.</summary>
        sealed class Batch : IDisposable
        {
            /// <summary>
            /// Makes a second Dispose a no-op, so each batch object lowers the depth at most once.
            /// </summary>
            bool disposed;

            public void Dispose()
            {
                if (disposed)
                    return;
                disposed = true;
                EndBatch();
            }
        }

        /// <summary>
        /// Taken around every read or change of the stacks, the open batch, the depth and the
        /// replaying flag; the events are raised outside it.
        /// </summary>
        static readonly object gate = new object();
        static readonly Stack<Step> undoStack = new Stack<Step>();
        static readonly Stack<Step> redoStack = new Stack<Step>();
        /// <summary>
        /// Non-null exactly while batchDepth is above zero; while it is set, Record adds changes to
        /// it instead of pushing new steps.
        /// </summary>
        static Step openBatch;
        static int batchDepth;
        /// <summary>
        /// Set while Replay applies a step, so notifications caused by restoring values are dropped
        /// by Record instead of becoming new steps.
        /// </summary>
        static bool replaying;

        /// <summary>Raised with "CanUndo"/"CanRedo" when those may have changed.</summary>
        public static event Action<string> PropertyChanged;

        /// <summary>Raised after every recorded change, undo, redo and clear.</summary>
        public static event Action Changed;

        public static bool CanUndo { get { lock (gate) return undoStack.Count > 0; } }

        public static bool CanRedo { get { lock (gate) return redoStack.Count > 0; } }

        /// <summary>
        /// Read here without the lock; only PushIgnore, PopIgnore and ClearIgnore change it.
        /// </summary>
        public static int IgnoreCount { get; private set; }

        public static void PushIgnore()
        {
            lock (gate)
                IgnoreCount++;
        }

        /// <summary>
        /// Stops at zero, so a surplus PopIgnore cannot push the count below zero.
        /// </summary>
        public static void PopIgnore()
        {
            lock (gate)
                if (IgnoreCount > 0)
                    IgnoreCount--;
        }

        public static void ClearIgnore()
        {
            lock (gate)
                IgnoreCount = 0;
        }

        /// <summary>
        /// Only the outermost call opens a step, and its description is the one kept; nested calls
        /// just raise the depth. Each returned object must be disposed, for example with using, or
        /// the batch stays open and all later changes pile into it.
        /// </summary>
        public static IDisposable CreateBatch(string description)
        {
            lock (gate)
            {
                if (batchDepth++ == 0)
                    openBatch = new Step { Description = description };
            }
            return new Batch();
        }

        static void EndBatch()
        {
            bool pushed = false;
            lock (gate)
            {
                // Returns at depth 0 and while outer batches remain open; for example, depth 2
                // drops to 1 and returns, while depth 1 drops to 0 and continues.
                if (batchDepth == 0 || --batchDepth > 0)
                    return;
                // An empty batch is dropped without touching the redo stack or raising events.
                if (openBatch.Changes.Count > 0)
                {
                    undoStack.Push(openBatch);
                    redoStack.Clear();
                    pushed = true;
                }
                openBatch = null;
            }
            if (pushed)
                RaiseChanged();
        }

        public static void OnChanged(object instance, string propertyName, object oldValue, object newValue)
        {
            // Equal values, compared with object.Equals, produce no step; for example, setting 5
            // over 5 records nothing.
            if (instance == null || Equals(oldValue, newValue))
                return;
            Record(propertyName, new PropertyChange { Instance = instance, PropertyName = propertyName, OldValue = oldValue, NewValue = newValue });
        }

        public static void OnCollectionChanged(object instance, string propertyName, object collection, NotifyCollectionChangedEventArgs e)
        {
            if (!(collection is IList list) || e == null)
                return;
            Record(propertyName, new CollectionChange { Collection = list, Args = e });
        }

        static void Record(string description, Change change)
        {
            lock (gate)
            {
                // Changes dropped here are gone for good; they are not queued for later.
                if (IgnoreCount > 0 || replaying)
                    return;
                if (openBatch != null)
                {
                    openBatch.Changes.Add(change);
                    return;
                }
                var step = new Step { Description = description };
                step.Changes.Add(change);
                undoStack.Push(step);
                redoStack.Clear();
            }
            RaiseChanged();
        }

        /// <summary>Undoes the last step, its changes in reverse order.</summary>
        public static void Undo() => Replay(undoStack, redoStack, true);

        /// <summary>Redoes the last undone step.</summary>
        public static void Redo() => Replay(redoStack, undoStack, false);

        /// <summary>
        /// from and to are the two stacks in either order, so this one routine serves both Undo and
        /// Redo.
        /// </summary>
        static void Replay(Stack<Step> from, Stack<Step> to, bool undo)
        {
            Step step;
            lock (gate)
            {
                if (from.Count == 0)
                    return;
                step = from.Pop();
                // The flag is set under the lock, but the changes themselves run outside it, so
                // setters and their handlers execute without the lock held.
                replaying = true;
            }
            try
            {
                // Enumerable.Reverse walks a reversed copy, leaving the stored order intact for
                // the next Redo.
                var changes = undo ? Enumerable.Reverse(step.Changes) : step.Changes;
                foreach (var change in changes)
                {
                    if (undo) change.Undo(); else change.Redo();
                }
            }
            finally
            {
                lock (gate)
                {
                    replaying = false;
                    // Runs even if a change throws, so the step still moves to the other stack and
                    // recording resumes; changes applied before the throw stay applied.
                    to.Push(step);
                }
            }
            RaiseChanged();
        }

        /// <summary>Forgets the whole history.</summary>
        public static void Clear()
        {
            lock (gate)
            {
                undoStack.Clear();
                redoStack.Clear();
                // An open batch is replaced with an empty step of the same description, so the
                // changes gathered so far are forgotten while the pending Dispose still has a step
                // to close.
                openBatch = batchDepth > 0 ? new Step { Description = openBatch?.Description } : null;
            }
            RaiseChanged();
        }

        /// <summary>The descriptions of the undo steps, latest first, one a line.</summary>
        public static string GetUndoStack()
        {
            // A Stack enumerates from its top, which is why the latest step comes first.
            lock (gate)
                return string.Join(Environment.NewLine, undoStack.Select(s => s.Description));
        }

        /// <summary>The descriptions of the redo steps, latest first, one a line.</summary>
        public static string GetRedoStack()
        {
            lock (gate)
                return string.Join(Environment.NewLine, redoStack.Select(s => s.Description));
        }

        static void RaiseChanged()
        {
            // Both names are raised on every call, whether or not either value actually changed.
            PropertyChanged?.Invoke("CanUndo");
            PropertyChanged?.Invoke("CanRedo");
            Changed?.Invoke();
        }
    }
}
