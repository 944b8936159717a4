/*
 * Document model for the drawing tool. It holds the file and document names, the page size, the
 * keyed and ordered shape list, and the attached views. Changes reach views through UpdateAllViews
 * with a hint, and the main form's title is refreshed when the file name or the modified flag
 * changes. FileNew and a successful FileOpen send hints in a set order: a mold-destroy-all or
 * mold-create-all hint, then a page hint, then a null hint. The constructor leaves the shape list
 * null, so FileNew, FileOpen or CreateShapeList must run before DocShapes is used.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Drawing.Printing;
using WelmeRex.ShapeLib.VEShapes;
using PageSettings = WelmeRex.DrawUtil.PageSettings;
using WelmeRex.StdLib.BaseUtil;
using WelmeRex.StdLib.ExCollections;
using WelmeRex.FW.Mvcc;
using WelmeRex.StdLib.ExIOs;
using WelmeRex.Beldavia.SolriTia;
using WelmeRex.Beldavia.BeldaviaShapes;
using WelmeRex.DrawUtil.PageSettings;

namespace WelmeRex.Beldavia.BeldaviaDrawTool
{
	public class AdtModel : IMvccModel<AdtView>
	{
		protected List<AdtView>	  views = null;

		protected string			  file_name = null;
		protected bool				  is_modified = false;

		protected string			  doc_name = null;

        protected PageSizeSetting  page_size = null;

        /// <summary>
        /// Shapes keyed by Uid in drawing order. CreateShapeList replaces the whole list.
        /// </summary>
        protected TDicLinkedList<string, VEShape>	doc_shapes;

        public AdtModel()
		{
			views = new List<AdtView>();
        }

        public bool IsModified
        {
            get { return is_modified; }
        }

		public string FileName
		{
			get { return file_name; }
			set 
			{ 
				// Null and empty values both store null. Other values are stored, and the title is
				// updated when a main form is attached.
				if ( value == null || value == "" )
				{
					file_name = null;

					if (RefMainForm!=null)
						RefMainForm.UpdateTitle();

					return;
				}

				file_name = (string)(value.Clone() );

				if (this.RefMainForm != null)
					this.RefMainForm.UpdateTitle();
			}
		}


		public string DocName
		{
			get { return doc_name; }
			set 
			{ 
				if ( value == null || value == "" )
				{
					doc_name = null;
					return;
				}

				doc_name = (string)(value.Clone() );
			}
		}


		public TDicLinkedList<string,VEShape> DocShapes
		{
			get { return doc_shapes; }
		}


        public PageSizeSetting PageSize
        {
            get { return page_size; }
            // Setting this sends a HintPageSet to every view. FileNew and FileOpen write the field
            // directly instead.
            set
            {
                page_size = value;

                UpdateAllViews( new HintPageSet(null) );
            }
        }


		public MainForm RefMainForm
		{
			get;
            set;
		}


		public void	SetModify()
		{
			is_modified = true;

			if (this.RefMainForm != null)
				this.RefMainForm.UpdateTitle();
		}

		public void	ResetModify()
		{
			is_modified = false;

			if (this.RefMainForm != null)
				this.RefMainForm.UpdateTitle();
		}

        /// <summary>
        /// Tries BaseName + "_" + i for i from 0 upward and returns the first key not in the
        /// document. With Box_0 and Box_1 present and BaseName Box, it returns Box_2. It returns
        /// null only when every candidate up to the loop limit is taken.
        /// </summary>
        public string MakeShapeUid(ShapeBase shp)
        {
            const int max_loop = 2000000000;

            for (int i = 0; i < max_loop; i++)
            {
                string uid = (string)shp.BaseName.Clone();
                
                uid += "_";
				
                uid += i.ToString();
                
                if (!doc_shapes.Dic.ContainsKey(uid))
                {
                    return uid;
                }
            }

            return null;
        }

        public void FileNew()
		{
			FileName = null;
			ResetModify();

			doc_name = null;

			page_size = new PageSizeSetting();

            page_size.SetMargin( new System.Drawing.Printing.Margins(1000,1000,1000,1000) );

			CreateShapeList();

            UpdateAllViews(new HintMoldDestroyAll());

            UpdateAllViews(new HintPageSet(null));
			
            UpdateAllViews(null);
        }


		public void CreateShapeList()
		{
			doc_shapes = new TDicLinkedList<string,VEShape>( TDicLinkedList<string,VEShape>.StrEquals );
		}

        /// <summary>
        /// Returns null on success. A header problem returns the header result with no exception,
        /// and an exception while reading returns Success paired with that exception. FileName is
        /// set to null in every failure case.
        /// </summary>
        public Pack2<CustomFileHeader.ReadHeaderResult, Exception> FileOpen(string fname)
        {
            FileName = (string)(fname.Clone());
            ResetModify();

            doc_name = null;

			try
			{
				using (FileStream st = new FileStream( file_name, FileMode.Open, FileAccess.Read, FileShare.Read ) )
				{
					using (BinaryReader br = new BinaryReader(st) )
					{
						// ファイルヘッダ読み込み
						AdtFileHeader hdr = new AdtFileHeader();
						if(!hdr.ReadHeader(br))
                        {
                            FileName = null;
                            return new Pack2<CustomFileHeader.ReadHeaderResult, Exception>(CustomFileHeader.ReadHeaderResult.Failure,null);
                        }
						
						// チェック
						CustomFileHeader.ReadHeaderResult res = hdr.GetResult();
						if(res != CustomFileHeader.ReadHeaderResult.Success)
                        {
                            if (res != CustomFileHeader.ReadHeaderResult.NotAgreementVer)
                            {
                                FileName = null;
                                return new Pack2<CustomFileHeader.ReadHeaderResult, Exception>(res, null);
                            }
                            else
                            {
                                // A version mismatch is accepted only for a file whose version is
                                // not newer than this tool's. A newer file is refused.
                                if (hdr.ReadedVerID > hdr.VerID)
                                {
                                    FileName = null;
                                    return new Pack2<CustomFileHeader.ReadHeaderResult, Exception>(res, null);
                                }
                            }
                        }

						// ドキュメント名
						DocName = NullSerialize.ReadString(br);

                        // ページサイズ
                        page_size = PageSizeSetting.ReadCreate(br);

						// shapes
						int cnt = br.ReadInt32();
		
						// The list is replaced only here, so a failure while reading the header,
						// name or page size leaves the previous shapes in place.
						CreateShapeList();

                        // The serializer is built with the version read from the file, not the
                        // current one.
                        BeldaviaShapeSerializer ser = new BeldaviaShapeSerializer(hdr.ReadedVerID);

						for(int i = 0;i < cnt;i++)
						{
                            ShapeBase shp = (ShapeBase)ser.ReadShape(br);

							// Shapes are added as they are read, so the document order follows the
							// file order.
							DocShapes.Add( shp.Uid, shp );
						}
					}
				}
			}

			catch(Exception sc)
			{
				FileName = null;

                return new Pack2<CustomFileHeader.ReadHeaderResult, Exception>(CustomFileHeader.ReadHeaderResult.Success, sc);
            }

            // Hints are sent only after a read without errors.
            UpdateAllViews(new HintMoldCreateAll());

            UpdateAllViews(new HintPageSet(null));

			UpdateAllViews(null);

            return null;
        }


		/// <summary>
		/// Writes the header, document name, page size, shape count and shapes in Seq order to a
		/// temporary file, which is the same layout FileOpen reads. SwapTmp2Src then puts it in
		/// place of the target. Returns null on success, or else the exception.
		/// </summary>
		public Exception	FileSave()
		{
			try
			{
				// テンポラリファイルに保存
				using ( AppTempFile t = new AppTempFile() )
				{
					using ( FileStream st = new FileStream( t.CreateFileName(FileName), FileMode.Create ) )
					{
						using ( BinaryWriter bw = new BinaryWriter(st) )
						{
							// ファイルヘッダ書込み
							AdtFileHeader hdr = new AdtFileHeader();

							hdr.WriteHeader(bw);

							// ドキュメント名
							NullSerialize.Write(bw, DocName );

                            // ページサイズ
                            this.page_size.Write(bw);

							// shapes
							bw.Write( DocShapes.Seq.Count );

                            // Shapes are written with the current header VerID.
                            BeldaviaShapeSerializer ser = new BeldaviaShapeSerializer(hdr.VerID);

                            foreach ( VEShape shp in DocShapes.Seq )
							{
                                ser.WriteShape(bw, (ShapeBase)shp);
							}	
						}
					}

					//テンポラリファイルから保存
					Exception rt = t.SwapTmp2Src();
					if(rt != null)
                    {
                        return rt;
                    }
                }
			}

			catch(Exception sc)
			{
                return sc;
			}

			// The modified flag is cleared only after both the write and the swap succeed.
			ResetModify();

            return null;
        }


		// ***	END FILE OPERATION	***
		

		public void Destroy()
		{
			// Each attached view is detached from the model and controller before its Destroy
			// runs, and then the list is emptied.
			if(views != null)
			{
				// AdtModelに接続しているViewをすべて削除する
				foreach(AdtView v in views)
				{
					v.Model = null;
					v.RefController = null;

					v.Destroy();
				}
				
				views.Clear();
			}

			FileName = null;
			ResetModify();
			
			doc_name = null;

			// Needs a shape list to exist, so it must come after FileNew or FileOpen.
			doc_shapes.Clear();
		}

		/// <summary>
		/// Passes the hint, which may be null, to each view in attach order and returns true.
		/// </summary>
		public bool UpdateAllViews(IMvccHint hint)
		{
			foreach(AdtView v in views)
			{
				v.OnUpdateModel(hint);				
			}
			
			return true;
		}



		public List<AdtView> Views
		{
				get
				{ 
					return views; 
				}
		}

		/// <summary>
		/// Returns the number of views after adding. A draw view also gets its page area updated at
		/// attach time.
		/// </summary>
		public int AddView(AdtView view)
		{
			views.Add(view);
			view.Model = this;

            if (view is AdtDrawView)
            {
                ((AdtDrawView)view).UpdatePageArea();
            }
			
			return views.Count;
		}

		public bool RemoveView(AdtView view)
		{
			// Returns false without changes for a view that is not attached. Otherwise it clears
			// the view's model and controller and removes it.
			if(views.Contains(view) == false)
				return false;

			view.Model = null;
			view.RefController = null;
			
			return views.Remove(view);
		}
	}
}
