/*
 * Parses the raw bytes of an enhanced metafile into a header object and a list of typed records,
 * and builds a scale matrix from the header's frame. Every record starts with a 32-bit type and a
 * 32-bit total size. The parsers copy the bytes after those eight into a payload array and pass it
 * to a per-type Create method. Each Create builds an instance and calls its Read, returning null
 * when Read fails, so callers drop an unreadable record and keep going. Most record classes derive
 * from EmrPolyline or EmrPolyline16, reuse their Read, and differ only in the type they report
 * through RecType.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;

namespace WelmeRex.DrawUtil.MetafileTools {
    /// <summary>
    /// Holds the result of Create. Both properties stay null until Create has been called.
    /// </summary>
    public class EmfData {
        public EmfData() {
            Header = null;
            Recs = null;
        }

        /// <summary>
        /// EMR_HEADERレコード
        /// </summary>
        public EmrEnhmetaHeader Header { get; set; }

        /// <summary>
        /// ヘッダレコードの次のレコード以降のオブジェクトのリスト 
        /// </summary>
        public List<EmrBase> Recs { get; set; }

        /// <summary>
        /// EMFビットストリームからデータを取得
        /// </summary>
        /// <param name="embits">ビットストリーム</param>
        public void Create(byte[] embits) {
            // Records are walked by byte offset into embits, and each step moves forward by the
            // record's own size field.
            int offset = 0;

            // The first record is read on its own so that a leading header can be stored in Header
            // rather than in Recs.
            int ntype = BitConverter.ToInt32(embits, offset);
            int nsize = BitConverter.ToInt32(embits, offset + 4);
            int data_size;
            byte[] dat;

            // The size must cover at least the 8-byte type/size prefix and must not run past the
            // end of the data. For example, with nsize 108 at offset 0, the payload is bytes 8 to
            // 107 and holds 100 bytes.
            if(nsize >= 8 && nsize <= embits.Length - offset) {
                data_size = nsize - 8;
                dat = new byte[data_size];
                for(int i = 0; i < data_size; i++) {
                    dat[i] = embits[i + offset + 8];
                }

                // Only a first record of header type is consumed here. Otherwise offset stays 0,
                // and the loop below parses the first record again as an ordinary record.
                if(ntype == (int)EmfPlusRecordType.EmfHeader) {
                    Header = EmrEnhmetaHeader.Create(dat);
                    // The offset moves past the header even when its payload failed to parse and
                    // Header was set to null.
                    offset += nsize;
                }
            }

            List<EmrBase> emfrecords = null;

            if(Header != null) {
                // Every record is at least 8 bytes, so the capacity is capped at length/8 even
                // when the header claims more records. For example, 400 bytes with Records 1000
                // gives a capacity of 50.
                emfrecords = new List<EmrBase>((int)Math.Min(Header.Records, (uint)(embits.Length / 8)));
            }else {
                emfrecords = new List<EmrBase>();
            }

            // The walk stops at the end of the data, when fewer than 8 bytes remain for a type and
            // size, or when a size is below 8 or overruns the data. Records already parsed are
            // kept.
            while(offset < embits.Length) {
                if(embits.Length - offset < 8) {
                    break;
                }
                ntype = BitConverter.ToInt32(embits, offset);
                nsize = BitConverter.ToInt32(embits, offset + 4);
                if(nsize < 8 || nsize > embits.Length - offset) {
                    break;
                }
                data_size = nsize - 8;
                dat = new byte[data_size];
                for(int i = 0; i < data_size; i++) {
                    dat[i] = embits[i + offset + 8];
                }

                // The cast accepts any int. Values that match no case below are skipped by their
                // size.
                EmfPlusRecordType type = (EmfPlusRecordType)ntype;
                // Only polygon, 32-bit polyline and 16-bit polyline records are kept. Poly-Bezier
                // records and every other type are passed over.
                switch(type) {
                    case EmfPlusRecordType.EmfPolyBezier:
                        break;
                    // Header records found inside the loop are ignored, so the Recs built here
                    // never holds a header.
                    case EmfPlusRecordType.EmfHeader:
                        break;
                    case EmfPlusRecordType.EmfPolygon:
                        EmrPolygon emrpolygon = EmrPolygon.Create(dat);
                        if(emrpolygon != null) {
                            emfrecords.Add(emrpolygon);
                        }
                        break;
                    case EmfPlusRecordType.EmfPolyline:
                        EmrPolyline emrpolyline = EmrPolyline.Create(dat);
                        if(emrpolyline != null) {
                            emfrecords.Add(emrpolyline);
                        }
                        break;
                    case EmfPlusRecordType.EmfPolyline16:
                        EmrPolyline16 emrpolyline16 = EmrPolyline16.Create(dat);
                        if(emrpolyline16 != null) {
                            emfrecords.Add(emrpolyline16);
                        }
                        break;
                }

                // Advancing by nsize keeps the walk aligned on record boundaries, even for types
                // that are not parsed.
                offset += nsize;
            }

            // Recs is replaced as a whole only after the walk ends.
            Recs = emfrecords;
        }

        /// <summary>
        /// A function to create a scaling transform that fits the EMF frame to the drawing size
        /// </summary>
        /// <param name="drawSize">drawing size</param>
        /// <returns>Matrix</returns>
        public Matrix MakeMatrix(Size drawSize) {
            // Without a parsed header there is no frame to scale from, so the caller gets null.
            if(Header == null) {
                return null;
            }

            //The original size of the EMF
            double frameWidth = Header.Frame.Width;
            double frameHeight = Header.Frame.Height;
            //Active target size
            double drawWidth = drawSize.Width;
            double drawHeight = drawSize.Height;
            //Resize ratio
            double scaleX = frameWidth / drawWidth;
            double scaleY = frameHeight / drawHeight;

            Matrix mtx = new Matrix();
            // Only scaling is set. No translation for the frame's left or top edge is added.
            mtx.Scale((float)(1.0 / scaleX), (float)(1.0 / scaleY));
            return mtx;
        }
    }

    /// <summary>
    /// Base of every parsed record. It supplies shared readers for the little-endian point, size
    /// and rectangle layouts used in record payloads.
    /// </summary>
    public abstract class EmrBase {
        /// <summary>
        /// Lets callers tell record kinds apart in a list of EmrBase without type tests.
        /// </summary>
        public abstract EmfPlusRecordType RecType { get; }

        /// <summary>
        /// Reads two 32-bit signed values, X then Y, and advances the reader by 8 bytes.
        /// </summary>
        public static Point ReadPointL(BinaryReader br) {
            Point pt = new Point();
            pt.X = br.ReadInt32();
            pt.Y = br.ReadInt32();

            return pt;
        }

        /// <summary>
        /// Reads two 16-bit signed values and advances the reader by 4 bytes. Each value is
        /// sign-extended into Point's int fields, so a stored -1 stays -1.
        /// </summary>
        public static Point ReadPointS(BinaryReader br) {
            Point pt = new Point();
            pt.X = br.ReadInt16();
            pt.Y = br.ReadInt16();

            return pt;
        }

        /// <summary>
        /// GDIサイズ構造体をデータストリームから読み込み
        /// </summary>
        /// <param name="br">BinaryReader</param>
        /// <returns>サイズ構造体</returns>
        public static Size ReadSizeL(BinaryReader br) {
            Size size = new Size();
            size.Width = br.ReadInt32();
            size.Height = br.ReadInt32();

            return size;
        }

        /// <summary>
        /// GDI矩形構造体をデータストリームから読み込み
        /// </summary>
        /// <param name="br">BinaryReader</param> 
        /// <returns>矩形構造体</returns>
        public static Rectangle ReadApiRectL(BinaryReader br) {
            // Reads the edges in the order left, top, right, bottom, 16 bytes in all.
            int left = br.ReadInt32();
            int top = br.ReadInt32();
            int right = br.ReadInt32();
            int bottom = br.ReadInt32();

            // Swaps edges so the result never has a negative width or height. For example, left 10
            // and right 2 become left 2 and right 10, giving width 8.
            if(left > right) {
                int t = left;
                left = right;
                right = t;
            }

            if(top > bottom) {
                int t = top;
                top = bottom;
                bottom = t;
            }

            return Rectangle.FromLTRB(left, top, right, bottom);
        }

        /// <summary>
        /// https://msdn.microsoft.com/en-us/library/7a1808fa-db52-4c8f-9e33-abf2aa921d45(v=ws.10)
        /// 2.3.4.2 Object Table
        /// https://msdn.microsoft.com/en-us/library/5e073ad4-f4a0-4e57-b5fa-cbff9dbbd829(v=ws.10)
        /// 2.3.4 Object Table Overview
        /// Macroメタファイルには規定されていなかったオブジェクト管理の機構（実際に利用されたのはEMFからだが）
        /// この機構を用いて小規模なEMFパーサを作成するには保存したすべてのオブジェクトをリストしオブジェクトハンドルとGDIオブジェクトのペアを保持する必要がある。
        /// つまりオブジェクトレジストの機能が求められる。
        /// 簡便のため若いIDからオブジェクトへのマップを利用する。
        /// その処理を行っていない。
        /// </summary>
        /// <param name="embits">ビットストリーム</param>
        /// <returns></returns>
        public static List<EmrBase> CreateEMRecs(byte[] embits) {
            // Unlike EmfData.Create, this walk keeps a header record in the returned list
            // alongside the polygon and polyline records.
            List<EmrBase> emrecs = new List<EmrBase>();

            int offset = 0;
            // The stop rules match EmfData.Create. Fewer than 8 bytes left, or a size below 8 or
            // past the end, ends the walk without an error.
            while(offset < embits.Length) {
                if(embits.Length - offset < 8) {
                    break;
                }
                int ntype = BitConverter.ToInt32(embits, offset);
                int nsize = BitConverter.ToInt32(embits, offset + 4);
                if(nsize < 8 || nsize > embits.Length - offset) {
                    break;
                }
                int data_size = nsize - 8;
                byte[] dat = new byte[data_size];
                for(int i = 0; i < data_size; i++) {
                    dat[i] = embits[i + offset + 8];
                }

                EmfPlusRecordType type = (EmfPlusRecordType)ntype;
                switch(type) {
                    case EmfPlusRecordType.EmfPolyBezier:
                        break;
                    // A header found at any position is added in place, so its index in the list
                    // follows its position in the stream.
                    case EmfPlusRecordType.EmfHeader:
                        EmrEnhmetaHeader emrenhmetaheader = EmrEnhmetaHeader.Create(dat);
                        if (emrenhmetaheader!=null) {
                            emrecs.Add(emrenhmetaheader);
                        }
                        break;
                    case EmfPlusRecordType.EmfPolygon:
                        EmrPolygon emrpolygon = EmrPolygon.Create(dat);
                        if (emrpolygon != null) {
                            emrecs.Add(emrpolygon);
                        }
                        break;
                    case EmfPlusRecordType.EmfPolyline:
                        EmrPolyline emrpolyline = EmrPolyline.Create(dat);
                        if(emrpolyline != null) {
                            emrecs.Add(emrpolyline);
                        }
                        break;
                    case EmfPlusRecordType.EmfPolyline16:
                        EmrPolyline16 emrpolyline16 = EmrPolyline16.Create(dat);
                        if (emrpolyline16!=null) {
                            emrecs.Add(emrpolyline16);
                        }
                        break;
                }

                // Advancing by the full record size, prefix included, moves to the next record's
                // type field.
                offset += nsize;
            }

            return emrecs;
        }
    }

    /// <summary>
    /// Wraps a create-pen record read from unmanaged memory instead of from a payload array.
    /// Neither record walk in this file produces it.
    /// </summary>
    public class EmrCreatePen : EmrBase {
        /// <summary>
        /// The struct is marshalled with default sequential layout, so field order sets the byte
        /// offsets: five 4-byte fields, 20 bytes in total.
        /// </summary>
        public struct TagEmrCreatePen {
            public uint _ihPen;
            public uint _lopnStyle;
            public int _lopnWidth_x;
            public int _lopnWidth_y;
            public int _lopnColor;
        };


        /// <summary>
        /// Create from the structure data.The size of the structure must match.
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public static EmrCreatePen Create(IntPtr data) {
            try {
                // Any exception thrown while marshalling is swallowed, and null is returned.
                TagEmrCreatePen datastruct = (TagEmrCreatePen)System.Runtime.InteropServices.Marshal.PtrToStructure(data, typeof(TagEmrCreatePen));
                return new EmrCreatePen() { Data = datastruct };
            }catch(Exception) {
            }

            return null;
        }

        public override EmfPlusRecordType RecType {
            get { return EmfPlusRecordType.EmfCreatePen; }
        }
        public TagEmrCreatePen Data { get; set; }
    }


    /// <summary>
    /// 1:EMR_HEADER
    /// The only compulsory one among EMR structures.
    /// The minimum format of EMF file is that header + EMR_EOF(14)
    /// </summary>
    public class EmrEnhmetaHeader : EmrBase {
        public static EmrEnhmetaHeader Create(byte[] dat) {
            EmrEnhmetaHeader i = new EmrEnhmetaHeader();
            // When Read fails, Create returns null, and EmfData.Create stores that null in Header
            // as is.
            if(!i.Read(dat)) {
                return null;
            }

            return i;
        }

        public override EmfPlusRecordType RecType {
            get { return EmfPlusRecordType.EmfHeader; }
        }

        public Rectangle Bounds { get; set; }
        public Rectangle Frame { get; set; }
        public uint Signature { get; set; }
        public uint Version { get; set; }
        public uint Bytes { get; set; }
        public uint Records { get; set; }
        public ushort Handles { get; set; }
        public ushort Reserved { get; set; }
        public uint Description { get; set; }
        public uint offDescription { get; set; }
        public uint PalEntries { get; set; }
        public Size DeviceSize { get; set; }
        public Size Millimeters { get; set; }
        public uint PixelFormat { get; set; }
        public uint offPixelFormat { get; set; }
        public bool IsOpenGL { get; set; }
        public Size Micrometers { get; set; }

        /// <summary>
        /// The data must hold at least the fixed part up to Millimeters, 88 bytes less 8 for the
        /// type and size already stripped; shorter input throws and Read returns false.
        /// </summary>
        public bool Read(byte[] dat) {
            try {
                using(MemoryStream ms = new MemoryStream(dat))
                using(BinaryReader br = new BinaryReader(ms)) {

                    // Both rectangles are normalised by ReadApiRectL. Frame is the one MakeMatrix
                    // scales from.
                    Bounds = ReadApiRectL(br);
                    Frame = ReadApiRectL(br);

                    Signature = br.ReadUInt32();
                    Version = br.ReadUInt32();
                    Bytes = br.ReadUInt32();
                    Records = br.ReadUInt32();
                    Handles = br.ReadUInt16();
                    Reserved = br.ReadUInt16();
                    Description = br.ReadUInt32();
                    offDescription = br.ReadUInt32();
                    PalEntries = br.ReadUInt32();

                    DeviceSize = ReadSizeL(br);
                    Millimeters = ReadSizeL(br);

                    // The later header fields are optional. 92 bytes add the pixel format fields
                    // and the OpenGL flag (80 + 12), and 100 bytes add the micrometer size (92 +
                    // 8). Fields that are absent keep their defaults.
                    if(dat.Length >= 92) {
                        PixelFormat = br.ReadUInt32();
                        offPixelFormat = br.ReadUInt32();

                        // Any nonzero value counts as true.
                        uint uisOpenGL = br.ReadUInt32();
                        if(uisOpenGL == 0) {
                            IsOpenGL = false;
                        }else {
                            IsOpenGL = true;
                        }
                    }

                    if(dat.Length >= 100) {
                        Micrometers = ReadSizeL(br);
                    }

                    return true;
                }
            }catch(Exception) {
            }

            return false;
        }
    }

    /// <summary>
    /// 4:EMR_POLYLINE
    /// Draw a polyline with 32bit coordinates.
    /// </summary>
    public class EmrPolyline : EmrBase {
        public static EmrPolyline Create(byte[] dat) {
            EmrPolyline i = new EmrPolyline();
            if(!i.Read(dat)) {
                return null;
            }

            return i;
        }

        public override EmfPlusRecordType RecType {
            get { return EmfPlusRecordType.EmfPolyline; }
        }

        public Rectangle Bounds { get; set; }
        public List<Point> Aptl { get; set; }
        /// <summary>
        /// Number of points actually read; 0 before a successful Read.
        /// </summary>
        public int NPoint {
            get {
                if(Aptl == null) {
                    return 0;
                }

                return Aptl.Count;
            }
        }

        public bool Read(byte[] dat) {
            try {
                using(MemoryStream ms = new MemoryStream(dat))
                using(BinaryReader br = new BinaryReader(ms)) {
                    // Payload layout: the bounds rectangle (16 bytes), the point count (4 bytes),
                    // then 8 bytes per point.
                    Rectangle bounds = ReadApiRectL(br);
                    uint nPoints = br.ReadUInt32();
                    // The capacity is capped by the bytes left, so a huge declared count cannot
                    // force a large allocation. For example, 40 bytes left with a count of 1000
                    // gives capacity 5; the loop then hits the end of the stream, the read throws,
                    // and Read returns false.
                    List<Point> aptl = new List<Point>((int)Math.Min(nPoints, (uint)((ms.Length - ms.Position) / 8)));

                    for(int i = 0; i < nPoints; i++) {
                        Point pt = EmrBase.ReadPointL(br);
                        aptl.Add(pt);
                    }

                    // Properties are set only after every point has been read, so a failed Read
                    // leaves their earlier values untouched.
                    Bounds = bounds;
                    Aptl = aptl;
                    return true;
                }
            }catch(Exception) {
            }

            return false;
        }
    }

    /// <summary>
    /// 2:EMR_POLYBEZIER
    /// Draw the curve approximated by connecting with straight lines.
    /// In principle, the number of approximated straight lines is uncertain.
    /// </summary>
    public class EmrPolyBeier : EmrPolyline {
        /// <summary>
        /// The payload layout matches EmrPolyline, so the inherited Read is used unchanged and only
        /// RecType differs.
        /// </summary>
        public static EmrPolyBeier Create(byte[] dat) {
            EmrPolyBeier i = new EmrPolyBeier();
            if(!i.Read(dat)) {
                return null;
            }

            return i;
        }

        public override EmfPlusRecordType RecType {
            get { return EmfPlusRecordType.EmfPolyBezier; }
        }
    }

    /// <summary>
    /// 3:EMR_POLYGON
    /// Draw a figure of a closed region defined in points.
    /// Data format and size is the same as Polyline.
    /// </summary>
    public class EmrPolygon : EmrPolyline {
        /// <summary>
        /// Shares EmrPolyline's layout and Read, and reports the polygon type.
        /// </summary>
        public static EmrPolygon Create(byte[] dat) {
            EmrPolygon i = new EmrPolygon();
            if(!i.Read(dat)) {
                return null;
            }

            return i;
        }
        public override EmfPlusRecordType RecType {
            get { return EmfPlusRecordType.EmfPolygon; }
        }
    }

    /// <summary>
    /// 5:EMR_POLYBEZIERTO
    /// Draw the curve approximated by connecting with straight lines.
    /// The starting point is the end point of the last drawn line.
    /// </summary>
    public class EmrPolyBeierTo : EmrPolyline {
        public static EmrPolyBeierTo Create(byte[] dat) {
            EmrPolyBeierTo i = new EmrPolyBeierTo();
            if(!i.Read(dat)) {
                return null;
            }

            return i;
        }

        public override EmfPlusRecordType RecType {
            get { return EmfPlusRecordType.EmfPolyBezierTo; }
        }
    }


    /// <summary>
    /// 6:EMR_POLYLINETO
    /// Draw a line continuing from the end point of the last drawn line.
    /// </summary>
    public class EmrPolylineTo : EmrPolyline {
        public static EmrPolylineTo Create(byte[] dat) {
            EmrPolylineTo i = new EmrPolylineTo();
            if(!i.Read(dat)) {
                return null;
            }

            return i;
        }

        public override EmfPlusRecordType RecType {
            get { return EmfPlusRecordType.EmfPolyLineTo; }
        }
    }

    /// <summary>
    /// 87:EMR_POLYLINE16
    /// Draw a polyline with minimum coordinates of 16bit.
    /// Use this and in case of overflow, use EmrPolyline.
    /// </summary>
    public class EmrPolyline16 : EmrBase {
        public static EmrPolyline16 Create(byte[] dat) {
            EmrPolyline16 i = new EmrPolyline16();
            if(!i.Read(dat)) {
                return null;
            }

            return i;
        }

        public override EmfPlusRecordType RecType {
            get { return EmfPlusRecordType.EmfPolyline16; }
        }

        public Rectangle Bounds { get; set; }
        public List<Point> Aptl { get; set; }
        public int NPoint {
            get {
                if(Aptl == null) {
                    return 0;
                }

                return Aptl.Count;
            }
        }

        public bool Read(byte[] dat) {
            try {
                using(MemoryStream ms = new MemoryStream(dat))
                using(BinaryReader br = new BinaryReader(ms)) {
                    Rectangle bounds = ReadApiRectL(br);
                    uint nPoints = br.ReadUInt32();
                    // Each point here takes 4 bytes, hence the divisor 4 instead of 8.
                    List<Point> aptl = new List<Point>((int)Math.Min(nPoints, (uint)((ms.Length - ms.Position) / 4)));

                    for(int i = 0; i < nPoints; i++) {
                        // The 16-bit reader widens each coordinate, so these points can be used
                        // like those from EmrPolyline.
                        Point pt = EmrBase.ReadPointS(br);
                        aptl.Add(pt);
                    }

                    Bounds = bounds;
                    Aptl = aptl;
                    return true;
                }
            }catch(Exception) {
            }

            return false;
        }
    }

    /// <summary>
    /// 85:EMR_POLYBEZIER16
    /// POLYBEZIERと同じだがパラメータは16ビット
    /// </summary>
    public class EmrPolyBeier16 : EmrPolyline16 {
        public static EmrPolyBeier16 Create(byte[] dat) {
            EmrPolyBeier16 i = new EmrPolyBeier16();
            if(!i.Read(dat)) {
                return null;
            }

            return i;
        }

        public override EmfPlusRecordType RecType {
            get { return EmfPlusRecordType.EmfPolyBezier16; }
        }
    }

    /// <summary>
    /// 86:EMR_POLYGON16
    /// POLYGONと同じだがパラメータは16ビット
    /// </summary>
    public class EmrPolygon16 : EmrPolyline16 {
        public static EmrPolygon16 Create(byte[] dat) {
            EmrPolygon16 i = new EmrPolygon16();
            if(!i.Read(dat)) {
                return null;
            }

            return i;
        }
        public override EmfPlusRecordType RecType {
            get { return EmfPlusRecordType.EmfPolygon16; }
        }
    }

    /// <summary>
    /// 88:EMR_POLYBEZIERTO16
    /// POLYBEZIERTOと同じだがパラメータは16ビット
    /// </summary>
    public class EmrPolyBeierTo16 : EmrPolyline16 {
        public static EmrPolyBeierTo16 Create(byte[] dat) {
            EmrPolyBeierTo16 i = new EmrPolyBeierTo16();
            if(!i.Read(dat)) {
                return null;
            }

            return i;
        }

        public override EmfPlusRecordType RecType {
            get { return EmfPlusRecordType.EmfPolyBezierTo16; }
        }
    }

    /// <summary>
    /// 89:EMR_POLYLINETO16
    /// POLYLINETOと同じだがパラメータは16ビット
    /// </summary>
    public class EmrPolylineTo16 : EmrPolyline16 {
        public static EmrPolylineTo16 Create(byte[] dat) {
            EmrPolylineTo16 i = new EmrPolylineTo16();
            if(!i.Read(dat)) {
                return null;
            }

            return i;
        }

        public override EmfPlusRecordType RecType {
            get { return EmfPlusRecordType.EmfPolylineTo16; }
        }
    }

    /// <summary>
    /// 7:EMR_POLYPOLYLINE
    /// Data format when drawing multiple EMR_POLYLINE records.
    /// A single EMR_POLYLINE has one Bounds member (rule out this), NPoint member specifies the data size.
    /// </summary>
    public class EmrPolyPolyline : EmrBase {
        /// <summary>
        /// Payload layout: bounds (16 bytes), the polyline count, the total point count, one 32-bit
        /// count per polyline, then all points as 32-bit pairs.
        /// </summary>
        public static EmrPolyPolyline Create(byte[] dat) {
            try {
                using(MemoryStream ms = new MemoryStream(dat))
                using(BinaryReader br = new BinaryReader(ms)) {
                    Rectangle bounds = ReadApiRectL(br);
                    uint nPolys = br.ReadUInt32();
                    uint cPoints = br.ReadUInt32();

                    // Both capacities are capped by the remaining bytes, as in EmrPolyline.Read. A
                    // count that overruns the payload throws, and Create returns null.
                    List<uint> polys = new List<uint>((int)Math.Min(nPolys, (uint)((ms.Length - ms.Position) / 4)));
                    for(int i = 0; i < nPolys; i++) {
                        uint cnt = br.ReadUInt32();
                        polys.Add(cnt);
                    }

                    // Points for all polylines are stored back to back in one list. GetPolyDatas
                    // splits them using PolyCounts.
                    List<Point> aptl = new List<Point>((int)Math.Min(cPoints, (uint)((ms.Length - ms.Position) / 8)));
                    for(int i = 0; i < cPoints; i++) {
                        Point pt = EmrBase.ReadPointL(br);
                        aptl.Add(pt);
                    }

                    return new EmrPolyPolyline() { Bounds = bounds, PolyCounts = polys, Aptl = aptl };
                }
            }catch(Exception) {
            }

            return null;
        }

        public override EmfPlusRecordType RecType {
            get { return EmfPlusRecordType.EmfPolyPolyline; }
        }

        public Rectangle Bounds { get; set; }
        public List<uint> PolyCounts { get; set; }
        public List<Point> Aptl { get; set; }

        /// <summary>
        /// Both counts reflect what was read, and are 0 when the backing list is unset.
        /// </summary>
        public int NPolys {
            get {
                if(PolyCounts == null) {
                    return 0;
                }

                return PolyCounts.Count;
            }
        }

        public int Cptl {
            get {
                if(Aptl == null) {
                    return 0;
                }

                return Aptl.Count;
            }
        }

        public List<List<Point>> GetPolyDatas() {
            if(PolyCounts == null || Aptl == null) {
                return null;
            }

            // Splits the flat Aptl into one list per polyline, taking PolyCounts[i] consecutive
            // points each. For example, counts 3 and 2 over 5 points give points 0–2 and 3–4.
            // Returns null if either list is unset.
            int offset = 0;

            List<List<Point>> polyData = new List<List<Point>>(NPolys);
            for(int i = 0; i < NPolys; i++) {
                int count = (int)PolyCounts[i];
                List<Point> pts = new List<Point>(count);
                for(int j = 0; j < count; j++) {
                    Point point = Aptl[j + offset];
                    pts.Add(point);
                }
                // offset now points at the first point of the next polyline.
                offset += count;

                polyData.Add(pts);
            }

            return polyData;
        }
    }

}
