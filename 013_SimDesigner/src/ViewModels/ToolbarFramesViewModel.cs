/*
 * Drives the frames ribbon group. The LayoutModel setter maps a layout choice to a Graphviz engine
 * and a connection flag, then applies the layout to the shell's frames view model. Auto-arrange
 * and the default-layout command both go through that setter. Zoom commands toggle shared UI state
 * and refresh the label that depends on it.
 */
using Caliburn.Micro;
using SimDesigner.Controls;
using System.Collections.Generic;
using System.ComponentModel.Composition;

namespace SimDesigner.ViewModels
{
  [Export]
  public class ToolbarFramesViewModel : PropertyChangedBase
  {
    public enum LayoutMethodEnum
    {
      Dot,
      Dot_NoCon,
      Neato,
      Neato_NoCon,
      Sfdp,
      Sfdp_NoCon
    }

    /// <summary>
    /// The field starts at the first enum member, Dot, so LayoutDefault before any choice applies a
    /// dot layout with connections.
    /// </summary>
    private ToolbarFramesViewModel.LayoutMethodEnum layoutModel;

    [ImportingConstructor]
    public ToolbarFramesViewModel()
    {
    }

    //==============================
    // Methods
    //==============================
    public void LayoutDefault()
    {
      // Assigning the current value back through the setter reruns the layout, because the setter
      // has no equality check.
      LayoutMethodEnum old = this.layoutModel;
      this.LayoutModel = old;
    }

    public void Layout(GraphvizTypeEnum type, bool arrangeConnections)
    {
      FramesViewModel vm = Globals.Shell.Frames;
      // No layout is applied when the shell has no frames view model.
      vm?.ApplyLayout(type, arrangeConnections);
    }

    public List<LayoutMethodEnum> MethodItems
    {
      get
      {
        // Lists the enum members built by Tools.GetNames, for the view's layout method picker.
        return SimDesigner.Tools.GetNames<LayoutMethodEnum>();
      }
    }

    public void ResetZoom()
    {
      Globals.UIState.PerformResetZoom();
    }

    // Toggle Zoom
    public void ToggleZoom()
    {
      Globals.UIState.IsFullView = !Globals.UIState.IsFullView;

      // ZoomText reads UIState, so it is re-announced by hand after the toggle.
      NotifyOfPropertyChange(() => this.ZoomText);
    }

    public string ZoomText
    {
      get
      {
        // Returns the FullView label while not in full view and the CollapsedView label otherwise.
        return !Globals.UIState.IsFullView ? Resources.Application.Toolbar_FullView : Resources.Application.Toolbar_CollapsedView;
      }
    }


    public void AutoArrange()
    {
      // This runs the setter, so it lays out with dot and arranges connections.
      LayoutModel = LayoutMethodEnum.Dot;
    }

    public LayoutMethodEnum LayoutModel
    {
      get
      {
        return layoutModel;
      }
      set
      {
        layoutModel = value;
        // Dot with connections is the fallback for any value not matched below. For example,
        // Neato_NoCon maps to neato with arrangeConnections false.
        GraphvizTypeEnum type = GraphvizTypeEnum.dot;
        bool arrangeConnections = true;

        if (layoutModel == LayoutMethodEnum.Dot)
        {
          type = GraphvizTypeEnum.dot;
          arrangeConnections = true;
        }
        else if (layoutModel == LayoutMethodEnum.Dot_NoCon)
        {
          type = GraphvizTypeEnum.dot;
          arrangeConnections = false;
        }
        else if (layoutModel == LayoutMethodEnum.Neato)
        {
          type = GraphvizTypeEnum.neato;
          arrangeConnections = true;
        }
        else if (layoutModel == LayoutMethodEnum.Neato_NoCon)
        {
          type = GraphvizTypeEnum.neato;
          arrangeConnections = false;
        }
        else if (layoutModel == LayoutMethodEnum.Sfdp)
        {
          type = GraphvizTypeEnum.sfdp;
          arrangeConnections = true;
        }
        else if (layoutModel == LayoutMethodEnum.Sfdp_NoCon)
        {
          type = GraphvizTypeEnum.sfdp;
          arrangeConnections = false;
        }

        this.Layout(type, arrangeConnections);

        // The notification is raised after the layout is applied, even when the value did not
        // change.
        NotifyOfPropertyChange(() => this.LayoutModel);
      }
    }


    public bool RefreshIt
    {
      get { return true; }
      set { NotifyOfPropertyChange("RefreshIt"); }
    }
  }
}
