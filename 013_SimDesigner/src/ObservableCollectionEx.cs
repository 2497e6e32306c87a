using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.ComponentModel;

namespace SimDesigner
{
    /// <summary>
    /// Extension to the ObservationCollection; used to include the methods AddRange, Move and Distinct.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class ObservableCollectionEx<T> : ObservableCollection<T>
    {
        #region Constructors
        /// <summary>
        /// Starts empty. Use the IEnumerable overload to copy an existing sequence.
        /// </summary>
        public ObservableCollectionEx()
            : base()
        {
        }

        public ObservableCollectionEx(IEnumerable<T> collection)
            : base(collection)
        {
        }

        // The static keyword deal is because the implicit operator cannot work on null references.
        public static bool IsNullOrEmpty(ICollection col)
        {
            return col == null || col.Count <= 0;
        }

        /// <summary>
        /// Copies the list's items into a new collection, so later changes to the List are not seen
        /// here.
        /// </summary>
        public static implicit operator ObservableCollectionEx<T>(List<T> value)
        {
            return new ObservableCollectionEx<T>(value);
        }

        #endregion

        public ObservableCollectionEx<T> Clone()
        {
            return new ObservableCollectionEx<T>(this);
        }

        public void AddRange(IEnumerable<T> list)
        {
            if (Items.IsReadOnly)
                InsertItem(0, list.First());

            InsertRange(Items.Count, list);
        }

        /// <summary>
        /// Items are written to the inner list directly, so no per-item CollectionChanged is
        /// raised. Listeners get one batch of notifications after the loop.
        /// </summary>
        public void InsertRange(int index, IEnumerable<T> list)
        {
            foreach (T cur in list)
                Items.Insert(index++, cur);

            OnPropertyChanged(new PropertyChangedEventArgs("Count"));
            // "Item[]" is the indexer name that WPF bindings listen to for element changes.
            OnPropertyChanged(new PropertyChangedEventArgs("Item[]"));
            // WPF collection views refuse an Add of several items, so listeners re-read the whole list.
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }

        /// <summary>
        /// The target index applies after the item is removed. Past the end appends, and negative
        /// clamps to 0. An item that is not in the collection gives IndexOf -1, and RemoveAt then
        /// throws. Listeners see a Remove followed by an Add, not a Move.
        /// </summary>
        public void Move(int index, T item)
        {
            int oldIndex = Items.IndexOf(item);
            RemoveAt(oldIndex);

            if (index > (Items.Count - 1))
            {
                base.Add(item);
            }
            else
            {
                if (index < 0)
                    index = 0;

                base.Insert(index, item);
            }
        }

        /// <summary>
        /// Moves an <paramref name="item"/> in this collection ahead/backwards the desired <paramref name="index"/> input relative to it's current position in the collection.
        /// </summary>
        public void MoveRelative(int index, T item)
        {
            // Example: the item at 2 with index -1 goes to 1. Targets outside the list are clamped
            // by Move.
            var result = Items.IndexOf(item);
            result += index;
            Move(result, item);
        }

        /// <summary>
        /// Returns a list of elements that have been distincted by <param name="property"/>.
        /// </summary>
        /// <param name="property"></param>
        /// <returns></returns>
        public IEnumerable<T> Distinct(Func<T, Object> property)
        {
            // The cache lives in the closure and filtering is lazy. Only the first item per key is
            // kept, in collection order. A second enumeration of the result finds every key cached
            // and yields nothing, so materialize it if it is needed twice.
            List<Object> cache = new List<Object>(Count);
            return this.Where(t =>
            {
                Object p = property(t);
                if (cache.Any(o => Object.Equals(o, p)))
                    return false;

                cache.Add(p);
                return true;
            });
        }

        public void Sort<TKey>(Func<T, TKey> keySelector)
        {
            InternalSort(Items.OrderBy(keySelector));
        }

        public void SortDescending<TKey>(Func<T, TKey> keySelector)
        {
            InternalSort(Items.OrderByDescending(keySelector));
        }

        /// <summary>
        /// Reversing a descending sort also reverses items with equal keys. With equal a1,a2 this
        /// gives a2,a1, while Sort keeps a1,a2.
        /// </summary>
        public void SortAscending<TKey>(Func<T, TKey> keySelector)
        {
            InternalSort(Items.OrderByDescending(keySelector).Reverse());
        }

        public void Sort<TKey>(Func<T, TKey> keySelector, IComparer<TKey> comparer)
        {
            InternalSort(Items.OrderBy(keySelector, comparer));
        }

        private void InternalSort(IEnumerable<T> sortedItems)
        {
            // The sort must be materialized first, because OrderBy reads Items lazily and the
            // moves below change Items.
            var sortedItemsList = sortedItems.ToList();

            foreach (var item in sortedItemsList)
            {
                base.Move(IndexOf(item), sortedItemsList.IndexOf(item));
            }
        }
    }
}
