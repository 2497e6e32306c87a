/*
 * Declares two small contracts: one for an item that exposes an edit action and its label, and one
 * for applying a Graphviz layout.
 */
using Caliburn.Micro;
using SimDesigner.Controls;
using SimDesigner.DataModels;
using SimDesigner.Resources;
using SimDesigner.ViewModels;

namespace SimDesigner.Toolbar
{
    public interface IEdit
    {
        string EditText { get; }
        void Edit();
    }

    public interface ILayout
    {
        void ApplyLayout(GraphvizTypeEnum type, bool arrangeConnections);
    }
}
