/*
 * Holds the styling for a drawn calendar and stores it in a versioned binary form.
 * CalendarDrawData groups twelve CalendarCellDrawData color styles (year, month, weekday header,
 * seven weekdays, out-of-month days and holidays) with four CalendarPartData font and margin
 * settings, and GetWeekCell picks the style for a given day. Each of the three classes writes an
 * int version of 1 followed by its fields. Its CreateRead checks that version and reads the fields
 * back in the same order, so Write and CreateRead must always change together. Equality, hashing
 * and Clone each walk every member, and Clone nests down so the copy shares no member objects with
 * the original.
 */
using WelmeRex.CalendarLib.Data;
using WelmeRex.DrawUtil.GdiUtils;
using System;
using System.Drawing;
using System.IO;

namespace WelmeRex.CalendarLib.Forms.Data
{


    /// <summary>
    /// カレンダー描画データクラス
    /// </summary>
    public class CalendarDrawData : IEquatable<CalendarDrawData>, ICloneable
    {
        /// <summary>
        /// 年部分の描画
        /// </summary>
        public CalendarCellDrawData YearCell { get; set; } = CalendarCellDrawData.CreateOther();

        /// <summary>
        /// 月部分の描画
        /// </summary>

        public CalendarCellDrawData MonthCell { get; set; } = CalendarCellDrawData.CreateOther();

        /// <summary>
        /// 曜日部分(一行)の描画
        /// </summary>

        public CalendarCellDrawData WeekHeaderCell { get; set; } = CalendarCellDrawData.CreateOther();


        /// <summary>
        /// 日曜日の描画
        /// </summary>
        public CalendarCellDrawData SunCell { get; set; } = CalendarCellDrawData.CreateSun();

        /// <summary>
        /// 月曜日の描画
        /// </summary>
        public CalendarCellDrawData MonCell { get; set; } = CalendarCellDrawData.CreateOtherWeek();
        /// <summary>
        /// 火曜日の描画
        /// </summary>
        public CalendarCellDrawData TueCell { get; set; } = CalendarCellDrawData.CreateOtherWeek();
        /// <summary>
        /// 水曜日の描画
        /// </summary>
        public CalendarCellDrawData WedCell { get; set; } = CalendarCellDrawData.CreateOtherWeek();
        /// <summary>
        /// 木曜日の描画
        /// </summary>
        public CalendarCellDrawData ThuCell { get; set; } = CalendarCellDrawData.CreateOtherWeek();
        /// <summary>
        /// 金曜日の描画
        /// </summary>
        public CalendarCellDrawData FriCell { get; set; } = CalendarCellDrawData.CreateOtherWeek();
        /// <summary>
        /// 土曜日の描画
        /// </summary>
        public CalendarCellDrawData SatCell { get; set; } = CalendarCellDrawData.CreateSat();

        /// <summary>
        /// 範囲外の月の日の描画
        /// </summary>
        public CalendarCellDrawData OutRangeCell { get; set; } = CalendarCellDrawData.CreateOutRangeMonth();

        /// <summary>
        /// 祝日の描画
        /// </summary>
        public CalendarCellDrawData HolidayCell { get; set; } = CalendarCellDrawData.CreateSun();




        /// <summary>
        /// 年部分の描画情報
        /// </summary>
        public CalendarPartData YearPartData { get; set; } = new CalendarPartData();
        /// <summary>
        /// 月部分の描画情報
        /// </summary>
        public CalendarPartData MonthPartData { get; set; } = new CalendarPartData();


        /// <summary>
        /// 曜日列部分の描画情報
        /// </summary>
        public CalendarPartData WeekHeaderPartData { get; set; } = new CalendarPartData();

        /// <summary>
        /// セル部分の描画情報
        /// </summary>
        public CalendarPartData CellPartData { get; set; } = new CalendarPartData();


