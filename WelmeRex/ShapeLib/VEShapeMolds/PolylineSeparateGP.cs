/*
 * Turns a polyline into one widened outline path per segment, so each segment's stroked area
 * stands alone, and disposes those paths. GPList stays null until Create runs.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Collections.Generic;


namespace WelmeRex.ShapeLib.VEShapeMolds {

    public class PolylineSeparateGP: IDisposable {
        protected List<GraphicsPath> gp_lst;

        public PolylineSeparateGP() {


        }
        public List<GraphicsPath> GPList {
            get { return gp_lst; }

        }
        public void Create(Point[] pts, Pen p) {
            // Four points give three segments.
            var nSegments = pts.Length - 1;
            gp_lst = new List<GraphicsPath>(nSegments);
            for(var i = 0; i < nSegments; i++) {
                var pt1 = pts[i];
                var pt2 = pts[i + 1];
                var gp = new GraphicsPath();
                gp.AddLine(pt1, pt2);
                // Widen turns the bare line into the outline the pen would stroke.
                gp.Widen(p);
                gp_lst.Add(gp);

            }
		}
        public void Dispose() {
			if(gp_lst != null) {
                foreach (var item in gp_lst) {
                    item.Dispose();
                }
                gp_lst.Clear();
            }
		}

	}
	
	
}
