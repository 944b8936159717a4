/*
 * Paints a month calendar into a rectangle with GDI+. It stacks optional year and month title rows
 * and an optional weekday header row above a grid of seven columns by NumLines rows of day
 * numbers. Draw splits the area and passes a running top coordinate down, and each section takes
 * its colors from a CalendarCellDrawData and its font and margins from a CalendarPartData. Every
 * brush, font and string format is created per section or per cell and disposed right after use.
 * Font sizing writes into the shared FontParam objects, so drawing also changes the draw data.
 */
using WelmeRex.CalendarLib.Forms.Data;
using WelmeRex.CalendarLib.Data;
using WelmeRex.DrawUtil.GdiUtils;
using System;
using System.Drawing;

namespace WelmeRex.CalendarLib.Forms.Drawers
{
    /// <summary>
    /// カレンダー描画用クラス
    /// </summary>
    public class CalendarDrawer
    {
        /// <summary>
        /// カレンダーを描画する
        /// </summary>
        /// <param name="g">描画デバイス</param>
        /// <param name="drawArea">描画エリア(全体)</param>
        /// <param name="generateData">生成済みのカレンダーデータ</param>
        /// <param name="drawData">描画情報</param>
        /// <param name="defaultPen">ペン</param>
        /// <param name="defaultBrush">ブラシ</param>
        public void Draw(Graphics g, Rectangle drawArea, CalendarGenerateData generateData, CalendarDrawData drawData, Pen defaultPen, Brush defaultBrush)
        {
            // Example for a 700 by 500 area with every section shown: each title row is 50 high,
            // the weekday row 25, the columns 100 wide, and the day rows share the remaining 375.
            int w = drawArea.Width;
            int h = drawArea.Height;

            //タイトル・年行
            int yHeaderHeight = h / 10;
            //曜日行 高さは年月行の半分
            int wHeaderHeight = yHeaderHeight / 2;

            // yy is the top of the next section. It advances only for sections that are shown, so
            // hidden ones leave no gap.
            int yy = drawArea.Y;
            // Integer division can leave up to six pixels unpainted on the right, e.g. a width of
            // 706 gives columns of 100.
            int colWidth = w / 7;


            if (generateData.VisibleYear)
            {
                DrawYear(generateData, drawData, g, new Point(drawArea.X, yy), w, yHeaderHeight, defaultBrush);
                yy += yHeaderHeight;
            }
            if (generateData.VisibleMonth)
            {
                DrawMonth(generateData, drawData, g, new Point(drawArea.X, yy), w, yHeaderHeight, defaultBrush);
                yy += yHeaderHeight;
            }
            if (generateData.VisibleWeek)
            {
                DrawWeekHeader(generateData, drawData, g, new Point(drawArea.X, yy), wHeaderHeight, colWidth, defaultPen);
                yy += wHeaderHeight;
            }
            //日の分だけ高さを作る
            int rowHeight = (drawArea.Height - (yy - drawArea.Y)) / generateData.NumLines;
            // Rows share whatever height the headers left, e.g. 375 / 6 = 62 with 3 pixels left
            // over at the bottom. NumLines must be positive, because zero makes the division above
            // throw DivideByZeroException.
            DrawDays(generateData, drawData, g, new Point(drawArea.X, yy), h, new Size(colWidth, rowHeight), defaultPen);
        }

