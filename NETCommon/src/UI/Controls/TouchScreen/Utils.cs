/*
 * Builds rounded-rectangle outlines, as a GraphicsPath or a Region made from one, for the
 * touch-screen controls. The outline is four quarter-circle arcs joined by straight edges and then
 * closed. The radius argument is the width and height of each corner arc's bounding box, so the
 * visible corner radius is half of it. For example, with r = (0,0,100,50) and radius 16, the
 * top-left arc sits in the box (0,0,16,16) and the top edge runs from x=8 to x=92.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

namespace NETCommon.UI.Controls.TouchScreen
{
    public static class Utils
    {
        /// <summary>
        /// This is one static value shared by every caller, so setting DefaultRadius changes all
        /// later calls of the overloads that take no radius.
        /// </summary>
        static int defRad = 16;
        public static int DefaultRadius
        {
            get { return defRad; }
            set { defRad = value; }
        }
        public static Region CreateRoundRect(Rectangle r,int ra)
        {
            return new Region(CreateRoundPath(r,ra));
        }
        public static Region CreateRoundRect(Rectangle r)
        {
            return new Region(CreateRoundPath(r, Utils.defRad));
        }
        public static GraphicsPath CreateRoundPath(Rectangle r)
        {
            return CreateRoundPath(r,Utils.defRad);
        }
        public static GraphicsPath CreateRoundPath(Rectangle r, int radius)
        {
            GraphicsPath gp = new GraphicsPath();
            
            //Top Left
            gp.AddArc(r.Left, r.Top, radius, radius, 180, 90);

            //Top Right
            gp.AddLine(r.Left + radius / 2, r.Top, r.Right - radius / 2, r.Top);
            gp.AddArc(r.Right-radius, r.Top, radius, radius, 270, 90);

            //Bottom Right
            gp.AddLine(r.Right, r.Top+radius/2, r.Right, r.Bottom-radius/2);
            gp.AddArc(r.Right - radius, r.Bottom - radius, radius, radius, 0, 90);

            //Bottom Left
            gp.AddLine(r.Left + radius / 2, r.Bottom, r.Right - radius / 2, r.Bottom);
            gp.AddArc(r.Left, r.Bottom-radius, radius, radius, 90, 90);

            gp.AddLine(r.Left, r.Top + radius / 2, r.Left, r.Bottom - radius / 2);
            gp.CloseFigure();

            return gp;
        }
    }
}
