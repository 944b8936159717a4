/*
 * Rectangle edge that shows one page of an embedded PDF. The raw file bytes are what gets saved
 * and copied. PdfDoc is a PdfiumViewer document loaded from a MemoryStream over those bytes; Read,
 * CreatePdfDoc and CopyMember load it, and Dispose releases it. The saved layout carries a
 * sub-version, so data without a page number still reads, leaving PdfPageNo unchanged (0 on a new
 * edge). Equality compares the sizes, the page number and the bytes, but not the loaded document.
 */
using WelmeRex.ShapeLib.VEShapes;
using System;
using System.Collections.Generic;
using System.IO;
using WelmeRex.StdLib.ExIOs;
using PdfiumViewer;

using IM=WelmeRex.ShapeLib.VEShapeMolds;
using ID=WelmeRex.ShapeLib.VEShapeDraws;
using IE=WelmeRex.ShapeLib.VEShapeEdits;
using ISC=WelmeRex.ShapeLib.VEShapeCommons;

namespace WelmeRex.Beldavia.SolriTia
{
	/// <summary>
	/// Pdf矩形
	/// 認識された境界線の一つである矩形で、作った矩形が内外判定輪郭になる。作った矩形はEdgeExtraVertexに属する。
	/// </summary>
	public class BeldaviaEdgePdf : VEEdgeRectExtra, IDisposable
	{
		/// <summary>
		/// Stream over PdfByteImage that PdfDoc was loaded from, kept in a field so disposePdfDoc
		/// can release it along with the document.
		/// </summary>
		MemoryStream _msPdf;

		/// <summary>
		/// XMLファイル上でのEdgeタイプ キー
		/// </summary>
		public override Int32 EdgeFeat
		{
			get { return (int)BeldaviaShapeConst.ExtEdgeTypes.PdfRC; }
		}

		/// <summary>
		/// Pdfドキュメント
		/// </summary>
		public PdfDocument PdfDoc { get; protected set; }

		/// <summary>
		/// ファイルをバイト列にしたもの。こっちを保存する。
		/// </summary>
		public Byte[] PdfByteImage { get; protected set; }

		/// <summary>
		/// 幅mm
		/// </summary>
		public Double PdfWidthMM { get; protected set;}

		/// <summary>
		/// 高さmm
		/// </summary>
		public Double PdfHeightMM { get; protected set; }

		/// <summary>
		/// ページ番号
		/// </summary>
		public Int32 PdfPageNo { get; protected set; }


		
		#region Constructor

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="idx">インデックスリスト</param>
		/// <param name="id">UID文字列</param>
		/// <param name="s">親Shape、refBase有り</param>
		public BeldaviaEdgePdf(IEnumerable<String> idx, String id, ISC.IVEShape s)
			: base(idx, id, s)
		{
		}

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="id"></param>
		public BeldaviaEdgePdf(String id)
			: base(id)
		{
		}

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public BeldaviaEdgePdf()
		{
		}

		#endregion

		#region File

		/// <summary>
		/// ファイルし出し用書き込みメソッド
		/// </summary>
		/// <param name="w"></param>
		public override void Write(BinaryWriter w)
		{
			base.Write(w);
			// Writes the newest layout, GRAYLV (2), whose body ends with the page number.
			Int32 version = ( int)WrSubVer.GRAYLV;
			w.Write(version);

			if (this.PdfByteImage == null)
			{
				// A length of 0 marks "no PDF". Read turns 0 back into null, so an empty array
				// also reads back as null.
				w.Write(0);
			}
			else
			{
				w.Write(this.PdfByteImage.Length);
				w.Write(this.PdfByteImage);
			}

			w.Write(this.PdfWidthMM);
			w.Write(this.PdfHeightMM);

# region WrVer.Graylv以降
			w.Write(this.PdfPageNo);
# endregion
		}

		/// <summary>
		/// ファイルし出し用読み込みメソッド
		/// </summary>
		/// <param name="r"></param>
		override public void Read(BinaryReader r)
		{
			base.Read(r);
			Int32 subVer = r.ReadInt32();
			// Only sub-versions 1 to 2 are accepted; anything else throws before the body is read.
			if (subVer < (Int32)WrSubVer.INIT || (Int32)WrSubVer.GRAYLV < subVer)
				throw new VerException(typeof(BeldaviaEdgePdf));

			int length = r.ReadInt32();
			if (length == 0)
			{
				this.PdfByteImage = null;
			}
			else
			{
				this.PdfByteImage = r.ReadBytes(length);
			}

			this.PdfWidthMM = r.ReadDouble();
			this.PdfHeightMM = r.ReadDouble();
# region WrVer.Graylv以降
			// The page number is present only from sub-version 2; sub-version 1 data stops after
			// the two sizes.
			if (subVer > (Int32)WrSubVer.INIT)
				this.PdfPageNo = r.ReadInt32();
# endregion
			// Loads the document from the bytes just read, so a read edge can be drawn at once.
			createPdfDoc();
		}

