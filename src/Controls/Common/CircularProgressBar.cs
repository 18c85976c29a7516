/*
 * Draws a progress ring by hand in OnRender: a faint full circle as the track, then a grey arc
 * from twelve o'clock clockwise covering Percentage of the circle, redrawn whenever Percentage
 * changes.
 */
using System;
using System.Windows;
using System.Windows.Media;

namespace Drabera.Controls.Common
{
    /// <summary>
    /// A ring that fills clockwise from the top as Percentage goes from 0 to 100.
    /// </summary>
    public class CircularProgressBar : FrameworkElement
    {
        public static readonly DependencyProperty PercentageProperty = DependencyProperty.Register(
            "Percentage", typeof(double), typeof(CircularProgressBar), new FrameworkPropertyMetadata(0.0, FrameworkPropertyMetadataOptions.AffectsRender));

        public double Percentage
        {
            get { return (double)GetValue(PercentageProperty); }
            set { SetValue(PercentageProperty, value); }
        }

        protected override void OnRender(DrawingContext dc)
        {
            double size = Math.Min(ActualWidth, ActualHeight);
            // The stroke is an eighth of the smaller side, and the radius reaches the stroke's
            // middle so the ring fits inside; 80 wide gives thickness 10 and radius 35.
            double thickness = size / 8;
            double radius = (size - thickness) / 2;
            if (radius <= 0) return;

            var center = new Point(ActualWidth / 2, ActualHeight / 2);
            // Grey shows on both the dark ad box and the user's expression colour.
            var pen = new Pen(Brushes.Gray, thickness);
            dc.DrawEllipse(null, new Pen(new SolidColorBrush(Color.FromArgb(0x40, 0x80, 0x80, 0x80)), thickness), center, radius, radius);

            // Values outside 0 to 100 draw as an empty or a full ring.
            double percentage = Math.Max(0, Math.Min(100, Percentage));
            // A complete circle is drawn as an ellipse, since an arc ending where it starts draws
            // nothing.
            if (percentage >= 100)
            {
                dc.DrawEllipse(null, pen, center, radius, radius);
            }
            else if (percentage > 0)
            {
                // Angle runs clockwise from the top; 25 gives π/2, so the end lands at the
                // right-hand point.
                double angle = percentage / 100 * 2 * Math.PI;
                var end = new Point(center.X + radius * Math.Sin(angle), center.Y - radius * Math.Cos(angle));
                // The large-arc flag past 50 keeps the long way round; without it 75 would draw a
                // quarter.
                var arc = new ArcSegment(end, new Size(radius, radius), 0, percentage > 50, SweepDirection.Clockwise, true);
                var figure = new PathFigure(new Point(center.X, center.Y - radius), new[] { arc }, false);
                dc.DrawGeometry(null, pen, new PathGeometry(new[] { figure }));
            }
        }
    }
}
