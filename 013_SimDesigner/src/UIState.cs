/*
 * Holds view state that is shared with the UI through property-change notifications: a nested wait
 * cursor, a full-view flag and an image zoom scale. SetWaitState shows the wait cursor, then puts
 * back the earlier cursor 200 ms after the last pending call. Scale is clamped to 0.2..2.
 */
using Caliburn.Micro;
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;

namespace SimDesigner
{
  public class UIState : PropertyChangedBase
  {
    public Dispatcher Dispatcher { get { return Application.Current.MainWindow.Dispatcher; } }
    //============
    // Cursor/Waiting
    int _waitCount;
    Cursor _waitPreviousCursor;
     public void SetWaitState()
     {
      if (Application.Current.MainWindow == null)
        return;

      // The earlier cursor is saved only when the count rises from zero, so overlapping calls
      // restore the original cursor rather than the wait cursor.
      if (_waitCount++ == 0)
        _waitPreviousCursor = Mouse.OverrideCursor;

      Mouse.OverrideCursor = Cursors.Wait;
      // Each call starts its own timer, which stops on its first tick; two calls 50 ms apart keep
      // the wait cursor until the second timer fires.
      DispatcherTimer timer = new DispatcherTimer();
      timer.Interval = TimeSpan.FromMilliseconds(200);
      timer.Tick += new EventHandler(delegate (object sender, EventArgs args)
      {
        timer.Stop();
        if (--_waitCount == 0)
          Mouse.OverrideCursor = _waitPreviousCursor;
      });
      timer.Start();
    }

    // Fullview/normal view
    bool isFullView = true;
    public event Action ResetZoom;
    
    public bool IsFullView
    {
      get { return isFullView; }
      set
      {
        if (isFullView == value)
          return;
        isFullView = value;
        NotifyOfPropertyChange(() => IsFullView);
        
      }
    }

    // Image Zoom
    const double ScalePerStep = 0.1;
    const double DefaultScale = 1;
    public double MaxScale { get { return 2; } }
    public double MinScale { get { return 0.2; } }
    public void ScaleUp() { Scale *= (1 + ScalePerStep); }
    public void ScaleDown() { Scale *= (1 - ScalePerStep); }
    public void PerformResetZoom()
    {
      Scale = 1;
      // ResetZoom is raised only from here, after Scale is back at 1.
      if (ResetZoom != null)
        ResetZoom();
    }
    double scale = DefaultScale;
    public double Scale
    {
      get { return scale; }
      set
      {
        if (scale == value)
          return;
        scale = value;
        // Clamping comes after the equality check and assignment, so ScaleUp at 2 computes 2.2 and
        // stores 2 again.
        if (scale > MaxScale)
          scale = MaxScale;
        else if (scale < MinScale)
          scale = MinScale;
        NotifyOfPropertyChange(() => Scale);
      }
    }
  }
}