        /// <summary>
        /// 曜日に対応したセルを取得する
        /// </summary>
        /// <param name="md">月日曜日</param>
        /// <returns>対応したセル</returns>
        public CalendarCellDrawData GetWeekCell(MonthDayWeek md)
        {
            // Out-of-month is tested first, so a holiday that falls in an adjacent month still
            // gets OutRangeCell. Holiday then wins over the weekday style, e.g. a holiday on a
            // Saturday uses HolidayCell, not SatCell.
            if (md.OutOfMonth)
            {
                return OutRangeCell;
            }
            if (md.IsHoliday)
            {
                return HolidayCell;
            }
            // Only in-month, non-holiday days reach the plain weekday lookup.
            return GetWeekCell(md.Week);
        }

        /// <summary>
        /// 曜日に対応したセルを取得する
        /// </summary>
        /// <param name="week">曜日</param>
        /// <returns>対応したセル</returns>
        public CalendarCellDrawData GetWeekCell(DayOfWeek week)
        {
            // The stored instance is returned, not a copy, so changes made through the result
            // alter this CalendarDrawData.
            switch (week)
            {
                case DayOfWeek.Sunday: return SunCell;
                case DayOfWeek.Monday: return MonCell;
                case DayOfWeek.Tuesday: return TueCell;
                case DayOfWeek.Wednesday: return WedCell;
                case DayOfWeek.Thursday: return ThuCell;
                case DayOfWeek.Friday: return FriCell;
                case DayOfWeek.Saturday: return SatCell;
            }
            // Reached only for an integer cast to DayOfWeek outside 0 to 6, which is then styled
            // like an out-of-month day.
            return OutRangeCell;
        }

        /// <summary>
        /// バイナリに出力する
        /// </summary>
        /// <param name="w">出力用ストリーム</param>
        public void Write(BinaryWriter w)
        {
            // Format version written ahead of the fields. CreateRead rejects any other value, so a
            // change to the field layout needs this number and the check in CreateRead to change
            // together.
            int ver = 1;
            w.Write(ver);

            // The sixteen members follow in a fixed order that CreateRead reads back by position.
            // There are no field tags, so reordering or inserting one here without the same change
            // there would load values into the wrong properties. Each member writes its own
            // version header first.
            YearCell.Write(w);
            MonthCell.Write(w);
            WeekHeaderCell.Write(w);
            SunCell.Write(w);
            MonCell.Write(w);
            TueCell.Write(w);
            WedCell.Write(w);
            ThuCell.Write(w);
            FriCell.Write(w);
            SatCell.Write(w);
            OutRangeCell.Write(w);
            HolidayCell.Write(w);
            YearPartData.Write(w);
            MonthPartData.Write(w);
            WeekHeaderPartData.Write(w);
            CellPartData.Write(w);
        }

        /// <summary>
        /// バイナリから読み込んで新しいインスタンスを作成する
        /// </summary>
        /// <param name="r">読み込み元ストリーム</param>
        /// <returns>読み込んだデータ</returns>
        public static CalendarDrawData CreateRead(BinaryReader r)
        {
            {
                // A mismatched version aborts with FormatException before any member is read.
                int ver = r.ReadInt32();
                if (ver != 1)
                {
                    throw new FormatException("バージョンの不一致 CalendarDrawData");
                }
            }

            // Reads mirror the order in Write: twelve cell styles, then four part settings. Each
            // nested CreateRead checks its own version header, and a stream that ends early makes
            // BinaryReader throw EndOfStreamException.
            var yc = CalendarCellDrawData.CreateRead(r);
            var mc = CalendarCellDrawData.CreateRead(r);
            var whc = CalendarCellDrawData.CreateRead(r);
            var suc = CalendarCellDrawData.CreateRead(r);
            var moc = CalendarCellDrawData.CreateRead(r);
            var tuc = CalendarCellDrawData.CreateRead(r);
            var wdc = CalendarCellDrawData.CreateRead(r);
            var thc = CalendarCellDrawData.CreateRead(r);
            var frc = CalendarCellDrawData.CreateRead(r);
            var stc = CalendarCellDrawData.CreateRead(r);
            var otc = CalendarCellDrawData.CreateRead(r);
            var hdc = CalendarCellDrawData.CreateRead(r);
            var ypd = CalendarPartData.CreateRead(r);
            var mpd = CalendarPartData.CreateRead(r);
            var whp = CalendarPartData.CreateRead(r);
            var clp = CalendarPartData.CreateRead(r);
            // Everything is read into locals first, so an exception partway through leaves no
            // half-built object for the caller.
            return new CalendarDrawData()
            {
                YearCell = yc,
                MonthCell = mc,
                WeekHeaderCell = whc,
                SunCell = suc,
                MonCell = moc,
                TueCell = tuc,
                WedCell = wdc,
                ThuCell = thc,
                FriCell = frc,
                SatCell = stc,
                OutRangeCell = otc,
                HolidayCell = hdc,
                YearPartData = ypd,
                MonthPartData = mpd,
                WeekHeaderPartData = whp,
                CellPartData = clp,
            };


        }

