/*
 * Describes an edge that draws a string relative to the segment between two points, and carries
 * text settings and a draw-gravity setting on top of the base edge data. SetDefault, the
 * Write/Read pair, CopyMember/Clone and the Equals chain each handle the base part first and then
 * these two parameters. The byte layout is therefore the base data, version 1, the text parameter
 * and then the gravity parameter. The static CalcMeasureString overloads do the layout maths: from
 * two points and a measured text size they return an outer rectangle with margins, an inner text
 * rectangle and the midpoint of the points.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using WelmeRex.StdLib.BaseUtil;
using WelmeRex.StdLib.ExIOs;
using WelmeRex.DrawUtil.DrawParameters;
using WelmeRex.DrawUtil.GdiUtils;
using WelmeRex.ShapeLib.VEShapeCommons;

namespace WelmeRex.ShapeLib.VEShapes {
/// <summary>
/// 「点（始点・終点）」から「高さ・幅」をもとに包囲矩形を求め
/// その包囲矩形への文字列の外接矩形を
/// 包囲矩形の中央線に垂直な線分上に配置する。
/// </summary>
    public class VEEdgeTextP2 : VEEdge, ITextParamHolder
        , IDrawGravityParamHolder
    {
        public VEEdgeTextP2(IEnumerable<string> idx, string id, IVEShape s) : base(idx, id, s) {}


        public VEEdgeTextP2 ( string id ) : base ( id ) {}
        public VEEdgeTextP2 ( ) {}


        public override int EdgeFeat { get { return (int)EEdge.FONTDRAWING; } }
        public VETextParameter               TextParam { get; set; }
        public DrawGravityParameter DrawGravityParam { get; set; }


        /// <summary>
        /// TextParam must be created before its Enclose and TextFormat members are set. The
        /// defaults here leave the text with no enclosure and turn on IsNoWrap and IsNoClip.
        /// </summary>
        public override void SetDefault ( ) {
            base.SetDefault ( );
            TextParam = VETextParameter.CreateDefault();

            TextParam.Enclose = VETpEnclose.CreateNothing();
            TextParam.TextFormat.IsNoWrap = true;
            TextParam.TextFormat.IsNoClip = true;

            DrawGravityParam = new DrawGravityParameter();
                }


        public override void Write(BinaryWriter w) {
            base.Write(w);

            const int version = 1;
            w.Write ( version );

            TextParam        .Write ( w );
            DrawGravityParam .Write ( w );
                }

        /// <summary>
        /// Reads in the same order that Write emits: the base data, then a version that must be 1
        /// (any other value raises VerException), then both parameters, each replaced by a freshly
        /// created instance.
        /// </summary>
        public override void Read ( BinaryReader r ) {
            base.Read ( r );

            int version = r.ReadInt32 ( );
            if ( version != 1 ) throw new VerException ( typeof ( VEEdgeTextP2 ) );

            TextParam        = VETextParameter.ReadCreate ( r );
            DrawGravityParam = DrawGravityParameter.ReadCreate ( r );
                }
        public static VEEdgeTextP2 ReadCreate ( BinaryReader r ) {
            VEEdgeTextP2 ret = new VEEdgeTextP2();
            ret.Read ( r );
            return ret;
                   }


        /// <summary>
        /// Copies nothing and returns false unless src is this type. The two parameters are cloned
        /// rather than shared, so later edits to one edge's text or gravity settings do not reach
        /// the other edge.
        /// </summary>
        public override bool CopyMember ( object src ) {
            if ( ! ( src is VEEdgeTextP2 ) ) return false;
            VEEdgeTextP2 s = (VEEdgeTextP2) src;

            base.CopyMember(src);
            TextParam = (VETextParameter) s.TextParam.Clone ( );
            DrawGravityParam = (DrawGravityParameter) s.DrawGravityParam.Clone ( );

            return true;
                }

        public override object Clone ( ) {
            // Starts from the id constructor given a null id rather than from the parameterless
            // one; everything else is filled in by CopyMember.
            VEEdgeTextP2 ret = new VEEdgeTextP2((string) null);
            ret.CopyMember ( this );
            return ret;
                   }


        /// <summary>
        /// Only the base part feeds the hash, so edges that differ only in text or gravity settings
        /// share a hash code; Equals still tells them apart.
        /// </summary>
        public override int GetHashCode() {
            return base.GetHashCode ( );
                   }

        /// <summary>
        /// Requires the exact same runtime type, so an instance of a subclass never equals a plain
        /// VEEdgeTextP2, even when all shared fields match.
        /// </summary>
        public override bool Equals ( object obj ) {
            if ( obj == null || GetType() != obj.GetType() ) return false;
            return equals_impl ( obj );
                 }
        protected override bool equals_impl ( object obj ) {
            if ( ! ( obj is VEEdgeTextP2 ) ) return false;
            if ( ! base.equals_impl ( obj ) ) return false;

            VEEdgeTextP2 t = (VEEdgeTextP2) obj;

            // Object.Equals treats two null parameters as equal and a single null as unequal,
            // before it calls the parameter's own Equals.
            if ( ! Object.Equals ( this.TextParam, t.TextParam ) ) return false;
            if ( ! Object.Equals ( this.DrawGravityParam, t.DrawGravityParam ) ) return false;

            return true;
                }


        /// <summary>
        /// Lays out text of measured size szf around the midpoint of sp and ep. Both returned
        /// rectangle locations are offsets from that midpoint, not absolute points. Along the run
        /// direction (X when horizontal, Y when isVertical), Near and Far place the box against an
        /// end lying the half-distance away, and Center centres it. Across the run, Near puts the
        /// box after the midpoint, Far puts it before the midpoint, and Center straddles it. Only
        /// the distance between the points is used, not their direction, and txt is not read.
        /// </summary>
        public static Pack3<Rectangle, Rectangle, PointF> CalcMeasureString (
              SizeF szf
            , StringFormat sf
            , Margins m
            , Point sp
            , Point ep
            , string txt
            , bool isVertical
            ) {
            // Worked case: sp (0,0) and ep (60,80) give halves of 30 and 40, a core of (30,40)
            // and, below, a radius of 50.
            float half_dx = (ep.X - sp.X)/2.0f;
            float half_dy = (ep.Y - sp.Y)/2.0f;
            PointF core = new PointF ( sp.X + half_dx, sp.Y + half_dy );
            // These rounded halves, not the exact ones, feed the radius used by Near and Far along
            // the run direction.
            int halfx = (int) Math.Round ( half_dx );
            int halfy = (int) Math.Round ( half_dy );
            // The measured size is rounded up, so 20.3 by 10 becomes 21 by 10 and the text box
            // never comes out smaller than measured.
            Size sz = new Size ( (int) Math.Ceiling ( szf.Width ), (int) Math.Ceiling ( szf.Height ) );

               Point margin = new Point ( 0, 0 );
                Point gap = new Point ( 0, 0 );
            // A null margin is treated as zero on all four sides.
            if ( m == null ) m = new Margins ( 0, 0, 0, 0 );

            if ( ! isVertical ) {
                switch ( sf.Alignment ) {
                case StringAlignment.Near:
                    int radiushor = (int) Math.Round ( Math.Sqrt ( Math.Pow ( halfx, 2.0 ) + Math.Pow ( halfy, 2.0 ) ) );
                    // The outer box starts radius pixels before the midpoint, and the inner box
                    // starts m.Left pixels further on.
                    gap.X = - radiushor;
                    margin.X = gap.X + m.Left;
                    break;
                case StringAlignment.Far:
                    int fradiushor = (int) Math.Round ( Math.Sqrt ( Math.Pow ( halfx, 2.0 ) + Math.Pow ( halfy, 2.0 ) ) );
                    // The outer box ends exactly radius pixels after the midpoint. With radius 50,
                    // text width 21, a left margin of 2 and a right margin of 3: gap.X = 50 - 26 =
                    // 24 and margin.X = 50 - 24 = 26, so the text ends at 47, which is 3 short of
                    // the end.
                    gap.X = fradiushor - (sz.Width + m.Left + m.Right);
                    margin.X = fradiushor - (sz.Width + m.Right);
                    break;
                default:
                    // Integer halving truncates, so with an odd width the extra pixel falls on the
                    // right of the midpoint: width 21 spans -10 to 11.
                    gap.X = - (sz.Width/2+m.Left);
                    margin.X = - (sz.Width/2);
                    break;
                    }
                switch ( sf.LineAlignment ) {
                case StringAlignment.Near:
                    // Near puts the top of the outer box on the midpoint line and the text m.Top
                    // below it. Far, with height 10 and top and bottom margins of 4 and 5, gives
                    // gap.Y = -19, so the box ends on the line.
                    gap.Y = 0;
                    margin.Y = m.Top;
                    break;
                case StringAlignment.Far:
                    gap.Y = - (m.Top + sz.Height + m.Bottom);
                    margin.Y = - (sz.Height + m.Bottom);
                    break;
                default:
                    gap.Y = -(sz.Height/2+m.Top);
                    margin.Y = -(sz.Height/2);
                    break;
                    }
                }
            else {
                // Vertical text swaps the roles: LineAlignment now measures along Y against the
                // radius, and Alignment places the box across the run.
                switch ( sf.LineAlignment ) {
                case StringAlignment.Near:
                    int radiusver = (int) Math.Round ( Math.Sqrt ( Math.Pow ( halfx, 2.0 ) + Math.Pow ( halfy, 2.0 ) ) );
                    gap.Y = - radiusver;
                    margin.Y = gap.Y + m.Top;
                    break;
                case StringAlignment.Far:
                    int fradiusver = (int) Math.Round ( Math.Sqrt ( Math.Pow ( halfx, 2.0 ) + Math.Pow ( halfy, 2.0 ) ) );
                    gap.Y = fradiusver - (sz.Height + m.Top + m.Bottom);
                    margin.Y = fradiusver - (sz.Height + m.Bottom);
                    break;
                default:
                    gap.Y = -(sz.Height/2+m.Top);
                    margin.Y = -sz.Height/2;
                    break;
                    }
                switch ( sf.Alignment ) {
                case StringAlignment.Near:
                    gap.X = 0 ;
                    margin.X = m.Left;
                    break;
                case StringAlignment.Far:
                    gap.X = - (m.Left + sz.Width + m.Right);
                    margin.X = - (sz.Width+m.Right);
                    break;
                default:
                    gap.X = - (sz.Width/2+m.Left);
                    margin.X = - (sz.Width/2);
                    break;
                    }
                   }
            // The outer size is the text size plus the margins on each side, and the inner
            // rectangle keeps the bare text size.
            var gap_margin = new Rectangle ( gap, new Size ( sz.Width + m.Left + m.Right, sz.Height + m.Top + m.Bottom ) );
            var inner_margin = new Rectangle ( margin, sz );
            return new Pack3<Rectangle, Rectangle, PointF> ( gap_margin, inner_margin, core );
            }

        /// <summary>
        /// Same layout, but driven by StringFormatParameter, which adds Justify; the txt argument
        /// is not read here.
        /// </summary>
        public static Pack3<Rectangle, Rectangle, PointF> CalcMeasureString (
              SizeF szf
            , StringFormatParameter sfp
            , Margins m
            , Point sp
            , Point ep
            , string txt
            ) {
            // Gives the same offsets-from-midpoint result as the StringAlignment overload, but the
            // orientation comes from sfp.Vertically, and the run direction also supports Justify,
            // which returns early.
            float half_dx = (ep.X - sp.X)/2.0f;
            float half_dy = (ep.Y - sp.Y)/2.0f;
            var core = new PointF ( sp.X + half_dx, sp.Y + half_dy );
            Size sz = new Size ( (int) Math.Ceiling ( szf.Width ), (int) Math.Ceiling ( szf.Height ) );

               Point margin = new Point ( 0, 0 );
                Point gap = new Point ( 0, 0 );
            if ( m == null ) m = new Margins ( 0, 0, 0, 0 );


            double horizontal_distance = ( (ep.X - sp.X)/2.0 );
            double vertical_distance   = ( (ep.Y - sp.Y)/2.0 );
            // pointdistance is the half distance rounded only once. Halves of 1.5 and 1.5 give 2
            // here but 3 in the other overload, which rounds each half first.
            int pointdistance = (int) Math.Round ( Math.Sqrt ( Math.Pow ( horizontal_distance, 2.0 ) + Math.Pow ( vertical_distance, 2.0 ) ) );


            if ( !sfp.Vertically ) {
                   // Across a horizontal run, a Justify line alignment has no case of its own and
                   // is handled like Center.
                   switch ( sfp.LineAlignment ) {
                case StringFormatParameter.Alignments.Near:
                    gap.Y = 0;
                       margin.Y = m.Top;
                    break;
                case StringFormatParameter.Alignments.Far:
                    gap.Y = - (m.Top + sz.Height + m.Bottom);
                       margin.Y = - (sz.Height + m.Bottom);
                    break;
                default: // Center
                    gap.Y = - (sz.Height / 2 + m.Top);
                       margin.Y = - (sz.Height / 2);
                    break;
                    }
                   switch ( sfp.Alignment ) {
                case StringFormatParameter.Alignments.Near:
                    gap.X = - pointdistance;
                       margin.X = gap.X + m.Left;
                    break;
                case StringFormatParameter.Alignments.Far:
                    gap.X = pointdistance - (sz.Width + m.Left + m.Right);
                       margin.X = pointdistance - (sz.Width + m.Right);
                    break;
                // Justify fills the whole length from one end to the other: distance 50 gives an
                // outer width of 100, and the inner width is 100 minus the left and right margins,
                // which goes negative when the margins are wider.
                case StringFormatParameter.Alignments.Justify:
                    gap.X = - pointdistance;
                       margin.X = - pointdistance + m.Left;
                    var fgap_margin = new Rectangle ( gap, new Size ( pointdistance*2, sz.Height + m.Top + m.Bottom ) );
                    var finner_margin = new Rectangle ( margin, new Size ( pointdistance*2 - (m.Left + m.Right), sz.Height ) );
                    return new Pack3<Rectangle, Rectangle, PointF> ( fgap_margin, finner_margin, core );
                default: // Center
                    gap.X = - (sz.Width / 2 + m.Left);
                       margin.X = - (sz.Width / 2);
                    break;
                    }
                   }
            else {
                   // Across a vertical run, a Justify alignment has no case of its own and is
                   // handled like Center.
                   switch ( sfp.Alignment ) {
                case StringFormatParameter.Alignments.Near:
                    gap.X = 0;
                       margin.X = m.Left;
                    break;
                case StringFormatParameter.Alignments.Far:
                    gap.X = - (m.Left + sz.Width + m.Right);
                       margin.X = - (sz.Width + m.Right);
                    break;
                default: // Center
                    gap.X = - (sz.Width / 2 + m.Left);
                       margin.X = - (sz.Width / 2);
                    break;
                    }
                // Along a vertical run, Near and Far anchor the box to the ends at -pointdistance
                // and +pointdistance on Y.
                switch ( sfp.LineAlignment ) {
                case StringFormatParameter.Alignments.Near:
                    gap.Y = - pointdistance;
                       margin.Y = gap.Y + m.Top;
                    break;
                case StringFormatParameter.Alignments.Far:
                    gap.Y = pointdistance - (sz.Height + m.Top + m.Bottom);
                    margin.Y = pointdistance - (sz.Height + m.Bottom);
                    break;
                // Vertical Justify: the same rule applied to height, using the top and bottom
                // margins.
                case StringFormatParameter.Alignments.Justify:
                    gap.Y = - pointdistance;
                    margin.Y = - pointdistance + m.Top;
                    var fgap_margin = new Rectangle ( gap, new Size ( sz.Width + m.Left + m.Right, pointdistance*2 ) );
                    var finner_margin = new Rectangle ( margin, new Size ( sz.Width, pointdistance*2 - (m.Top + m.Bottom) ) );
                    return new Pack3<Rectangle, Rectangle, PointF> ( fgap_margin, finner_margin, core );
                default: // Center
                    gap.Y = - (sz.Height/2+m.Top);
                    margin.Y = - sz.Height/2;
                    break;
                    }
                }
            // Every case except Justify reaches this point; Justify returns its own stretched
            // rectangles.
            var gap_margin = new Rectangle ( gap, new Size ( sz.Width + m.Left + m.Right, sz.Height + m.Top + m.Bottom ) );
            var inner_margin = new Rectangle ( margin, sz );
            return new Pack3<Rectangle, Rectangle, PointF> ( gap_margin, inner_margin, core );
           }
        }
}