        /// <summary>
        /// ヘッダー部分を描画する
        /// </summary>
        /// <param name="dc">描画デバイス</param>
        /// <param name="pt">描画開始位置</param>
        private void DrawYear(CalendarGenerateData generateData, CalendarDrawData drawData, Graphics dc, Point pt, int w, int headerHeight, Brush defaultBrush)
        {
            Rectangle rectParam = new Rectangle(pt, new Size(w, headerHeight));//はめ込む
            using (Font fnt = drawData.YearPartData.CreateFont(rectParam))
            using (Brush fontBrush = drawData.YearCell.CreateFontBrush())
            using (StringFormat format = drawData.YearPartData.CreateStringFormat())
            {
                // Only YearCell's font color is used here. The background comes from defaultBrush
                // and is filled only when one is given.
                if (defaultBrush != null)
                {
                    dc.FillRectangle(defaultBrush, rectParam);
                }
                dc.DrawString(generateData.Year.ToString(), fnt, fontBrush, drawData.YearPartData.ApplyMargin(rectParam), format);
            }
        }
        /// <summary>
        /// 月を描画する
        /// </summary>
        /// <param name="dc">描画デバイス</param>
        /// <param name="pt">描画開始位置</param>
        private void DrawMonth(CalendarGenerateData generateData, CalendarDrawData drawData, Graphics dc, Point pt, int w, int headerHeight, Brush defaultBrush)
        {
            Rectangle rectParam = new Rectangle(pt, new Size(w, headerHeight));//はめ込む
            using (Font fnt = drawData.MonthPartData.CreateFont(rectParam))
            using (Brush fontBrush = drawData.MonthCell.CreateFontBrush())
            using (StringFormat format = drawData.MonthPartData.CreateStringFormat())
            {
                // As in the year row, MonthCell supplies only the font color, and the fill comes
                // from defaultBrush.
                if (defaultBrush != null)
                {
                    dc.FillRectangle(defaultBrush, rectParam);
                }
                string l = generateData.GetMonthLabel();

                dc.DrawString(l, fnt, fontBrush, drawData.MonthPartData.ApplyMargin(rectParam), format);
            }
        }
        /// <summary>
        /// 曜日列を描画する
        /// </summary>
        /// <param name="dc">描画デバイス</param>
        /// <param name="pt">描画開始位置</param>
        private void DrawWeekHeader(CalendarGenerateData generateData, CalendarDrawData drawData, Graphics dc, Point pt, int weekHeaderHeight, int colSize
            , Pen defaultPen)
        {
            for (int i = 0; i < 7; i++)
            {
                int x = colSize * i + pt.X;
                int y = pt.Y;
                Rectangle rect = new Rectangle(x, y, colSize, weekHeaderHeight);
                RectangleF rectF = new RectangleF(x, y, colSize, weekHeaderHeight);

                // Columns start at StartWeek and wrap past Saturday. With StartWeek Monday (1),
                // column 6 gives 7, which becomes 0, Sunday.
                int di = (int)generateData.StartWeek + i;
                if (di >= 7)
                {
                    di -= 7;
                }
                DayOfWeek week = (DayOfWeek)di;

                string label = generateData.GetWeekLabel(week);

                var weekHeaderCell = drawData.WeekHeaderCell;
                var weekHeaderPart = drawData.WeekHeaderPartData;


                // 指定矩形内に 最大限の大きさで表示できるフォントサイズを計算します。
                float desiredFontSize = Math.Min(rect.Width, rect.Height) * weekHeaderPart.FontSizeRatio;
                // The starting size is written into the shared WeekHeaderPartData.FontParam before
                // it is passed to CalculateFontSize, and it stays there after drawing.
                weekHeaderPart.FontParam.Size = desiredFontSize;


                float fontSize = DrawStringUtility.CalculateFontSize(dc, label, rectF, weekHeaderPart.FontParam, weekHeaderPart.FontFormat);
                // The computed size is scaled by FontSizeRatio and held at no less than 2.0, so a
                // very narrow column still gets a usable font.
                fontSize *= weekHeaderPart.FontSizeRatio;
                if (fontSize <= 2.0f)
                {
                    fontSize = 2.0f;
                }

                // The final size goes onto a clone, so the shared FontParam keeps the size set
                // above and each column can use its own label-dependent size.
                var fml = (FontParameter)weekHeaderPart.FontParam.Clone();
                fml.Size = fontSize;


                using (Brush backgroundBrush = weekHeaderCell.CreateBackBrush())
                using (Font font = fml.CreateGdiObject())
                using (Brush fontBrush = weekHeaderCell.CreateFontBrush())
                using (StringFormat format = weekHeaderPart.CreateStringFormat())
                {
                    if (weekHeaderCell.FillCell)
                    {
                        dc.FillRectangle(backgroundBrush, rect);
                    }
                    if (defaultPen != null)
                    {
                        dc.DrawRectangle(defaultPen, rect);
                    }
                    // The label is drawn into the full header cell, and WeekHeaderPartData's
                    // offsets are not applied, unlike in the title rows and day cells.
                    dc.DrawString(label, font, fontBrush, rect, format);

                }
            }
        }
        /// <summary>
        /// 日にちを描画する
        /// </summary>
        /// <param name="dc">描画デバイス</param>
        /// <param name="pt">描画開始位置</param>
        private void DrawDays(CalendarGenerateData generateData, CalendarDrawData drawData, Graphics dc, Point pt, int drawAreaHeight, Size cellSize
            , Pen defaultPen)
        {
            // The outer loop walks columns and the inner loop rows, so cells are painted column by
            // column. GetMonthDay takes the column index first and the row index second.
            for (int weekIndex = 0; weekIndex < 7; weekIndex++)
            {
                for (int dayIndex = 0; dayIndex < generateData.NumLines; dayIndex++)
                {
                    int x = cellSize.Width * weekIndex + pt.X;
                    int y = cellSize.Height * dayIndex + pt.Y;
                    Rectangle rect = new Rectangle(new Point(x, y), cellSize);

                    var md = generateData.GetMonthDay(weekIndex, dayIndex);

                    var cellPart = drawData.CellPartData;
                    // The style follows GetWeekCell's precedence: out-of-month, then holiday, then
                    // the day's weekday.
                    CalendarCellDrawData weekCell = drawData.GetWeekCell(md);

                    // Four GDI objects are made and disposed for every cell. CreateFont also
                    // resizes the shared CellPartData.FontParam each time, with the same result
                    // for every cell because cellSize is fixed.
                    using (Brush backgroundBrush = weekCell.CreateBackBrush())
                    using (Font font = cellPart.CreateFont(rect))
                    using (Brush fontBrush = weekCell.CreateFontBrush())
                    using (StringFormat format = cellPart.CreateStringFormat())
                    {
                        if (weekCell.FillCell)
                        {
                            dc.FillRectangle(backgroundBrush, rect);
                        }
                        if (defaultPen != null)
                        {
                            dc.DrawRectangle(defaultPen, rect);
                        }
                        // The day number goes into the margin-reduced rectangle, while the fill
                        // and border use the whole cell.
                        dc.DrawString(md.Day.ToString(), font, fontBrush, cellPart.ApplyMargin(rect), format);
                    }
                }
            }
        }
    }
}