        #region IEquatable<CalendarDrawData>

        /// <summary>
        /// 比較する
        /// </summary>
        /// <param name="obj">比較対象</param>
        /// <returns>比較結果</returns>
        public override bool Equals(object obj)
        {
            // Comparing with GetType rather than an is test means an instance of a derived class
            // never equals a base instance, even when every member matches.
            if (obj == null || GetType() != obj.GetType())
            {
                return false;//違う型
            }
            if (ReferenceEquals(this, obj))
            {
                return true;//参照が同じなので同値
            }
            // The cast cannot fail here because the exact runtime types were just compared.
            return EqualsInner((CalendarDrawData)obj);
        }

        /// <summary>
        /// 比較する
        /// </summary>
        /// <param name="other">比較対象</param>
        /// <returns>比較結果</returns>
        public bool Equals(CalendarDrawData other)
        {
            // Same checks as Equals(object), so both overloads give the same answer for the same
            // argument.
            if (other == null || GetType() != other.GetType())
            {
                return false;//違う型
            }
            if (ReferenceEquals(this, other))
            {
                return true;//参照が同じなので同値
            }
            return EqualsInner(other);
        }
        private bool EqualsInner(CalendarDrawData other)
        {
            // Member-wise value comparison in the same order as Write. Every member property must
            // be non-null, because a null one makes the call on it throw NullReferenceException
            // instead of returning false.
            return YearCell.Equals(other.YearCell)
                && MonthCell.Equals(other.MonthCell)
                && WeekHeaderCell.Equals(other.WeekHeaderCell)
                && SunCell.Equals(other.SunCell)
                && MonCell.Equals(other.MonCell)
                && TueCell.Equals(other.TueCell)
                && WedCell.Equals(other.WedCell)
                && ThuCell.Equals(other.ThuCell)
                && FriCell.Equals(other.FriCell)
                && SatCell.Equals(other.SatCell)
                && OutRangeCell.Equals(other.OutRangeCell)
                && HolidayCell.Equals(other.HolidayCell)
                && YearPartData.Equals(other.YearPartData)
                && MonthPartData.Equals(other.MonthPartData)
                && WeekHeaderPartData.Equals(other.WeekHeaderPartData)
                && CellPartData.Equals(other.CellPartData)
                ;
        }

        /// <summary>
        /// ハッシュコードを取得する
        /// </summary>
        /// <returns>ハッシュコード</returns>
        public override int GetHashCode()
        {
            // Combines the same sixteen members that EqualsInner compares, so equal objects give
            // equal hashes. The members are settable, so an object should not be changed while it
            // is a key in a hash-based collection.
            return YearCell.GetHashCode()
                ^ MonthCell.GetHashCode()
                ^ WeekHeaderCell.GetHashCode()
                ^ SunCell.GetHashCode()
                ^ MonCell.GetHashCode()
                ^ TueCell.GetHashCode()
                ^ WedCell.GetHashCode()
                ^ ThuCell.GetHashCode()
                ^ FriCell.GetHashCode()
                ^ SatCell.GetHashCode()
                ^ OutRangeCell.GetHashCode()
                ^ HolidayCell.GetHashCode()
                ^ YearPartData.GetHashCode()
                ^ MonthPartData.GetHashCode()
                ^ WeekHeaderPartData.GetHashCode()
                ^ CellPartData.GetHashCode();
        }

