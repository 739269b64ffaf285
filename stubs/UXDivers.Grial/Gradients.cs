// Stand-in for the Grial UI kit's gradient descriptions: plain data objects.
using System.Collections.Generic;
using Xamarin.Forms;

namespace UXDivers.Grial
{
    [ContentProperty(nameof(Colors))]
    public abstract class Gradient
    {
        public IList<GradientColor> Colors { get; } = new List<GradientColor>();
    }

    public class LinearGradient : Gradient
    {
        public double Angle { get; set; }
    }

    public class RadialGradient : Gradient
    {
        public double Radius { get; set; }

        public RadiusType RadiusType { get; set; }

        public double CenterX { get; set; }

        public double CenterY { get; set; }
    }

    public class GradientColor
    {
        public Color Color { get; set; }

        public double Position { get; set; }

        public double Opacity { get; set; } = 1;
    }
}
