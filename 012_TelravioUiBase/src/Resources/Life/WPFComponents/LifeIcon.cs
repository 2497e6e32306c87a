/*
 * A WPF control that draws a Geometry in its own OnRender. Data, Pen and Fill are registered as
 * dependency properties flagged AffectsRender, so a change to any of them redraws. The shape is
 * scaled uniformly to fit the control and moved to its top-left corner.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Telravio.Ui.Base.Resources.Life.WPFComponents;

/// <summary>
/// Draws one icon shape: the geometry in <see cref="Data"/>, stroked with <see cref="Pen"/> and
/// filled with <see cref="Fill"/>, scaled to the control's size.
/// </summary>
public class LifeIcon : Control
{
	public static readonly DependencyProperty DataProperty = DependencyProperty.Register("Data", typeof(Geometry), typeof(LifeIcon), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsRender));

	public static readonly DependencyProperty PenProperty = DependencyProperty.Register("Pen", typeof(Pen), typeof(LifeIcon), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsRender));

	public static readonly DependencyProperty FillProperty = DependencyProperty.Register("Fill", typeof(Brush), typeof(LifeIcon), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsRender));

	public Geometry Data
	{
		get { return (Geometry)GetValue(DataProperty); }
		set { SetValue(DataProperty, value); }
	}

	public Pen Pen
	{
		get { return (Pen)GetValue(PenProperty); }
		set { SetValue(PenProperty, value); }
	}

	public Brush Fill
	{
		get { return (Brush)GetValue(FillProperty); }
		set { SetValue(FillProperty, value); }
	}

	protected override void OnRender(DrawingContext drawingContext)
	{
		Geometry data = Data;
		// Nothing is drawn for a missing or empty geometry or for a control not yet laid out.
		if (data == null || data.Bounds.IsEmpty || ActualWidth <= 0 || ActualHeight <= 0)
		{
			return;
		}
		Rect bounds = data.Bounds;
		// Taking the smaller ratio keeps the aspect ratio, and Max(..., 1) avoids dividing by zero
		// for a flat shape such as a straight line. Bounds of 20 by 10 at (5,5) in a 40-by-40
		// control give a scale of 2, and the shape is drawn 40 by 20 from the origin.
		double scale = System.Math.Min(ActualWidth / System.Math.Max(bounds.Width, 1), ActualHeight / System.Math.Max(bounds.Height, 1));
		drawingContext.PushTransform(new ScaleTransform(scale, scale));
		// Pushed after the scale, this translation is applied to the geometry first, so the offset
		// is removed in geometry units before scaling.
		drawingContext.PushTransform(new TranslateTransform(-bounds.X, -bounds.Y));
		drawingContext.DrawGeometry(Fill, Pen, data);
		// Each Pop undoes one of the two pushes.
		drawingContext.Pop();
		drawingContext.Pop();
	}
}