        /// <summary>
        /// コピーを取得する
        /// </summary>
        /// <returns>コピー</returns>
        public object Clone()
        {
            // Every member is cloned in turn, so the copy shares no cell or part object with the
            // original and editing one leaves the other untouched.
            return new CalendarDrawData()
            {
                YearCell = (CalendarCellDrawData)YearCell.Clone(),
                MonthCell = (CalendarCellDrawData)MonthCell.Clone(),
                WeekHeaderCell = (CalendarCellDrawData)WeekHeaderCell.Clone(),
                SunCell = (CalendarCellDrawData)SunCell.Clone(),
                MonCell = (CalendarCellDrawData)MonCell.Clone(),
                TueCell = (CalendarCellDrawData)TueCell.Clone(),
                WedCell = (CalendarCellDrawData)WedCell.Clone(),
                ThuCell = (CalendarCellDrawData)ThuCell.Clone(),
                FriCell = (CalendarCellDrawData)FriCell.Clone(),
                SatCell = (CalendarCellDrawData)SatCell.Clone(),
                OutRangeCell = (CalendarCellDrawData)OutRangeCell.Clone(),
                HolidayCell = (CalendarCellDrawData)HolidayCell.Clone(),
                YearPartData = (CalendarPartData)YearPartData.Clone(),
                MonthPartData = (CalendarPartData)MonthPartData.Clone(),
                WeekHeaderPartData = (CalendarPartData)WeekHeaderPartData.Clone(),
                CellPartData = (CalendarPartData)CellPartData.Clone(),
            };
        }

        #endregion
    }

    /// <summary>
    /// カレンダー一部分の描画データ
    /// </summary>
    public class CalendarCellDrawData : IEquatable<CalendarCellDrawData>, ICloneable
    {

        /// <summary>
        /// 背景を描画する
        /// </summary>
        public bool FillCell { get; set; }

        /// <summary>
        /// 背景色
        /// </summary>
        public Color CellBackColor { get; set; } = Color.FromArgb(255, 255, 255);

        /// <summary>
        /// フォントカラー
        /// </summary>
        public Color CellFontColor { get; set; } = Color.FromArgb(255, 128, 128);


        /// <summary>
        /// インスタンスを作成する
        /// </summary>
        /// <param name="cellBackColor">背景色</param>
        /// <param name="cellFontColor">フォントカラー</param>
        /// <param name="fillCell">背景を描画するかどうか</param>
        public CalendarCellDrawData(Color cellBackColor, Color cellFontColor, bool fillCell)
        {
            // The property initializers run before this body, so the defaults written on the
            // properties are replaced by these arguments. This is the only constructor, so every
            // instance is built with explicit colors and fill flag.
            this.CellBackColor = cellBackColor;
            this.CellFontColor = cellFontColor;
            this.FillCell = fillCell;
        }

        /// <summary>
        /// 日曜日の描画データを作る
        /// </summary>
        /// <returns>一部分の描画データ</returns>
        public static CalendarCellDrawData CreateSun()
        {
            // The three-argument Color.FromArgb takes red, green and blue and sets alpha to 255.
            // The four-argument form used by the other factories takes alpha first.
            return new CalendarCellDrawData(Color.FromArgb(255, 255, 255), Color.FromArgb(255, 128, 128), false);

        }
        /// <summary>
        /// 土曜日の描画データを作る
        /// </summary>
        /// <returns>土曜日の描画データ</returns>
        public static CalendarCellDrawData CreateSat()
        {
            // Each factory returns a new instance on every call, so properties initialized from
            // the same factory do not share one object.
            return new CalendarCellDrawData(Color.FromArgb(255, 255, 255), Color.FromArgb(255, 128, 128, 255), false);
        }
        /// <summary>
        /// 普通の曜日の描画データを作る
        /// </summary>
        /// <returns>普通の曜日の描画データ</returns>
        public static CalendarCellDrawData CreateOtherWeek()
        {
            return new CalendarCellDrawData(Color.FromArgb(255, 255, 255), Color.FromArgb(255, 0, 0, 0), false);
        }
        /// <summary>
        /// 範囲外の月の描画
        /// </summary>
        /// <returns>範囲外の月の描画</returns>
        public static CalendarCellDrawData CreateOutRangeMonth()
        {
            // The only factory that turns on FillCell, so out-of-month days get a filled
            // background while the other styles leave the background unfilled.
            return new CalendarCellDrawData(Color.FromArgb(255, 223, 223, 223), Color.FromArgb(255, 64, 64, 64), true);
        }
        /// <summary>
        /// 年や月などその他の描画
        /// </summary>
        /// <returns>年や月などその他の描画</returns>
        public static CalendarCellDrawData CreateOther()
        {
            return new CalendarCellDrawData(Color.FromArgb(255, 255, 255, 255), Color.FromArgb(255, 0, 0, 0), false);
        }

