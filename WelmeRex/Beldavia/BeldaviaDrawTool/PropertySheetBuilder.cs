/*
 * Builds the settings dialog for one drawing shape. It clones the shape, inspects the clone's main
 * edge, and adds a property page for each parameter group that edge carries, whether it shows this
 * by implementing a holder interface or by being one of the Beldavia edge classes. Each page pairs
 * an edit control, filled from the current values when the page is built, with an Apply delegate
 * that later copies the control's values back. Most Apply delegates do not write into the object
 * captured at build time; they call GetMainEdge on their ShapeBase argument and cast it to the
 * same type whose test decided that the page should exist. The builder holds no fields, so each
 * public Create method can also be called on its own to build a single page.
 */
using System.Drawing.Printing;
using System.Collections.Generic;
using System.Windows.Forms;

using WelmeRex.GuiLib;
using WelmeRex.GuiLib.PropertySheets;
using WelmeRex.GuiLib.DrawParamUIs;
using WelmeRex.GuiLib.GdiParamUIs;
using WelmeRex.ShapeLib;
using WelmeRex.ShapeLib.VEShapes;
using WelmeRex.ShapeLib.VEShapeUIs;
using WelmeRex.DrawUtil.GdiUtils;
using WelmeRex.DrawUtil.DrawParameters;
using WelmeRex.Beldavia.SolriTia;
using WelmeRex.Beldavia.BeldaviaDataUIs;
using WelmeRex.CalendarLib.Data;
using WelmeRex.CalendarLib.Forms.Controls;
using WelmeRex.CalendarLib.Forms.Data;

namespace WelmeRex.Beldavia.BeldaviaDrawTool
{
	/// <summary>
	/// プロパティシートビルダー
	/// </summary>
	class PropertySheetBuilder
	{
		/// <summary>
		/// コンストラクタ
		/// </summary>
		public PropertySheetBuilder()
		{
		}

		#region Page:ShapeBase

