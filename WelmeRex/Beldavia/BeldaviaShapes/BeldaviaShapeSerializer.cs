/*
 * Reads and writes shapes as a kind code followed by the shape's own body, and picks the concrete
 * shape class from that kind when reading. The version given to the constructor decides the read
 * layout. The constructor also pushes that version into two static hooks, the edge-reader callback
 * on VEEdge and the old-version flag on ShapeBase, so the most recently constructed serializer
 * sets them for every reader. ReadShape builds an empty shape of the right class and lets it read
 * itself. readBeldaviaShape fills a given shape from a versioned UID, vertex list and edge list.
 */
using System.IO;

using WelmeRex.Beldavia.SolriTia;
using WelmeRex.ShapeLib.VEShapeCommons;
using WelmeRex.ShapeLib.VEShapeElements;
using WelmeRex.ShapeLib.VEShapes;
using WelmeRex.StdLib.ExIOs;

namespace WelmeRex.Beldavia.BeldaviaShapes
{
    public class BeldaviaShapeSerializer : VEIShapeSerializer
    {
        /// <summary>
        /// Stream layout version. ReadShape accepts only 1 and 2; with any other value, every
        /// ReadShape call throws.
        /// </summary>
        private int _ver;

        public BeldaviaShapeSerializer(int ver) :
            base()
        {
            _ver = ver;

            // This is a static assignment, so the callback is shared by all edge reads, not only
            // those made through this instance.
            VEEdge.CreateReadEvt = readCreateEdgeBeldavia;

            // Version 1 sets the static old-version flag, and any other version clears it.
            if (_ver == 1)
            {
                ShapeBase._read_old_ver = true;
            }
            else
            {
                ShapeBase._read_old_ver = false;
            }
        }

        /// <summary>
        /// The kind goes out as an int before the body, so a reader can choose the class before
        /// reading the rest.
        /// </summary>
        public void WriteShape(BinaryWriter w, ShapeBase shp)
        {
            w.Write(shp.ShapeKind);  // シェイプ種別を書き込む

            shp.Write(w);
        }

        public override IVEShape ReadShape(BinaryReader r)
        {
            // The kind is read before the version is checked, so an unsupported version still
            // consumes these four bytes before throwing.
            ShapeBase.ShapeKinds kd = (ShapeBase.ShapeKinds)r.ReadInt32();  // シェイプの種別を読み込む

            System.Collections.Generic.SortedList<string, string> custom_dat = null;

            switch (_ver)
            {
                // Version 1 streams carry custom data ahead of the shared part and then fall into
                // the version 2 reading below; version 2 leaves custom_dat null. Example: version
                // 1 is kind, custom data, skipped int, body; version 2 is kind, skipped int, body.
                case 1:
                    custom_dat = ShapeBase.ReadCustomData(r);
                    goto case 2;

                default:
                    throw new VerException(typeof(BeldaviaShapeSerializer));

                case 2:
                    r.ReadInt32();  // 意味無し

                    ShapeBase shp = null;

                    // Each known kind gets a freshly constructed empty shape. An unrecognised kind
                    // throws before any of the body is read.
                    switch (kd)
                    {
                        case ShapeBase.ShapeKinds.Lines:
                            shp = new ShapeLines();
                            break;

                        case ShapeBase.ShapeKinds.Curve:
                            shp = new ShapeCurve();
                            break;

                        case ShapeBase.ShapeKinds.Polygon:
                            shp = new ShapePolygon();
                            break;

                        case ShapeBase.ShapeKinds.ClosedCurve:
                            shp = new ShapeClosedCurve();
                            break;

                        case ShapeBase.ShapeKinds.Rectangle:
                            shp = new ShapeRectangle();
                            break;

                        case ShapeBase.ShapeKinds.Ellipse:
                            shp = new ShapeEllipse();
                            break;

                        case ShapeBase.ShapeKinds.TextRect:
                            shp = new ShapeTextRect();
                            break;

                        case ShapeBase.ShapeKinds.TextLine:
                            shp = new ShapeTextLine();
                            break;

                        case ShapeBase.ShapeKinds.MetaFile:
                            shp = new ShapeMetafile();
                            break;

                        case ShapeBase.ShapeKinds.Bitmap:
                            shp = new ShapeBitmap();
                            break;

                        case ShapeBase.ShapeKinds.Pdf:
                            shp = new ShapePdf();
                            break;

                        case ShapeBase.ShapeKinds.StarPolygon:
                            shp = new ShapeStarPolygon();
                            break;

                        case ShapeBase.ShapeKinds.Gear:
                            shp = new ShapeGear();
                            break;

                        case ShapeBase.ShapeKinds.SpecialLines:
                            shp = new ShapeSpecialLines();
                            break;

                        case ShapeBase.ShapeKinds.ArrowLine:
                            shp = new ShapeArrowLine();
                            break;

                        case ShapeBase.ShapeKinds.Calendar:
                            shp = new ShapeCalendar();
                            break;

                        default:
                            throw new VerException(typeof(ShapeBase));
                    }

                    shp.Read(r);

                    // Only version 1 sets custom_dat, so a version 2 shape keeps whatever custom
                    // data its own Read left.
                    if (custom_dat != null)
                    {
                        shp.CustomData = custom_dat;
                    }

                    // Refreshed last, after the body and any custom data are in place.
                    shp.UpdateRefShape();

                    return shp;
            }
        }