        /// <summary>
        /// 背景ブラシを作成する
        /// </summary>
        /// <returns>背景ブラシ</returns>
        public Brush CreateBackBrush()
        {
            // A new SolidBrush is created on every call. The caller owns it and must dispose it,
            // as the drawer does with using blocks.
            return new SolidBrush(CellBackColor);
        }
        /// <summary>
        /// フォントブラシを作成する
        /// </summary>
        /// <returns>フォントブラシ</returns>
        public Brush CreateFontBrush()
        {
            // Same ownership as CreateBackBrush: the caller disposes the returned brush.
            return new SolidBrush(CellFontColor);
        }

        /// <summary>
        /// 出力する
        /// </summary>
        /// <param name="w">出力先ストリーム</param>
        public void Write(BinaryWriter w)
        {
            // Layout: an int version of 1, the back color as a packed 32-bit ARGB int, the font
            // color the same way, then FillCell as a single byte.
            int ver = 1;
            w.Write(ver);


            w.Write(CellBackColor.ToArgb());
            w.Write(CellFontColor.ToArgb());
            w.Write(FillCell);

        }
        /// <summary>
        /// 読み込んでインスタンスを作成する
        /// </summary>
        /// <param name="r">読み込み元ストリーム</param>
        /// <returns>一部分の描画データ</returns>
        public static CalendarCellDrawData CreateRead(BinaryReader r)
        {
            {
                // A wrong version throws FormatException before any color is read.
                int ver = r.ReadInt32();
                if (ver != 1)
                {
                    throw new FormatException("バージョンの不一致 CalendarCellDrawData");
                }
            }



            // Field order must match Write: back color, font color, then the fill flag.
            int bk = r.ReadInt32();
            int font = r.ReadInt32();
            bool fill = r.ReadBoolean();
            // Color.FromArgb(int) rebuilds each color from its packed value, so alpha survives the
            // round trip. A color that was set from a named Color comes back unnamed, and Color's
            // == also compares that naming, so such a restored cell would not equal the original.
            return new CalendarCellDrawData(Color.FromArgb(bk), Color.FromArgb(font), fill);
        }

        #region IEquatable<CalendarCellDrawData>

        /// <summary>
        /// 比較する
        /// </summary>
        /// <param name="obj">比較対象</param>
        /// <returns>比較結果</returns>
        public override bool Equals(object obj)
        {
            if (obj == null || GetType() != obj.GetType())
            {
                return false;//違う型
            }
            if (ReferenceEquals(this, obj))
            {
                return true;//参照が同じなので同値
            }
            return EqualsInner((CalendarCellDrawData)obj);
        }

        /// <summary>
        /// 比較する
        /// </summary>
        /// <param name="other">比較対象</param>
        /// <returns>比較結果</returns>
        public bool Equals(CalendarCellDrawData other)
        {
            if (other == null || GetType() != other.GetType())
            {
                return false;//違う型
            }
            if (ReferenceEquals(this, other))
            {
                return true;//参照が同じなので同値
            }
            return EqualsInner(other);
        }
        private bool EqualsInner(CalendarCellDrawData other)
        {
            // Color's == compares the ARGB value together with the known-color state, not only the
            // channels.
            return CellBackColor == other.CellBackColor && CellFontColor == other.CellFontColor && FillCell == other.FillCell;
        }