		/// <summary>
		/// シェイプ以下の各ページを含むプロパティシートを作成する
		/// </summary>
		/// <param name="shp">シェイプ</param>
		/// <param name="shps">シェイプマップ</param>
		/// <returns>プロパティシート</returns>
		public TPropertySheet<ShapeBase> CreatePropertySheet( ShapeBase shp, Dictionary<string, VEShape> shps )
		{
			// The sheet and every page below are built on this clone, not on shp itself.
			ShapeBase data = ( ShapeBase )shp.Clone();

			// The main edge alone decides which pages are offered. The tests below are independent
			// ifs, not else-ifs, so one edge can pass several of them; for example, an edge that
			// holds pen, brush and text parameters gets a pen, a brush and a text page.
			VEEdge main = data.GetMainEdge();

			// The sheet is typed on ShapeBase, as is every page, which matches the first (sdat)
			// parameter of each page's Apply delegate.
			TPropertySheet<ShapeBase> ps = new TPropertySheet<ShapeBase>( data );
			ps.VisibleHelp = false;
			ps.Text = "描画設定";

			// The shape page is added first and for every shape whatever its edge type. It edits
			// the cloned shape object itself, including its name.
			TPropertyPage<ShapeBase, ShapeBase, ShapeEditControl> pg0 = CreateShapePage( data, shps );
			ps.AddPage( pg0 );

			// 線
			if ( main is IPenParamHolder ) {
				IPenParamHolder have_prm = ( IPenParamHolder )main;

				// Pages are added in the order the tests run: pen, brush, fill, the text group,
				// size, gravity, then the pages for the concrete Beldavia edge types.
				TPropertyPage<ShapeBase, IPenParamHolder, PenParamControl> pg1 = CreatePenParamPage( have_prm );
				ps.AddPage( pg1 );
			}

			// ブラシ
			if ( main is IBrushParamHolder ) {
				IBrushParamHolder have_prm = ( IBrushParamHolder )main;

				TPropertyPage<ShapeBase, IBrushParamHolder, BrushParamControl> pg2 = CreateBrushParamPage( have_prm );
				ps.AddPage( pg2 );
			}

			// 塗りつぶし
			if ( main is IFillParamHolder ) {
				IFillParamHolder have_prm = ( IFillParamHolder )main;

				TPropertyPage<ShapeBase, IFillParamHolder, FillParamControl> pg3 = CreateFillParamPage( have_prm );
				ps.AddPage( pg3 );
			}

			// テキスト系
			if ( main is ITextParamHolder ) {
				ITextParamHolder have_prm = ( ITextParamHolder )main;

				// テキストパラメーター
				TPropertyPage<ShapeBase, VETextParameter, TextParamControl> pgtxt = CreateTextParamPage( have_prm );
				// A text holder always gets this text page. The font, font brush, format and
				// margin pages that follow are each added only when their sub-parameter is
				// non-null, so a null sub-parameter means no page for it.
				ps.AddPage( pgtxt );

				// フォント
				if ( have_prm.TextParam.GdiFontParam != null ) {
					// Each of these sub-pages is given the sub-parameter object as its page data,
					// while its Apply delegate reaches the same property again through the main
					// edge of sdat.
					TPropertyPage<ShapeBase, FontParameter, FontParamControl> pg4 =
						CreateFontParamPage( have_prm.TextParam.GdiFontParam );
					ps.AddPage( pg4 );
				}

				// フォントブラシ
				if ( have_prm.TextParam.GdiFontBrushParam != null ) {
					TPropertyPage<ShapeBase, BrushParameter, BrushParamControl> pg5 =
						CreateFontBrushParamPage( have_prm.TextParam.GdiFontBrushParam );
					ps.AddPage( pg5 );
				}

				// 文字書式
				if ( have_prm.TextParam.TextFormat != null ) {
					TPropertyPage<ShapeBase, StringFormatParameter, StringFormatParamControl> pg6 =
						CreateStringFormatParamPage( have_prm.TextParam.TextFormat );
					ps.AddPage( pg6 );
				}

				// 文字列余白
				if ( have_prm.TextParam.Margin != null ) {
					TPropertyPage<ShapeBase, Margins, MarginsControl> pg7 =
						CreateStrMarginParamPage( have_prm.TextParam.Margin );
					ps.AddPage( pg7 );
				}

				// 縁取り文字
				TPropertyPage<ShapeBase, VETextParameter, FontOutlineControl> pg8 =
					CreateStringOutlinePage( have_prm.TextParam );
				// Unlike its neighbours, the outline page has no null check, so every text holder
				// gets it. It receives the whole text parameter because it edits two members of
				// it: the IsOutline flag and the outline pen.
				ps.AddPage( pg8 );

				// 文字列囲み
				if ( have_prm.TextParam.Enclose != null ) {
					// The enclosure line, brush and fill pages are nested inside this check, so
					// none of them can appear while Enclose is null. Each one also needs its own
					// sub-parameter to be non-null.
					VETpEnclose enc = have_prm.TextParam.Enclose;
					TPropertyPage<ShapeBase, VETpEnclose, TpEncloseControl> pg9 =
						CreateStrEncloseParamPage( enc );
					ps.AddPage( pg9 );

					// 囲み線
					if ( have_prm.TextParam.Enclose.GdiPenParam != null ) {
						TPropertyPage<ShapeBase, PenParameter, PenParamControl> pg10 =
							CreateEncPenParamPage( enc.GdiPenParam );
						ps.AddPage( pg10 );
					}

					// 囲みブラシ
					if ( have_prm.TextParam.Enclose.GdiBrushParam != null ) {
						TPropertyPage<ShapeBase, BrushParameter, BrushParamControl> pgbrs =
							CreateEncBrushParamPage( enc.GdiBrushParam );
						ps.AddPage( pgbrs );
					}

					// 囲み塗りつぶし
					if ( have_prm.TextParam.Enclose.FillParam != null ) {
						TPropertyPage<ShapeBase, FillParameter, FillParamControl> pgfp =
							CreateEncFillParamPage( enc.FillParam );
						ps.AddPage( pgfp );
					}
				}
			}

			// 大きさ
			if ( main is IEdgeImportSizeParamHolder ) {
				IEdgeImportSizeParamHolder have_prm = ( IEdgeImportSizeParamHolder )main;

				// The size page is given the holder itself, not a sub-parameter, because its Apply
				// delegate assigns a new ImportSizeParam to the holder.
				TPropertyPage<ShapeBase, IEdgeImportSizeParamHolder, EdgeImportSizeControl> pg11 = CreateImportSizeParamPage( have_prm );
				ps.AddPage( pg11 );
			}

			// 文字列上下
			if ( main is IDrawGravityParamHolder ) {
				IDrawGravityParamHolder have_prm = ( IDrawGravityParamHolder )main;

				TPropertyPage<ShapeBase, DrawGravityParameter, DrawGravityParamControl> pg12 = CreateGravityParamPage( have_prm );
				ps.AddPage( pg12 );
			}

			// 星形多角形
			if ( main is BeldaviaEdgeStarPolygon ) {
				// The Beldavia edges are tested by concrete class instead of by interface. The
				// star polygon, gear and special line edges each get one page bound to their own
				// parameter object.
				BeldaviaEdgeStarPolygon start_polygon = ( BeldaviaEdgeStarPolygon )main;

				TPropertyPage<ShapeBase, StarPolygonParameter, StarPolygonControl> pg13 = CreateStarPolygonPage( start_polygon.StarPolygonParam );
				ps.AddPage( pg13 );
			}

			// 歯車
			if ( main is BeldaviaEdgeGear ) {
				BeldaviaEdgeGear gear = ( BeldaviaEdgeGear )main;

				TPropertyPage<ShapeBase, GearParameter, GearControl> pg14 = CreateGearPage( gear.GearParam );
				ps.AddPage( pg14 );
			}

			// 特殊線
			if ( main is BeldaviaEdgeSpecialLines ) {
				BeldaviaEdgeSpecialLines slins = ( BeldaviaEdgeSpecialLines )main;

				TPropertyPage<ShapeBase, SpecialLineParameter, SpecialLineControl> pg15 = CreateSpecialLinePage( slins.SpecialLineParam );
				ps.AddPage( pg15 );
			}

			// カレンダー作成パラメーター
			if ( main is BeldaviaEdgeCalendar ) {
				BeldaviaEdgeCalendar calendar = ( BeldaviaEdgeCalendar )main;

				// A calendar edge gets four pages: generation settings, cell part settings, and a
				// colour page and a font page that both start from the same DrawData.
				TPropertyPage<ShapeBase, CalendarGenerateData, CalendarGenerateControl> pg16 = CreateCalendarGenerate( calendar.GenerateData );
				ps.AddPage( pg16 );

				TPropertyPage<ShapeBase, CalendarPartData, CalendarPartControl> pg17 = CreateCalendarPart( calendar.DrawData.CellPartData );
				ps.AddPage( pg17 );

				TPropertyPage<ShapeBase, CalendarDrawData, CalendarColorControl> pg18 = CreateCalendarColor( calendar.DrawData );
				ps.AddPage( pg18 );

				TPropertyPage<ShapeBase, CalendarDrawData, CalendarFontControl> pg19 = CreateCalendarFont( calendar.DrawData );
				ps.AddPage( pg19 );
			}


			// The sheet is returned without being shown.
			return ps;
		}

