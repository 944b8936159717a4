/*
 * Breaks a calendar shape into separate ShapeTextRect shapes: an optional year band, an optional
 * month band, an optional row of seven weekday headers, and NumLines rows of seven day cells.
 * ToShapePolygon derives the drawing rectangle and style objects from the calendar edge and passes
 * them to SeparateParts. SeparateParts lays the parts out top to bottom by advancing a running y
 * coordinate, and gives the day grid whatever height is left. Each part helper builds its shapes
 * the same way: place the corner vertices, size the font from the area, then set text, format,
 * margin, brush and fill flags.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using WelmeRex.CalendarLib.Data;
using WelmeRex.CalendarLib.Forms.Data;
using WelmeRex.DrawUtil.DrawParameters;
using WelmeRex.DrawUtil.DrawUtils;
using WelmeRex.DrawUtil.GdiUtils;
using WelmeRex.ShapeLib.VEShapes;
using System;
using WelmeRex.Beldavia.SolriTia;

namespace WelmeRex.Beldavia.BeldaviaShapes
{
	public class ShapeCalendarConverter
	{
		public static List<ShapeBase> ToShapePolygon ( ShapeCalendar sourceShape )
		{
			// The cast assumes the main edge is a BeldaviaEdgeCalendar, as installed by
			// ShapeCalendar.CopyResource.
			BeldaviaEdgeCalendar cal = (BeldaviaEdgeCalendar)sourceShape.GetMainEdge();

			// ラインの向きと矩形描画エリアを得る
			Point[] source_lines = LineChecker.NormalizeLines ( cal.GetPointArray() );
			// With fewer than two normalised points there is no rectangle, so null is returned
			// instead of a list.
			if ( source_lines.Length < 2 )
				return ( null );
			// Only the first two points define the area; any further points are not used here.
			Rectangle draw_area = RectUtil.Point2Rect ( source_lines[0], source_lines[1] );

			// カレンダー描画に必要はスタイルを取得する
			PenParameter  defaultPen = (PenParameter)cal.GdiPenParam.Clone();
			BrushParameter defaultBrush = (BrushParameter)cal.GdiBrushParam.Clone();
			FillParameter fillParam = (FillParameter)cal.FillParam.Clone();

			// 分解を実行する
			return ( SeparateParts ( draw_area, cal.GenerateData, cal.DrawData, defaultPen, defaultBrush, fillParam ) );
		}

		/// <summary>
		/// １つのカレンダーを分解する
		/// </summary>
		/// <param name="drawArea">描画エリア</param>
		/// <param name="generateData">生成パラメータ</param>
		/// <param name="drawData">描画パラメータ</param>
		/// <param name="defaultPen">生成値：ペン情報</param>
		/// <param name="defaultBrush">生成値：ブラシ情報</param>
		/// <param name="fillParam">生成値：塗りつぶし情報</param>
		/// <returns>分解された形状リスト</returns>
		private static List<ShapeBase> SeparateParts (
			Rectangle drawArea,
			CalendarGenerateData generateData,
			CalendarDrawData drawData,
			PenParameter defaultPen,
			BrushParameter defaultBrush,
			FillParameter fillParam )
		{
			// Example: a 700 x 500 area at y 100 gives h 50, hh 25 and yw 100, so with all headers
			// shown the year fills y 100 to 150, the month 150 to 200 and the weekday row 200 to
			// 225.
			int w = drawArea.Width;
			int sw = drawArea.Width;
			int sh = drawArea.Height;
			int h = sh / 10;
			int hh = h / 2;		// ヘッダー部分の高さ（weekHeader用)
			int dy = drawArea.Y;	// 開始Y座標

			// Integer division leaves any remainder unused: a width of 705 still gives 100-pixel
			// columns and 5 spare pixels on the right.
			int yw = sw / 7;		// 1列の幅

			// 結果用変数宣言
			var list = new List<ShapeBase>();

			// 必要な項目を作成する
			if (generateData.VisibleYear)
			{
				var shape = SeparateYear(
					generateData, drawData, 
					new Point(drawArea.X,dy), 
					w, h, 
					defaultBrush, fillParam);
				// dy only advances for parts that are shown, so a hidden band gives its height to
				// the day cells.
				dy += h;
				list.Add(shape);
			}

			if (generateData.VisibleMonth)
			{
				var shape = SeparateMonth(
					generateData, drawData, 
					new Point(drawArea.X,dy), 
					w, h, 
					defaultBrush, fillParam);
				dy += h;
				list.Add(shape);
			}

			if (generateData.VisibleWeek)
			{
				var shapes = SeparateWeekHeader(
					generateData, drawData,
					new Point(drawArea.X,dy),
					hh, yw,
					defaultPen, fillParam );
				dy += hh;
				list.AddRange(shapes);
			}
			// ちょい上で値を減らしているので、残った高さでやる
			int cell_h =  (drawArea.Height - (dy - drawArea.Y)) / generateData.NumLines;
			var day_shapes = SeparateDays(
				generateData, drawData, 
				new Point(drawArea.X,dy),
				sh,
				new Size(yw,cell_h),
				defaultPen, fillParam );

			list.AddRange(day_shapes);

			// 全部入りを返す
			return list;
		}

		// 年を作成する(右側）
		private static ShapeTextRect SeparateYear (
			CalendarGenerateData generateData,
			CalendarDrawData drawData, 
			Point pt,
			int w, int headerHeight,
			BrushParameter defaultBrush,
			FillParameter fillParam )
		{
			var temp_shape = ShapeTextRect.CreateShape();
			var edge = temp_shape.GetEdgeMain();

			// The year band spans the full width at the current y; its font, colour, format and
			// margin come from the year part and cell data.
			var area = new Rectangle(pt, new Size(w, headerHeight));

			temp_shape.GetVertexSP().SetPos(temp_shape, area.Location, true);
			temp_shape.GetVertexEP().SetPos(temp_shape,new Point(area.Right, area.Bottom), true );

			CalendarPartData part = drawData.YearPartData;
			CalendarCellDrawData cell = drawData.YearCell;

			// Font size scales with the shorter side: a 700 x 50 band with a ratio of 0.8 gets
			// size 40.
			float size = Math.Min ( area.Width, area.Height ) * part.FontSizeRatio;

			edge.TextParam.GdiFontParam = (FontParameter)part.FontParam.Clone();
			edge.TextParam.GdiFontParam.Size = size;
			edge.TextParam.GdiFontBrushParam = new BrushParameter ( cell.CellFontColor );
			edge.TextParam.TextFormat = (StringFormatParameter)part.FontFormat.Clone();
			edge.TextParam.DispText = generateData.Year.ToString();

			var m_area = part.ApplyMargin(area);
			// Margins takes left, right, top and bottom, so only the left and top insets from
			// ApplyMargin carry over; right and bottom are zero.
			Margins margin = new Margins ( m_area.Left - area.Left, 0, m_area.Top - area.Top, 0 );
			edge.TextParam.Margin = margin;

			// The band takes the calendar's brush and fill settings, but with frame drawing
			// switched off.
			edge.GdiBrushParam = (BrushParameter)defaultBrush.Clone();
			edge.FillParam =  (FillParameter)fillParam.Clone();
			edge.FillParam.SetDrawFlagFrame(false);

			return (temp_shape);
		}

		// 月を作成する(左側）
		private static ShapeTextRect SeparateMonth (
			CalendarGenerateData generateData,
			CalendarDrawData drawData, 
			Point pt,
			int w, int headerHeight,
			BrushParameter defaultBrush,
			FillParameter fillParam )
		{
			var temp_shape = ShapeTextRect.CreateShape();
			var edge = temp_shape.GetEdgeMain();

			// Same layout and styling steps as SeparateYear, but with the month part data and
			// GetMonthLabel as the text.
			var area = new Rectangle(pt, new Size(w, headerHeight));

			temp_shape.GetVertexSP().SetPos(temp_shape, area.Location, true );
			temp_shape.GetVertexEP().SetPos(temp_shape, new Point(area.Right, area.Bottom), true );

			CalendarPartData part = drawData.MonthPartData;
			CalendarCellDrawData cell = drawData.MonthCell;

			float size = Math.Min ( area.Width, area.Height ) * part.FontSizeRatio;

			edge.TextParam.GdiFontParam = (FontParameter)part.FontParam.Clone();
			edge.TextParam.GdiFontParam.Size = size;
			edge.TextParam.GdiFontBrushParam = new BrushParameter ( cell.CellFontColor );
			edge.TextParam.TextFormat = (StringFormatParameter)part.FontFormat.Clone();
			edge.TextParam.DispText = generateData.GetMonthLabel();

			var m_area = part.ApplyMargin(area);
			Margins margin = new Margins ( m_area.Left - area.Left, 0, m_area.Top - area.Top, 0 );
			edge.TextParam.Margin = margin;

			edge.GdiBrushParam = (BrushParameter)defaultBrush.Clone();
			edge.FillParam =  (FillParameter)fillParam.Clone();
			edge.FillParam.SetDrawFlagFrame(false);

			return (temp_shape);
		}

		// 週ヘッダーを作成する
		private static List<ShapeBase> SeparateWeekHeader (
			CalendarGenerateData generateData,
			CalendarDrawData drawData, 
			Point pt,
			int weekHeaderHeight,
			int colSize,
			PenParameter defaultPen,
			FillParameter fillParam )
		{
			// 結果変数を宣言
			var list = new List<ShapeBase>();	

			// 1週間７日分のヘッダーを作る
			for ( int i=0; i <7;i++ )
			{
				var temp_shape = ShapeTextRect.CreateShape();
				var edge = temp_shape.GetEdgeMain();

				// Columns run left to right from pt.X, each colSize wide; with colSize 100, column
				// 3 starts at pt.X + 300.
				int x=colSize*i+pt.X;
				int y=pt.Y;
				var area = new Rectangle ( x, y, colSize, weekHeaderHeight );
				
				// 曜日を得る
				var org_dow = (int)generateData.StartWeek + i;
				// The weekday wraps past Saturday: a StartWeek of Saturday (6) plus i = 3 gives 9,
				// reduced to 2, which is Tuesday.
				if ( org_dow >= 7 )
					org_dow -= 7;

				var dow = (DayOfWeek)org_dow;

				// 該当曜日のセル情報(Header)
				var cell = drawData.WeekHeaderCell;
				var part = drawData.WeekHeaderPartData;

				// 曜日文字を得る
				string dow_string = generateData.GetWeekLabel(dow);

				temp_shape.GetVertexSP().SetPos(temp_shape, area.Location, true );
				temp_shape.GetVertexEP().SetPos(temp_shape,new Point(area.Right,area.Bottom), true );


				float size = Math.Min ( area.Width, area.Height ) * part.FontSizeRatio;
				edge.TextParam.GdiFontParam = (FontParameter)part.FontParam.Clone();
				edge.TextParam.GdiFontParam.Size = size;
				edge.TextParam.GdiFontBrushParam = new BrushParameter ( cell.CellFontColor );
				edge.TextParam.TextFormat = (StringFormatParameter)part.FontFormat.Clone();
				edge.TextParam.DispText = dow_string;

				var m_area = part.ApplyMargin(area);
				Margins margin = new Margins ( m_area.Left - area.Left, 0, m_area.Top - area.Top, 0 );
				edge.TextParam.Margin = margin;

				// Unlike the year and month bands, headers use the cell's own back colour and the
				// calendar pen, and are filled only when cell.FillCell is set.
				edge.GdiBrushParam = new BrushParameter( cell.CellBackColor);
				edge.GdiPenParam = (PenParameter)defaultPen.Clone();
				edge.FillParam = (FillParameter)fillParam.Clone();
				edge.FillParam.SetDrawFlagFill(cell.FillCell);

				list.Add(temp_shape);
			}

			return list;
		}

		// 行数分の日付セルを作る
		private static List<ShapeBase> SeparateDays (
			CalendarGenerateData generateData,
			CalendarDrawData drawData, 
			Point pt,
			int drawAreaHeight,
			Size cellSize,
			PenParameter defaultPen,
			FillParameter fillParam )
		{
			// 結果変数を宣言
			var list = new List<ShapeBase>();	

			// 日付を配置する
			for ( int y=0; y < generateData.NumLines;y++ )
			{
				// Cells are created row by row; within each row x runs through the seven weekday
				// columns.
				for ( int x=0; x <7;x++ )
				{
					var temp_shape = ShapeTextRect.CreateShape();
					var edge = temp_shape.GetEdgeMain();

					int bx = cellSize.Width*x + pt.X;
					// With 100 x 75 cells starting at (0, 225), column 3 of row 2 sits at (300,
					// 375).
					int by = cellSize.Height*y + pt.Y;
					var area = new Rectangle ( new Point(bx,by), cellSize );
				
					// 日付情報を得る
					var md = generateData.GetMonthDay( x, y );
				
					// データ情報
					CalendarPartData part = drawData.CellPartData;
					// The date from GetMonthDay supplies the label through its Day and selects
					// this cell's style through GetWeekCell.
					CalendarCellDrawData cell = drawData.GetWeekCell(md);


					// 日にちサイズとマージンを得る
					float size = Math.Min ( area.Width, area.Height ) * part.FontSizeRatio;

					temp_shape.GetVertexSP().SetPos(temp_shape, area.Location,true);
					temp_shape.GetVertexEP().SetPos(temp_shape,new Point(area.Right,area.Bottom),true);

					edge.TextParam.GdiFontParam = (FontParameter)part.FontParam.Clone();
					edge.TextParam.GdiFontParam.Size = size;
					edge.TextParam.GdiFontBrushParam = new BrushParameter ( cell.CellFontColor );
					edge.TextParam.TextFormat = (StringFormatParameter)part.FontFormat.Clone();
					edge.TextParam.DispText = md.Day.ToString();

					var m_area = part.ApplyMargin(area);
					Margins margin = new Margins ( m_area.Left - area.Left, 0, m_area.Top - area.Top, 0);
					edge.TextParam.Margin = margin;

					// Back colour and whether to fill come from that per-date cell style, so these
					// can differ from cell to cell.
					edge.GdiBrushParam = new BrushParameter ( cell.CellBackColor );
					edge.GdiPenParam = (PenParameter)defaultPen.Clone();
					edge.FillParam = (FillParameter)fillParam.Clone();
					edge.FillParam.SetDrawFlagFill(cell.FillCell);

					list.Add(temp_shape);
				}
			}

			return list;
		}
	}
}
