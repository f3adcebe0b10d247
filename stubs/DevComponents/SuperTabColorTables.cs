// Stands in for DevComponents DotNetBar's SuperTab colour tables: the colours a designer gives a
// SuperTabControl's strip and its tabs (normal and selected), kept as set.
using System.Drawing;

namespace DevComponents.DotNetBar.Rendering
{
    public class SuperTabLinearGradientColorTable
    {
        public Color[] Colors { get; set; } = new Color[0];
        public int GradientAngle { get; set; } = 90;
    }

    public class SuperTabColorTable
    {
        public SuperTabLinearGradientColorTable Background { get; set; } = new SuperTabLinearGradientColorTable();
    }

    public class SuperTabItemStateColorTable
    {
        public SuperTabLinearGradientColorTable Background { get; set; } = new SuperTabLinearGradientColorTable();
        public Color Text { get; set; } = Color.Empty;
    }

    public class SuperTabColorStates
    {
        public SuperTabItemStateColorTable Normal { get; set; } = new SuperTabItemStateColorTable();
        public SuperTabItemStateColorTable Selected { get; set; } = new SuperTabItemStateColorTable();
    }

    public class SuperTabItemColorTable
    {
        public SuperTabColorStates Default { get; set; } = new SuperTabColorStates();
    }
}