		#endregion

		/// <summary>
		/// 図形シェイププロパティページの作成
		/// </summary>
		/// <param name="shp">ページを含んだプロパティシートのパラメーター変更前のシェイプ</param>
		/// <param name="shps">複製を作る前の管理下シェイプマップ</param>
		/// <returns>プロパティページ</returns>
		public TPropertyPage<ShapeBase, ShapeBase, ShapeEditControl> CreateShapePage( ShapeBase shp, Dictionary<string, VEShape> shps )
		{
			// The page data is shp itself, which is the clone when called from
			// CreatePropertySheet. Apply therefore writes into pdat directly instead of going
			// through GetMainEdge.
			TPropertyPage<ShapeBase, ShapeBase, ShapeEditControl> pg = new TPropertyPage<ShapeBase, ShapeBase, ShapeEditControl>(
				shp, new ShapeEditControl(), "シェイプ" ) {
				UserInterface = {
					Dock = DockStyle.Fill, AutoScroll = true,
				},
			};

			// The control receives the shape map alongside the shape. The ExistUid result checked
			// below is the control's report that the entered name is already in use.
			pg.UserInterface.SetData( shp, shps );

			pg.Apply += delegate ( ShapeBase sdat, ShapeBase pdat, ShapeEditControl ui ) {
				ui.GetData( pdat );
			};

			// A missing name or an existing name adds one user-facing message to msgs and returns
			// false. Every other code the control returns counts as valid.
			pg.ValidFunc = delegate ( ShapeBase sdat, ShapeBase pdat, ShapeEditControl ui, List<string> msgs ) {
				switch( ui.CheckInputError() ) {
				case ShapeEditControl.ErrorCodes.NeedInputUid:
					{
						msgs.Add( "シェイプの名称を入力してください。" );
						return false;
					}

				case ShapeEditControl.ErrorCodes.ExistUid:
					{
						msgs.Add( "入力された名称のシェイプは既に存在します。\n別の名称を入力してください。" );
						return false;
					}

				default:
					return true;
				}
			};

			return pg;
		}

		#region Page:GdiUtil

		/// <summary>
		/// 線パラメーターページを作成します
		/// </summary>
		/// <param name="have_prm">パラメーター更新対象図形</param>
		/// <returns>プロパティページ</returns>
		public TPropertyPage<ShapeBase, IPenParamHolder, PenParamControl> CreatePenParamPage( IPenParamHolder have_prm )
		{
			// The pattern shared by the parameter pages: the page data is the object passed in,
			// the control is filled from the current pen parameter, and Apply later writes into
			// the pen parameter found by looking up sdat's main edge again.
			TPropertyPage<ShapeBase, IPenParamHolder, PenParamControl> pg = new TPropertyPage<ShapeBase, IPenParamHolder, PenParamControl>(
				have_prm, new PenParamControl(), "線" ) {
					UserInterface = {
						Dock = DockStyle.Fill, AutoScroll = true,
				},
			};

			pg.UserInterface.SetData( have_prm.GdiPenParam );

			pg.Apply += delegate ( ShapeBase sdat, IPenParamHolder pdat, PenParamControl ui ) {
				// The cast relies on sdat's main edge implementing IPenParamHolder, the same test
				// that made CreatePropertySheet add this page. If this method is called directly
				// for an edge without that interface, the cast throws InvalidCastException when
				// Apply runs.
				IPenParamHolder main = (IPenParamHolder)sdat.GetMainEdge();

				ui.GetData( main.GdiPenParam );
			};

			return pg;
		}

