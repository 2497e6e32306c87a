/*
 * Holds the lifecycle choices offered for frames, each with a value, a colour and a name, and
 * records which choice each frame has. Values stay contiguous from 0: a new item gets the next
 * value, and a removal shifts higher values down. Moving a frame from one choice to another raises
 * ChangeLifeCycle with the positions of the old and new choices in Items.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.CompilerServices;

namespace SimDesigner.ViewModels
{
    public class LifeCycleSelector
    {
        /// <summary>
        /// Maps each frame to its choice. Entries are set through the indexer and dropped by Remove
        /// or by assigning null.
        /// </summary>
        private Dictionary<FrameViewModel, ISelectable<int>> list = new Dictionary<FrameViewModel, ISelectable<int>>();
        private ObservableCollection<ISelectable<int>> items = new ObservableCollection<ISelectable<int>>();

        public LifeCycleSelector()
        {

        }
        public event Action<FrameViewModel, int, int> ChangeLifeCycle;

        public void Clear()
        {
            list.Clear();
            items.Clear();
            // Also drops every ChangeLifeCycle subscriber.
            ChangeLifeCycle = null;
        }

        public int AddNewItem(string displayName, int lifeCycleColor = -1)
        {

            // Values 0, 1, 2 give a new value of 3. With no colour passed, the value doubles as
            // the colour index.
            int newItemVal = (items.Count > 0) ? items.Max(l => l.Value) + 1 : 0;
            items.Add(new Selectable<int>(newItemVal, lifeCycleColor == -1 ? newItemVal : lifeCycleColor, displayName));
            return newItemVal;
        }
        public void RemoveItem(ISelectable<int> item)
        {
            if (items.Contains(item))
            {
                int selected = item.Value;
                Items.Remove(item);

                // Removing value 1 from 0, 1, 2 leaves 0, 1.
                Items.Where(i => i.Value > selected).ToList().ForEach(i => items[items.IndexOf(i)].Value--);
            }
        }

        public ObservableCollection<ISelectable<int>> Items
        {
            get { return items; }
        }
        public ISelectable<int> this[FrameViewModel item]
        {
            get
            {
                list.TryGetValue(item, out ISelectable<int> selected);
                return selected;
            }
            set
            {
                // A frame's first assignment only stores the value and raises no event. Later
                // assignments raise the event, unless the value is null, which removes the
                // mapping.
                if (list.TryGetValue(item, out ISelectable<int> oldValue))
                {
                    if (value == null)
                    {
                        list.Remove(item);
                    }
                    else
                    {
                        int oldIndex = -1, newIndex = -1;
                        for (int i = 0; i < items.Count(); i++)
                        {
                            // Positions stay -1 when not found. Because of the else-if, assigning
                            // the same value again gives a newIndex of -1.
                            if (items[i].Value == oldValue.Value) oldIndex = i;
                            else if (items[i].Value == value.Value) newIndex = i;
                        }
                        list[item] = value;
                        ChangeLifeCycle?.Invoke(item, oldIndex, newIndex);
                    }
                }
                else
                {
                    list[item] = value;
                }
            }
        }

        public void Remove(FrameViewModel frame)
        {
            list.Remove(frame);
        }
    }
}