		protected void createPdfDoc()
		{
			// With no bytes, no document is loaded.
			if (this.PdfByteImage == null)
			{
				return;
			}

			_msPdf = new MemoryStream(this.PdfByteImage);
			// There is no catch, so any exception from Load reaches the caller of Read,
			// CreatePdfDoc or CopyMember.
			PdfDoc = PdfDocument.Load(_msPdf);
		}

		/// <summary>
		/// PDFDocumentを作る。
		/// </summary>
		public void CreatePdfDoc(Byte[] dat, Double w, Double h, Int32 pageno = 0)
		{
			// The array is stored by reference, not copied, so later changes by the caller to dat
			// show up in what is saved.
			this.PdfByteImage = dat;
			this.PdfWidthMM = w;
			this.PdfHeightMM = h;
			// pageno defaults to 0, the first page.
			this.PdfPageNo = pageno;

			createPdfDoc();
		}

		protected void disposePdfDoc()
		{
			// Both fields are set to null after disposal, so calling this again does nothing.
			if (PdfDoc != null)
			{
				PdfDoc.Dispose();
				PdfDoc = null;
			}

			if (_msPdf != null)
			{
				_msPdf.Dispose();
				_msPdf = null;
			}
		}

		static public BeldaviaEdgePdf ReadCreate(BinaryReader r)
		{
			BeldaviaEdgePdf c = new BeldaviaEdgePdf();
			c.Read(r);
			return c;
		}

# region Version history
		/// <summary>
		/// Feat別ファイル書き込みバージョン。
		/// 初期
		/// グレイ拡張。ページ番号追加。
		/// </summary>
		enum WrSubVer : int
		{
			/// <summary>
			/// GRAYLV follows as 2. Write always emits the newest value and Read accepts the range
			/// INIT..GRAYLV.
			/// </summary>
			INIT = 1,
			GRAYLV,
		};
#endregion Version history
		#endregion

		#region implements ISCShape

		/// <summary>
		/// ISCShapeインターフェース オブジェクトのコピー
		/// </summary>
		/// <param name="src">コピーもと</param>
		/// <returns>成否</returns>
		override public bool CopyMember(object src)
		{
			if (!(src is BeldaviaEdgePdf))
				return false;

			BeldaviaEdgePdf srcBk = (BeldaviaEdgePdf)src;

			base.CopyMember(src);
			// The current document and stream are released before this edge takes the source's
			// data.
			disposePdfDoc();

			if (srcBk.PdfByteImage != null)
			{
				// The bytes are cloned, so the two edges never share one array.
				this.PdfByteImage = (Byte[])srcBk.PdfByteImage.Clone();
			}
			else
			{
				this.PdfByteImage = null;
			}

			this.PdfWidthMM = srcBk.PdfWidthMM;
			this.PdfHeightMM = srcBk.PdfHeightMM;
			this.PdfPageNo = srcBk.PdfPageNo;

			// Each copy loads its own PdfDocument from its own bytes.
			this.createPdfDoc();
			return true;
		}

		/// <summary>
		/// ISCShapeインターフェース オブジェクトのコピー生成
		/// </summary>
		/// <returns>コピー内容</returns>
		override public object Clone()
		{
			BeldaviaEdgePdf c = new BeldaviaEdgePdf(null);
			c.CopyMember(this);
			return c;
		}
		#endregion

		#region implements IDisposable

		/// <summary>
		/// オブジェクトの解放
		/// </summary>
		virtual public void Dispose()
		{
			// Releases the document and its stream; the bytes stay, so saving after Dispose still
			// works.
			disposePdfDoc();	//一応PdfDocumentも破棄する。
		}
		#endregion

		#region implements equals

		public override Int32 GetHashCode() { return base.GetHashCode(); }

		public override Boolean Equals(Object obj)
		{
			if (obj == null || this.GetType() != obj.GetType())
			{
				return false;
			}
			return this.equals_impl(obj);
		}

		/// <summary>
		/// オブジェクトの等価比較
		/// </summary>
		/// <param name="obj"></param>
		/// <returns></returns>
		protected override Boolean equals_impl(Object obj)
		{
			var ret = base.equals_impl(obj);
			if (!ret)
			{
				return false;
			}
			if (!(obj is BeldaviaEdgePdf))
			{
				return false;
			}
			var cmp = (BeldaviaEdgePdf)obj;
			// The sizes are compared as exact doubles, so a tiny rounding difference makes two
			// edges unequal.
			if (this.PdfWidthMM != cmp.PdfWidthMM ||
				this.PdfHeightMM != cmp.PdfHeightMM ||
				this.PdfPageNo != cmp.PdfPageNo)
			{
				return false;
			}

			// Two edges without a PDF count as equal. After that, one null and one non-null array
			// are unequal.
			if (this.PdfByteImage == null && cmp.PdfByteImage == null)
			{
				return true;
			}
			if (this.PdfByteImage == null || cmp.PdfByteImage == null)
			{
				return false;
			}
			if (this.PdfByteImage.Length != cmp.PdfByteImage.Length)
			{
				return false;
			}

			// The contents are compared byte by byte once the lengths agree.
			for (int i = 0; i < this.PdfByteImage.Length; ++i)
			{
				if (this.PdfByteImage[i] != cmp.PdfByteImage[i])
				{
					return false;
				}
			}
			return true;
		}

		#endregion
	}
}