		/// <summary>
		/// ブラシパラメーターページを作成します
		/// </summary>
		/// <param name="have_prm">パラメーター更新対象図形</param>
		/// <returns>プロパティページ</returns>
		public TPropertyPage<ShapeBase, IBrushParamHolder, BrushParamControl> CreateBrushParamPage( IBrushParamHolder have_prm )
		{
			TPropertyPage<ShapeBase, IBrushParamHolder, BrushParamControl> pg = new TPropertyPage<ShapeBase, IBrushParamHolder, BrushParamControl>(
				have_prm, new BrushParamControl(), "ブラシ" ) {
					UserInterface = {
						Dock = DockStyle.Fill, AutoScroll = true,
				},
			};

			// Same flow as the pen page, with the brush parameter and the BrushParamControl.
			pg.UserInterface.SetData( have_prm.GdiBrushParam );

			pg.Apply += delegate ( ShapeBase sdat, IBrushParamHolder pdat, BrushParamControl ui ) {
				IBrushParamHolder main = ( IBrushParamHolder )sdat.GetMainEdge();

				ui.GetData( main.GdiBrushParam );
			};

			return pg;
		}

		#endregion

		#region Page:DrawParameters

		/// <summary>
		/// 塗りつぶしパラメーターページを作成します
		/// </summary>
		/// <param name="have_prm">パラメーター更新対象図形</param>
		/// <returns>プロパティページ</returns>
		public TPropertyPage<ShapeBase, IFillParamHolder, FillParamControl> CreateFillParamPage( IFillParamHolder have_prm )
		{
			TPropertyPage<ShapeBase, IFillParamHolder, FillParamControl> pg = new TPropertyPage<ShapeBase, IFillParamHolder, FillParamControl>(
				have_prm, new FillParamControl(), "塗りつぶし" ) {
					UserInterface = {
						Dock = DockStyle.Fill, AutoScroll = true,
				},
			};

			// Fill controls are filled through SetupData rather than SetData. Apply writes the
			// values back into FillParam of sdat's main edge.
			pg.UserInterface.SetupData( have_prm.FillParam );

			pg.Apply += delegate ( ShapeBase sdat, IFillParamHolder pdat, FillParamControl ui ) {
				IFillParamHolder main = ( IFillParamHolder )sdat.GetMainEdge();

				ui.GetData( main.FillParam );
			};

			return pg;
		}

		#endregion

		#region Page:GdiParamUIs

		/// <summary>
		/// テキストパラメーターページを作成します
		/// </summary>
		/// <param name="have_prm">パラメーター更新対象図形</param>
		/// <returns>プロパティページ</returns>
		public TPropertyPage<ShapeBase, VETextParameter, TextParamControl> CreateTextParamPage( ITextParamHolder have_prm )
		{
			// The page data here is the text parameter object, not the holder, although the method
			// takes the holder in order to reach it.
			TPropertyPage<ShapeBase, VETextParameter, TextParamControl> pg = new TPropertyPage<ShapeBase, VETextParameter, TextParamControl>(
				have_prm.TextParam, new TextParamControl(), "テキスト" ) {
					UserInterface = {
						Dock = DockStyle.Fill, AutoScroll = true,
				},
			};

			pg.UserInterface.SetupData( have_prm.TextParam, false );

			pg.Apply += delegate ( ShapeBase sdat, VETextParameter pdat, TextParamControl ui ) {
				ITextParamHolder main = (ITextParamHolder)sdat.GetMainEdge();

				ui.GetData( main.TextParam );
			};

			return pg;
		}

		/// <summary>
		/// フォント・ページを作成します
		/// </summary>
		/// <param name="fp">フォントパラメーター</param>
		/// <returns>プロパティページ</returns>
		public TPropertyPage<ShapeBase, FontParameter, FontParamControl> CreateFontParamPage( FontParameter fp )
		{
			TPropertyPage<ShapeBase, FontParameter, FontParamControl> pg = new TPropertyPage<ShapeBase, FontParameter, FontParamControl>(
				fp, new FontParamControl(), "フォント" ) {
					UserInterface = {
						Dock = DockStyle.Fill, AutoScroll = true,
				},
			};

			// The control is filled from the fp passed in, but Apply writes to
			// TextParam.GdiFontParam of sdat's main edge. That edge must therefore be an
			// ITextParamHolder, as it is when the page comes from CreatePropertySheet.
			pg.UserInterface.SetData( fp );
			pg.Apply += delegate ( ShapeBase sdat, FontParameter pdat, FontParamControl ui ) {
				ITextParamHolder main = ( ITextParamHolder )sdat.GetMainEdge();

				ui.GetData( main.TextParam.GdiFontParam );
			};

			return pg;
		}