        /// <summary>
        /// Reads into a shape the caller has already created, in this order: shape version (must be
        /// 1), UID, a vertex list whose format depends on its own version (0 or 1), and an edge
        /// list (version must be 0). Any other version value throws VerException naming the
        /// rejected type. The shape is set up from vertices and edges before its UID is assigned
        /// and its references refreshed.
        /// </summary>
        protected VEIShape readBeldaviaShape(ShapeBase shp, BinaryReader r)
        {
            if (r.ReadInt32() != 1)  // シェイプのバージョンを読み込む
            {
                throw new VerException(typeof(VEShape));
            }

            string uid = NullSerialize.ReadString(r);  // シェイプのUIDを読み込む

            VEVertexes v = null;

            int vtx_ver = r.ReadInt32();  // 頂点のバージョンを読み込む

            switch (vtx_ver)
            {
                case 0:
                    v = readVEVertexes(r);
                    break;

                case 1:
                    v = readVEIVertexes(r);
                    break;

                default:
                    throw new VerException(typeof(VEIVertexes));
            }

            if (r.ReadInt32() != 0)  // 辺のバージョンを読み込む
            {
                throw new VerException(typeof(VEEdges));
            }

            VEEdges e = readVEEdges(r);

            shp.Setup(v, e);
            shp.Uid = uid;
            shp.UpdateRefShape();   // 形状更新

            return shp;
        }

        /// <summary>
        /// Maps the Beldavia extended edge kinds to their readers; any other kind returns null
        /// without reading from r.
        /// </summary>
        protected static VEEdge readCreateEdgeBeldavia(BinaryReader r, int edge_kind)
        {
            switch (edge_kind)
            {
                case (int)BeldaviaShapeConst.ExtEdgeTypes.PdfRC:
                    return BeldaviaEdgePdf.ReadCreate(r);

                case (int)BeldaviaShapeConst.ExtEdgeTypes.StarPolygon:
                    return BeldaviaEdgeStarPolygon.ReadCreate(r);

                case (int)BeldaviaShapeConst.ExtEdgeTypes.Gear:
                    return BeldaviaEdgeGear.ReadCreate(r);

                case (int)BeldaviaShapeConst.ExtEdgeTypes.SpecialLines:
                    return BeldaviaEdgeSpecialLines.ReadCreate(r);

                case (int)BeldaviaShapeConst.ExtEdgeTypes.Calendar:
                    return BeldaviaEdgeCalendar.ReadCreate(r);

                default:
                    return null;
            }
        }
    }
}
