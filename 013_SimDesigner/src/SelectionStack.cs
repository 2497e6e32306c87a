using System.Collections.Generic;
using SimDesigner.ViewModels;

namespace SimDesigner
{
    /// <summary>
    /// The chain of selected view models, outermost first. Selecting an outer item starts a new
    /// chain; selecting an inner (child) item adds it to the chain after the items it is inside.
    /// </summary>
    public class SelectionStack
    {
        readonly List<ViewModelBase> stack = new List<ViewModelBase>();

        public IReadOnlyList<ViewModelBase> Items => stack;

        /// <summary>The innermost selected item, or null.</summary>
        public ViewModelBase Current => stack.Count == 0 ? null : stack[stack.Count - 1];

        public void AddOuter(ViewModelBase viewModel)
        {
            stack.Clear();
            stack.Add(viewModel);
        }

        public void AddInner(ViewModelBase viewModel)
        {
            stack.Remove(viewModel);
            stack.Add(viewModel);
        }

        public void Clear() => stack.Clear();
    }
}