		/// <summary>
		/// フォントブラシ・ページを作成します
		/// </summary>
		/// <param name="bp">パラメーター更新対象フォントブラシ</param>
		/// <returns>プロパティページ</returns>
		public TPropertyPage<ShapeBase, BrushParameter, BrushParamControl> CreateFontBrushParamPage( BrushParameter bp )
		{
			TPropertyPage<ShapeBase, BrushParameter, BrushParamControl> pg = new TPropertyPage<ShapeBase, BrushParameter, BrushParamControl>(
				bp, new BrushParamControl(), "フォントブラシ" ) {
					UserInterface = {
						Dock = DockStyle.Fill, AutoScroll = true,
				},
			};
			// This reuses BrushParamControl; it differs from the shape brush page only in its
			// target, which is TextParam.GdiFontBrushParam.
			pg.UserInterface.SetData( bp );
			pg.Apply += delegate ( ShapeBase sdat, BrushParameter pdat, BrushParamControl ui ) {
				ITextParamHolder main = ( ITextParamHolder )sdat.GetMainEdge();

				ui.GetData( main.TextParam.GdiFontBrushParam );
			};

			return pg;
		}

		/// <summary>
		/// 文字列フォーマット・ページを作成します
		/// </summary>
		/// <param name="sfp">文字列フォーマットパラメーター</param>
		/// <returns>プロパティページ</returns>
		public TPropertyPage<ShapeBase, StringFormatParameter, StringFormatParamControl> CreateStringFormatParamPage( StringFormatParameter sfp )
		{
			TPropertyPage<ShapeBase, StringFormatParameter, StringFormatParamControl> pg = new TPropertyPage<ShapeBase, StringFormatParameter, StringFormatParamControl>(
				sfp, new StringFormatParamControl(), "文字列フォーマット" ) {
					UserInterface = {
						Dock = DockStyle.Fill, AutoScroll = true,
				},
			};

			// Apply copies the control's values into TextParam.TextFormat of sdat's main edge.
			pg.UserInterface.SetupData( sfp );
			pg.Apply += delegate ( ShapeBase sdat, StringFormatParameter pdat, StringFormatParamControl ui ) {
				ITextParamHolder main = ( ITextParamHolder )sdat.GetMainEdge();

				ui.GetData( main.TextParam.TextFormat );
			};

			return pg;
		}

		#endregion

		#region Page:DrawParamUIs

		/// <summary>
		/// 文字列余白・ページを作成します
		/// </summary>
		/// <param name="m">文字列余白</param>
		/// <returns>プロパティページ</returns>
		public TPropertyPage<ShapeBase, Margins, MarginsControl> CreateStrMarginParamPage( Margins m )
		{
			// Margins here is the System.Drawing.Printing type brought in by the using directives.
			// This page edits TextParam.Margin.
			TPropertyPage<ShapeBase, Margins, MarginsControl> pg = new TPropertyPage<ShapeBase, Margins, MarginsControl>(
				m, new MarginsControl(), "文字列余白" ) {
					UserInterface = {
						Dock = DockStyle.Fill, AutoScroll = true,
				},
			};

			pg.UserInterface.SetupData( m );
			pg.Apply += delegate ( ShapeBase sdat, Margins pdat, MarginsControl ui ) {
				ITextParamHolder main = ( ITextParamHolder )sdat.GetMainEdge();

				ui.GetData( main.TextParam.Margin );
			};

			return pg;
		}

		/// <summary>
		/// 縁取り文字・ページを作成します
		/// </summary>
		/// <param name="textParam">更新対象の文字列パラメーター</param>
		/// <returns>プロパティページ</returns>
		public TPropertyPage<ShapeBase, VETextParameter, FontOutlineControl> CreateStringOutlinePage( VETextParameter textParam )
		{
			TPropertyPage<ShapeBase, VETextParameter, FontOutlineControl> pg = new TPropertyPage<ShapeBase, VETextParameter, FontOutlineControl>(
				textParam, new FontOutlineControl(), "縁取り文字" ) {
					UserInterface = {
						Dock = DockStyle.Fill, AutoScroll = true,
				},
			};

			// The control gets the outline flag and the pen as separate values. In Apply, the pen
			// reference on the text parameter is replaced by the object GetPenParameter returns
			// instead of being copied into the existing pen, and IsOutline is set from the
			// control.
			pg.UserInterface.SetData( textParam.IsOutline, textParam.GdiPenParam );
			pg.Apply += delegate ( ShapeBase sdat, VETextParameter pdat, FontOutlineControl ui ) {
				ITextParamHolder main = ( ITextParamHolder )sdat.GetMainEdge();

				main.TextParam.IsOutline = ui.GetOutlineEnabled();
				main.TextParam.GdiPenParam = ui.GetPenParameter();
			};

			return pg;
		}

		/// <summary>
		/// 文字列囲み・ページを作成します
		/// </summary>
		/// <param name="enc">文字列囲みパラメーター</param>
		/// <returns>プロパティページ</returns>
		public TPropertyPage<ShapeBase, VETpEnclose, TpEncloseControl> CreateStrEncloseParamPage( VETpEnclose enc )
		{
			TPropertyPage<ShapeBase, VETpEnclose, TpEncloseControl> pg = new TPropertyPage<ShapeBase, VETpEnclose, TpEncloseControl>(
				enc, new TpEncloseControl(), "文字列囲み" ) {
					UserInterface = {
						Dock = DockStyle.Fill, AutoScroll = true,
				},
			};

			// This page edits the enclosure's own settings. Its line, brush and fill are edited on
			// their separate pages.
			pg.UserInterface.SetupData( enc );
			pg.Apply += delegate ( ShapeBase sdat, VETpEnclose pdat, TpEncloseControl ui ) {
				ITextParamHolder main = ( ITextParamHolder )sdat.GetMainEdge();

				ui.GetData( main.TextParam.Enclose );
			};

			return pg;
		}