        /// <summary>
        /// ハッシュコードを取得する
        /// </summary>
        /// <returns>ハッシュコード</returns>
        public override int GetHashCode()
        {
            // XOR of the same three values that EqualsInner compares keeps equal cells at equal
            // hashes.
            return CellBackColor.GetHashCode() ^ CellFontColor.GetHashCode() ^ FillCell.GetHashCode();
        }

        /// <summary>
        /// コピーを取得する
        /// </summary>
        /// <returns>コピーしたデータオブジェクト</returns>
        public object Clone()
        {
            // All three members are value types, so passing them to the constructor yields a fully
            // independent copy.
            return new CalendarCellDrawData(CellBackColor, CellFontColor, FillCell);
        }

        #endregion

    }

    /// <summary>
    /// 一部分の描画データ
    /// </summary>
    public class CalendarPartData : IEquatable<CalendarPartData>, ICloneable
    {
        /// <summary>
        /// 文字列サイズのマージン
        /// </summary>
        public float TextOffsetX { get; set; }
        /// <summary>
        /// 文字列サイズのマージン
        /// </summary>
        public float TextOffsetY { get; set; }

        /// <summary>
        /// フォントパラメータ
        /// </summary>
        public FontParameter FontParam { get; set; } = FontParameter.CreateDefaultMSM();

        /// <summary>
        /// 文字列オブジェクト
        /// </summary>
        public StringFormatParameter FontFormat { get; set; } = new StringFormatParameter() { FormatFlags = StringFormatFlags.NoWrap | StringFormatFlags.NoClip };

        /// <summary>
        /// フォントの縮尺比率
        /// </summary>
        public float FontSizeRatio { get; set; } = 1.0f;


        /// <summary>
        /// 描画エリアを計算して矩形を作成する
        /// </summary>
        /// <param name="rect">base矩形</param>
        /// <returns>計算後の矩形</returns>
        public Rectangle ApplyMargin(Rectangle rect)
        {
            // TextOffsetX and TextOffsetY are fractions of the rectangle's size, not pixels, and
            // the int cast truncates the products toward zero. Example: rect (10, 20, 100, 50)
            // with offsets 0.1 and 0.2 gives left = 10 and top = 10.
            int left = (int)(TextOffsetX * rect.Width);
            int top = (int)(TextOffsetY * rect.Height);

            // Only the left and top edges move while right and bottom stay put, so the offset
            // shrinks the area instead of shifting it. In the example, l = 20, t = 30, r = 110 and
            // b = 70.
            int l = rect.Left + left;
            int r = rect.Right;
            int t = rect.Top + top;
            int b = rect.Bottom;
            // An offset of 1.0 or more leaves no width or height (e.g. TextOffsetX 1.2 on width
            // 100 puts l past r), and Rectangle.Empty is returned instead of a rectangle of
            // negative size.
            if (r - l <= 0)
            {
                return Rectangle.Empty;
            }
            if (b - t <= 0)
            {
                return Rectangle.Empty;
            }
            // The example yields FromLTRB(20, 30, 110, 70), an area 90 by 40. Negative offsets
            // move the left or top edge outward and enlarge the area.
            return Rectangle.FromLTRB(l, t, r, b);
        }

        /// <summary>
        /// フォントを作成する
        /// </summary>
        /// <param name="rect">最大大きさを決めて矩形</param>
        /// <returns>GDIフォント</returns>
        public Font CreateFont(Rectangle rect)
        {
            // The size is the shorter side times FontSizeRatio, e.g. a 100 by 50 rectangle with
            // ratio 0.5 gives 25.
            float desiredFontSize = Math.Min(rect.Width, rect.Height) * FontSizeRatio;
            // The size is stored on the FontParam object itself, so the last computed size stays
            // on it, and on anything else holding the same reference, until the next call.
            FontParam.Size = desiredFontSize;
            // The drawer disposes the returned font with a using block.
            return FontParam.CreateGdiObject();
        }
        /// <summary>
        /// フォーマット設定を作成する
        /// </summary>
        /// <returns>GDI文字列フォーマット</returns>
        public StringFormat CreateStringFormat()
        {
            return FontFormat.CreateGdiObject();
        }

