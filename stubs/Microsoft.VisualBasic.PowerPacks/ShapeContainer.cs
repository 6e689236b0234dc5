// Stand-in for the Visual Basic PowerPacks shapes: only the members that CuteProxyClient calls.
// The container is a control that draws its line shapes.
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Microsoft.VisualBasic.PowerPacks
{
    public abstract class Shape
    {
        public string Name { get; set; }

        internal abstract void Draw(Graphics graphics);
    }

    public class LineShape : Shape
    {
        public int X1 { get; set; }
        public int Y1 { get; set; }
        public int X2 { get; set; }
        public int Y2 { get; set; }

        internal override void Draw(Graphics graphics)
        {
            graphics.DrawLine(SystemPens.WindowText, X1, Y1, X2, Y2);
        }
    }

    public class ShapeContainer : Control
    {
        private readonly List<Shape> _shapes = new List<Shape>();

        public List<Shape> Shapes
        {
            get { return _shapes; }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            foreach (Shape shape in _shapes)
            {
                shape.Draw(e.Graphics);
            }
        }
    }
}