		/// <summary>
		/// 囲み線・ページを作成します
		/// </summary>
		/// <param name="pen">パラメーター更新対象囲み線</param>
		/// <returns>プロパティページ</returns>
		public TPropertyPage<ShapeBase, PenParameter, PenParamControl> CreateEncPenParamPage( PenParameter pen )
		{
			TPropertyPage<ShapeBase, PenParameter, PenParamControl> pg = new TPropertyPage<ShapeBase, PenParameter, PenParamControl>(
				pen, new PenParamControl(), "囲み線" ) {
					UserInterface = {
						Dock = DockStyle.Fill, AutoScroll = true,
				},
			};
			pg.UserInterface.SetData( pen );
			pg.Apply += delegate ( ShapeBase sdat, PenParameter pdat, PenParamControl ui ) {
				ITextParamHolder main = ( ITextParamHolder )sdat.GetMainEdge();

				// The path runs through TextParam.Enclose, so sdat's main edge must still carry a
				// non-null Enclose. CreatePropertySheet checks this before it adds this page.
				ui.GetData( main.TextParam.Enclose.GdiPenParam );
			};

			return pg;
		}

		/// <summary>
		/// 囲みブラシ・ページを作成します
		/// </summary>
		/// <param name="brs">パラメーター更新対象囲みブラシ</param>
		/// <returns>プロパティページ</returns>
		public TPropertyPage<ShapeBase, BrushParameter, BrushParamControl> CreateEncBrushParamPage( BrushParameter brs )
		{
			TPropertyPage<ShapeBase, BrushParameter, BrushParamControl> pg = new TPropertyPage<ShapeBase, BrushParameter, BrushParamControl>(
				brs, new BrushParamControl(), "囲みブラシ" ) {
					UserInterface = {
						Dock = DockStyle.Fill, AutoScroll = true,
				},
			};
			pg.UserInterface.SetData( brs );
			pg.Apply += delegate ( ShapeBase sdat, BrushParameter pdat, BrushParamControl ui ) {
				ITextParamHolder main = ( ITextParamHolder )sdat.GetMainEdge();

				// Same path through Enclose as the enclosure line page, ending at GdiBrushParam.
				ui.GetData( main.TextParam.Enclose.GdiBrushParam );
			};

			return pg;
		}

		/// <summary>
		/// 囲み塗りつぶし・ページを作成します
		/// </summary>
		/// <param name="fp">囲み塗りつぶし</param>
		/// <returns>プロパティページ</returns>
		public TPropertyPage<ShapeBase, FillParameter, FillParamControl> CreateEncFillParamPage( FillParameter fp )
		{
			TPropertyPage<ShapeBase, FillParameter, FillParamControl> pg = new TPropertyPage<ShapeBase, FillParameter, FillParamControl>(
				fp, new FillParamControl(), "囲み塗りつぶし" ) {
					UserInterface = {
						Dock = DockStyle.Fill, AutoScroll = true,
				},
			};
			pg.UserInterface.SetupData( fp );
			pg.Apply += delegate ( ShapeBase sdat, FillParameter pdat, FillParamControl ui ) {
				ITextParamHolder main = ( ITextParamHolder )sdat.GetMainEdge();

				// Same path through Enclose, ending at the enclosure's FillParam.
				ui.GetData( main.TextParam.Enclose.FillParam );
			};

			return pg;
		}

		/// <summary>
		/// 大きさパラメーターページを作成します
		/// </summary>
		/// <param name="have_prm">パラメーター更新対象図形</param>
		/// <returns>プロパティページ</returns>
		public TPropertyPage<ShapeBase, IEdgeImportSizeParamHolder, EdgeImportSizeControl> CreateImportSizeParamPage( IEdgeImportSizeParamHolder have_prm )
		{
			// This page, and every page after it, docks its control without turning on AutoScroll.
			TPropertyPage<ShapeBase, IEdgeImportSizeParamHolder, EdgeImportSizeControl> pg = new TPropertyPage<ShapeBase, IEdgeImportSizeParamHolder, EdgeImportSizeControl>(
				have_prm, new EdgeImportSizeControl(), "大きさ" ) {
					UserInterface = {
						Dock = DockStyle.Fill,
				},
			};

			pg.UserInterface.SetupUI( have_prm.ImportSizeParam );

			pg.Apply += delegate ( ShapeBase sdat, IEdgeImportSizeParamHolder pdat, EdgeImportSizeControl ui ) {
				// Unlike the other Apply delegates, this one assigns a new ImportSizeParam to
				// pdat, the holder captured when the page was built, instead of looking up the
				// main edge from sdat. When the page comes from CreatePropertySheet, that holder
				// is the clone's main edge.
				pdat.ImportSizeParam = ui.GetData();
			};

			return pg;
		}

