using System.Windows;
using System.Windows.Controls;
using Caliburn.Micro;

namespace SimDesigner
{
    /// <summary>
    /// Shows the view of whatever model is its DataContext: the view is located and bound when the
    /// DataContext is set. Used where a model is put into a window that has no view of its own.
    /// </summary>
    public class ViewWrapper : ContentControl
    {
        public ViewWrapper()
        {
            DataContextChanged += (s, e) => ShowViewFor(e.NewValue);
        }

        void ShowViewFor(object model)
        {
            if (model == null)
            {
                Content = null;
                return;
            }
            var view = ViewLocator.LocateForModel(model, this, null);
            ViewModelBinder.Bind(model, view, null);
            Content = view;
        }
    }
}