        /// <summary>
        /// 出力する
        /// </summary>
        /// <param name="w">出力先ストリーム</param>
        public void Write(BinaryWriter w)
        {
            // Layout: version 1, the font parameter block, the string-format block, then
            // TextOffsetX, TextOffsetY and FontSizeRatio as 4-byte floats. CreateRead expects
            // exactly this order.
            int ver = 1;
            w.Write(ver);
            FontParam.Write(w);
            FontFormat.Write(w);
            w.Write(TextOffsetX);
            w.Write(TextOffsetY);
            w.Write(FontSizeRatio);
        }
        /// <summary>
        /// 読み込んでインスタンスを作成する
        /// </summary>
        /// <param name="r">読み込み元ストリーム</param>
        /// <returns>一部分の描画データ</returns>
        public static CalendarPartData CreateRead(BinaryReader r)
        {
            {
                // A wrong version throws FormatException before the nested blocks are read.
                int ver = r.ReadInt32();
                if (ver != 1)
                {
                    throw new FormatException("バージョンの不一致 CalendarPartData");
                }
            }
            // The nested blocks come first, in the order Write emits them, and the three floats
            // follow.
            FontParameter font = FontParameter.ReadCreate(r);
            StringFormatParameter format = StringFormatParameter.ReadCreate(r);

            // mx, my and fx map to TextOffsetX, TextOffsetY and FontSizeRatio, in that order.
            float mx = r.ReadSingle();
            float my = r.ReadSingle();
            float fx = r.ReadSingle();

            return new CalendarPartData()
            {
                FontParam = font,
                FontFormat = format,
                TextOffsetX = mx,
                TextOffsetY = my,
                FontSizeRatio = fx,
            };
        }

        #region IEquatable<CalendarPartData>

        /// <summary>
        /// 比較する
        /// </summary>
        /// <param name="obj">比較対象</param>
        /// <returns>比較結果</returns>
        public override bool Equals(object obj)
        {
            if (obj == null || GetType() != obj.GetType())
            {
                return false;//違う型
            }
            if (ReferenceEquals(this, obj))
            {
                return true;//参照が同じなので同値
            }
            return EqualsInner((CalendarPartData)obj);
        }

        /// <summary>
        /// 比較する
        /// </summary>
        /// <param name="other">比較対象</param>
        /// <returns>比較結果</returns>
        public bool Equals(CalendarPartData other)
        {
            if (other == null || GetType() != other.GetType())
            {
                return false;//違う型
            }
            if (ReferenceEquals(this, other))
            {
                return true;//参照が同じなので同値
            }
            return EqualsInner(other);
        }
        private bool EqualsInner(CalendarPartData other)
        {
            // The floats are compared exactly with ==, so offsets or ratios that differ only by
            // rounding count as different.
            return FontParam.Equals(other.FontParam) &&
                FontFormat.Equals(other.FontFormat) &&
                TextOffsetX == other.TextOffsetX &&
                TextOffsetY == other.TextOffsetY &&
                FontSizeRatio == other.FontSizeRatio;
        }
        /// <summary>
        /// ハッシュコードを取得する
        /// </summary>
        /// <returns>ハッシュコード</returns>
        public override int GetHashCode()
        {
            // Combines the same five members that EqualsInner uses, so equal parts hash alike.
            return FontParam.GetHashCode() ^
                FontFormat.GetHashCode() ^
                TextOffsetX.GetHashCode() ^
                TextOffsetY.GetHashCode() ^
                FontSizeRatio.GetHashCode();
        }

        /// <summary>
        /// コピーを取得する
        /// </summary>
        /// <returns>コピーしたデータオブジェクト</returns>
        public object Clone()
        {
            // FontParam and FontFormat are cloned rather than shared, so a later CreateFont on the
            // copy resizes only the copy's font parameters.
            return new CalendarPartData()
            {
                FontParam = (FontParameter)FontParam.Clone(),
                FontFormat = (StringFormatParameter)FontFormat.Clone(),
                TextOffsetX = TextOffsetX,
                TextOffsetY = TextOffsetY,
                FontSizeRatio = FontSizeRatio,
            };
        }

        #endregion
    }
}