		/// <summary>
		/// 文字列上下・ページを作成します
		/// </summary>
		/// <param name="have_prm">パラメーター更新対象シェイプ</param>
		/// <returns>プロパティページ</returns>
		public TPropertyPage<ShapeBase, DrawGravityParameter, DrawGravityParamControl> CreateGravityParamPage( IDrawGravityParamHolder have_prm )
		{
			// The page data is a clone of the gravity parameter, but the control is filled from
			// the original. Apply ignores pdat and copies the control's values into
			// DrawGravityParam of sdat's main edge.
			TPropertyPage<ShapeBase, DrawGravityParameter, DrawGravityParamControl> pg = new TPropertyPage<ShapeBase, DrawGravityParameter, DrawGravityParamControl>(
				( DrawGravityParameter )have_prm.DrawGravityParam.Clone(), new DrawGravityParamControl(), "文字列上下" ) {
				UserInterface = {
					Dock = DockStyle.Fill,
				},
			};

			pg.UserInterface.SetupUI( have_prm.DrawGravityParam );

			pg.Apply += delegate ( ShapeBase sdat, DrawGravityParameter pdat, DrawGravityParamControl ui ) {
				IDrawGravityParamHolder main = ( IDrawGravityParamHolder )sdat.GetMainEdge();

				ui.GetData( main.DrawGravityParam );
			};

			return pg;
		}

		#endregion

		#region Beldavia

		/// <summary>
		/// 星形多角形・ページを作成します
		/// </summary>
		/// <param name="param">星形多角形パラメーター</param>
		/// <returns>プロパティページ</returns>
		public TPropertyPage<ShapeBase, StarPolygonParameter, StarPolygonControl> CreateStarPolygonPage( StarPolygonParameter param )
		{
			// This uses the same pattern as the gravity page: a cloned parameter as page data and
			// the original parameter for filling the control.
			TPropertyPage<ShapeBase, StarPolygonParameter, StarPolygonControl> pg = new TPropertyPage<ShapeBase, StarPolygonParameter, StarPolygonControl>(
				( StarPolygonParameter )param.Clone(), new StarPolygonControl(), "星形多角形" ) {
				UserInterface = {
					Dock = DockStyle.Fill,
				},
			};

			pg.UserInterface.SetData( param );

			// The cast to BeldaviaEdgeStarPolygon matches the type check that decided whether this
			// page exists.
			pg.Apply += delegate ( ShapeBase sdat, StarPolygonParameter pdat, StarPolygonControl ui ) {
				BeldaviaEdgeStarPolygon main = ( BeldaviaEdgeStarPolygon )sdat.GetMainEdge();

				ui.GetData( main.StarPolygonParam );
			};

			return pg;
		}

		/// <summary>
		/// 歯車・ページを作成します
		/// </summary>
		/// <param name="param">歯車パラメーター</param>
		/// <returns>プロパティページ</returns>
		public TPropertyPage<ShapeBase, GearParameter, GearControl> CreateGearPage( GearParameter param )
		{
			// Same pattern as the star polygon page. Apply casts sdat's main edge to
			// BeldaviaEdgeGear, the class CreatePropertySheet tested before adding this page.
			TPropertyPage<ShapeBase, GearParameter, GearControl> pg = new TPropertyPage<ShapeBase, GearParameter, GearControl>(
				( GearParameter )param.Clone(), new GearControl(), "歯車" ) {
				UserInterface = {
					Dock = DockStyle.Fill,
				},
			};

			pg.UserInterface.SetData( param );

			pg.Apply += delegate ( ShapeBase sdat, GearParameter pdat, GearControl ui ) {
				BeldaviaEdgeGear main = ( BeldaviaEdgeGear )sdat.GetMainEdge();

				ui.GetData( main.GearParam );
			};

			return pg;
		}

		/// <summary>
		/// 特殊線・ページを作成します
		/// </summary>
		/// <param name="param">特殊線パラメーター</param>
		/// <returns>プロパティページ</returns>
		public TPropertyPage<ShapeBase, SpecialLineParameter, SpecialLineControl> CreateSpecialLinePage( SpecialLineParameter param )
		{
			// Same pattern again, with the cast to BeldaviaEdgeSpecialLines matching the test in
			// CreatePropertySheet.
			TPropertyPage<ShapeBase, SpecialLineParameter, SpecialLineControl> pg = new TPropertyPage<ShapeBase, SpecialLineParameter, SpecialLineControl>(
				( SpecialLineParameter )param.Clone(), new SpecialLineControl(), "特殊線" ) {
					UserInterface = {
						Dock = DockStyle.Fill,
					},
			};

			pg.UserInterface.SetData( param );

			pg.Apply += delegate ( ShapeBase sdat, SpecialLineParameter pdat, SpecialLineControl ui ) {
				BeldaviaEdgeSpecialLines main = ( BeldaviaEdgeSpecialLines )sdat.GetMainEdge();

				ui.GetData( main.SpecialLineParam );
			};

			return pg;
		}

