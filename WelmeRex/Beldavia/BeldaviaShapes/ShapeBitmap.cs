/*
 * Loads a bitmap shape template once from an embedded resource and hands out clones of it. Loading
 * checks the file header, skips the preamble, reads the shape record, copies it into a static
 * template and turns off frame drawing on its main edge. CreateShape then clones that template.
 * The lookups fetch the rectangle edge and its vertices by fixed IDs from the shape's
 * dictionaries. Write adds a version integer after the base data and Read consumes it, so the two
 * must change together.
 */
using System;
using System.IO;
using System.Drawing.Drawing2D;

using WelmeRex.Beldavia.BeldaviaCommons;
using WelmeRex.Beldavia.SolriTia;
using WelmeRex.StdLib.ExIOs;
using WelmeRex.ShapeLib.VEShapeCommons;
using WelmeRex.ShapeLib.VEShapeElements;
using WelmeRex.ShapeLib.VEShapes;
using System.Reflection;

namespace WelmeRex.Beldavia.BeldaviaShapes
{
    /// <summary>
    /// Bitmap shape built from an embedded template on a rectangle edge.
    /// </summary>
    public class ShapeBitmap : ShapeBase
    {
        /// <summary>
        /// Stays null until SetupShape runs; after that every CreateShape result is a clone of it,
        /// so any edit to it would show up in all later shapes.
        /// </summary>
        protected static ShapeBitmap shape_data = null;  // コピー元なので、他から初期化しないこと。CreateShapeを使用して初期化すること
        
        public const string vn_sp = "sp";
        public const string vn_ep = "ep";

        public const string vn_cp = "cp";
        public const string vn_lp = "lp";
        public const string vn_rp = "rp";
        public const string vn_tp = "tp";
        public const string vn_bp = "bp";

        public const string main_rect = "mrect";

        public ShapeBitmap() : base()
        {
        }

        public static ShapeBitmap CreateShape()
        {
            // SetupShape must come first, because shape_data is null until then and calling Clone
            // on it would throw.
            SetupShape();   // 共通部品の情報をロードして生成して、共通データを設定しておく

            return (ShapeBitmap)(shape_data.Clone());
        }

        /// <summary>
        /// Loads the template once from the embedded resource; later calls return at once.
        /// </summary>
        public static void SetupShape()
        {
            if (shape_data != null)
            {
                return;
            }

            BinaryReader r_shp = new BinaryReader(Assembly.GetExecutingAssembly().GetManifestResourceStream(@"WelmeRex.Beldavia.BeldaviaShapes.bitmap.shp"));

            ShapeEditorFileHeader header = new ShapeEditorFileHeader();

            // A failed header read or a result other than Success throws before shape_data is
            // assigned, so it stays null and the next call tries loading again.
            if (!header.ReadHeader(r_shp))
            {
                throw new Exception("コモンシェイプがリソースから読み込めません");
            }
            if (header.GetResult() != CustomFileHeader.ReadHeaderResult.Success)
            {
                throw new Exception("コモンシェイプがリソースから読み込めません");
            }

            // Skips a string, an integer and a rectangle that come before the shape record in the
            // resource file.
            NullSerialize.ReadString(r_shp);
            r_shp.ReadInt32();
            DrawingSerialize.ReadRectangle(r_shp);

            // The record is read as a generic shape and then copied with CopyResource onto a new
            // ShapeBitmap, so the template has this class's type.
            VEShape shape_def = VEIShape.ReadCreate(r_shp);

            shape_data = new ShapeBitmap();
            shape_data.CopyResource(shape_def);

            // フレーム描画は実行しない
            shape_data.GetEdgeMain().FillParam.SetDrawFlagFrame(false);
        }

        /// <summary>
        /// This kind value is what WriteShape stores and what the reader switch is matched against.
        /// </summary>
        public override int ShapeKind
        {
            get
            {
                return (int)ShapeKinds.Bitmap;
            }
        }

        public override string BaseName
        {
            get
            {
                return "bitmap";
            }
        }

        public override string ShapeDispName
        {
            get
            {
                return "ビットマップ";
            }
        }

        public override System.Collections.Generic.List<VEVertex> GetMainLineVertex()
        {
            VEEdge edge = (VEEdge)edges.Dic[main_rect];
            // The list's capacity is the edge's ID count, and the vertices come out in the edge's
            // order rather than the dictionary's.
            System.Collections.Generic.List<VEVertex> l = new System.Collections.Generic.List<VEVertex>(edge.VertexIDs.Count);
            foreach (string vid in edge.VertexIDs)
            {
                VEVertex v = (VEVertex)verts.Dic[vid];
                l.Add(v);
            }

            return l;
        }

        public override VEVertex GetVertexSP()
        {
            return (VEVertex)verts.Dic[vn_sp];
        }

        public override VEVertex GetVertexEP()
        {
            return (VEVertex)verts.Dic[vn_ep];
        }

        public VEEdgeBitmap GetEdgeMain()
        {
            // The cast means the mrect edge in the template must be a VEEdgeBitmap; GetMainEdge
            // returns this same edge.
            return (VEEdgeBitmap)edges.Dic[main_rect];
        }

        public override VEEdge GetMainEdge()
        {
            return GetEdgeMain();
        }

        /// <summary>
        /// The version integer is written after the base data, and Read skips it in the same order.
        /// </summary>
        public override void Write(BinaryWriter w)
        {
            base.Write(w);
            
            int ver = 1;

            w.Write(ver);
        }

        public override void Read(BinaryReader r)
        {
            base.Read(r);

            // The version value is discarded, so any value is accepted.
            r.ReadInt32();   // ver
        }

        public static ShapeBitmap ReadCreate(BinaryReader r)
        {
            ShapeBitmap shp = new ShapeBitmap();

            shp.Read(r);

            return shp;
        }

        public override bool CopyMember(object src)
        {
            // A source of another type is refused with false and nothing is copied; otherwise the
            // base copy does all the work, since this class has no instance fields of its own.
            if (!(src is ShapeBitmap))
            {
                return false;
            }

            ShapeBitmap _src = (ShapeBitmap)src;

            base.CopyMember(src);

            return true;
        }

        public override object Clone()
        {
            // This is how CreateShape gets each copy of the template.
            ShapeBitmap shp = new ShapeBitmap();

            shp.CopyMember(this);

            return shp;
        }

        public override bool Equals(object obj)
        {
            // An exact runtime type match is required, so a subclass instance never equals a
            // ShapeBitmap, even with the same content.
            if (obj == null || GetType() != obj.GetType())
            {
                return false;
            }

            return equals_impl(obj);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
}