		/// <summary>
		/// カレンダー作成パラメーター・ページを作成します
		/// </summary>
		/// <param name="param">カレンダー作成パラメーター</param>
		/// <returns>プロパティページ</returns>
		public TPropertyPage<ShapeBase, CalendarGenerateData, CalendarGenerateControl> CreateCalendarGenerate( CalendarGenerateData param )
		{
			// Calendar pages fill their controls through Setup. Here Apply replaces
			// main.GenerateData with the object GetData returns instead of updating the existing
			// one in place.
			TPropertyPage<ShapeBase, CalendarGenerateData, CalendarGenerateControl> pg = new TPropertyPage<ShapeBase, CalendarGenerateData, CalendarGenerateControl>(
				( CalendarGenerateData )param.Clone(), new CalendarGenerateControl(), "カレンダー生成" ) {
					UserInterface = {
					Dock = DockStyle.Fill,
				},
			};

			pg.UserInterface.Setup( param );

			pg.Apply += delegate ( ShapeBase sdat, CalendarGenerateData pdat, CalendarGenerateControl ui ) {
				BeldaviaEdgeCalendar main = ( BeldaviaEdgeCalendar )sdat.GetMainEdge();

				main.GenerateData = ui.GetData();
			};

			return pg;
		}

		/// <summary>
		/// カレンダーセルパラメーター・ページを作成します
		/// </summary>
		/// <param name="param">カレンダーセルパラメーター</param>
		/// <returns>プロパティページ</returns>
		public TPropertyPage<ShapeBase, CalendarPartData, CalendarPartControl> CreateCalendarPart( CalendarPartData param )
		{
			// CreatePropertySheet passes DrawData.CellPartData, so the page starts from the
			// current cell settings. Apply replaces that member of DrawData with the control's
			// result.
			TPropertyPage<ShapeBase, CalendarPartData, CalendarPartControl> pg = new TPropertyPage<ShapeBase, CalendarPartData, CalendarPartControl>(
				( CalendarPartData )param.Clone(), new CalendarPartControl(), "カレンダーセル" ) {
					UserInterface = {
					Dock = DockStyle.Fill,
				},
			};

			pg.UserInterface.Setup( param );

			pg.Apply += delegate ( ShapeBase sdat, CalendarPartData pdat, CalendarPartControl ui ) {
				BeldaviaEdgeCalendar main = ( BeldaviaEdgeCalendar )sdat.GetMainEdge();

				main.DrawData.CellPartData = ui.GetData();
			};

			return pg;
		}

		/// <summary>
		/// カレンダー色・ページを作成します
		/// </summary>
		/// <param name="param">カレンダー描画データ</param>
		/// <returns>プロパティページ</returns>
		public TPropertyPage<ShapeBase, CalendarDrawData, CalendarColorControl> CreateCalendarColor( CalendarDrawData param )
		{
			// The colour and font pages each clone the same DrawData as their page data, and both
			// call UpdateData on the main edge's DrawData. Both therefore update one shared object
			// in place rather than replacing it.
			TPropertyPage<ShapeBase, CalendarDrawData, CalendarColorControl> pg = new TPropertyPage<ShapeBase, CalendarDrawData, CalendarColorControl>(
				( CalendarDrawData )param.Clone(), new CalendarColorControl(), "カレンダー曜日色" ) {
					UserInterface = {
					Dock = DockStyle.Fill,
				},
			};

			pg.UserInterface.Setup( param );

			pg.Apply += delegate ( ShapeBase sdat, CalendarDrawData pdat, CalendarColorControl ui ) {
				BeldaviaEdgeCalendar main = ( BeldaviaEdgeCalendar )sdat.GetMainEdge();

				ui.UpdateData( main.DrawData );
			};

			return pg;
		}

		/// <summary>
		/// カレンダーフォント・ページを作成します
		/// </summary>
		/// <param name="param">カレンダー描画データ</param>
		/// <returns>プロパティページ</returns>
		public TPropertyPage<ShapeBase, CalendarDrawData, CalendarFontControl> CreateCalendarFont( CalendarDrawData param )
		{
			// Same flow as the colour page. The two pages differ only in the control that calls
			// UpdateData.
			TPropertyPage<ShapeBase, CalendarDrawData, CalendarFontControl> pg = new TPropertyPage<ShapeBase, CalendarDrawData, CalendarFontControl>(
				( CalendarDrawData )param.Clone(), new CalendarFontControl(), "カレンダーフォント" ) {
					UserInterface = {
					Dock = DockStyle.Fill,
				},
			};

			pg.UserInterface.Setup( param );

			pg.Apply += delegate ( ShapeBase sdat, CalendarDrawData pdat, CalendarFontControl ui ) {
				BeldaviaEdgeCalendar main = ( BeldaviaEdgeCalendar )sdat.GetMainEdge();

				ui.UpdateData( main.DrawData );
			};

			return pg;
		}

		#endregion
	}
}
