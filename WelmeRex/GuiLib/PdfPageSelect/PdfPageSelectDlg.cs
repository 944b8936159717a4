/*
 * A WinForms dialog that lets the user pick a PDF file, preview any page scaled to fit a panel and
 * confirm one page. OpenPdf opens the file twice: PdfSharp in import mode for copying a page out,
 * and PdfiumViewer for rendering and page sizes; if PdfSharp fails, only the Pdfium copy is kept.
 * Init must run after OpenPdf has returned a nonzero count, because it fills the page list from
 * the Pdfium document. On confirm, a one-page PDF is built when PdfSharp opened the file;
 * otherwise the whole file's bytes are returned with the chosen page index.
 */
namespace WelmeRex.GuiLib.PdfPageSelect {
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Drawing.Drawing2D;
	using System.Linq;
	using System.Security.Cryptography.X509Certificates;
	using System.Windows.Forms;

	using PdfSharp.Drawing;
	using PdfSharp.Pdf;
	using PdfSharp.Pdf.IO;

	using PdfiumViewer;

	public class PdfPageSelectDlg:Form {
		//---------------------------------------------------

		protected const double PT2MM = 0.352778;

		//---------------------------------------------------

		public byte[] PdfImage {
			get;
			protected set;
		}

		public double PdfWidthMM {
			get;
			protected set;
		}

		public double PdfHeightMM {
			get;
			protected set;
		}

		public int PdfPageNo {
			get;
			protected set;
		}

		//---------------------------------------------------

		private PdfSharp.Pdf.PdfDocument _pdf = null;

		private PdfiumViewer.PdfDocument _pdfView = null;

		protected byte[] _pdfFileImage = null;

		protected string _msgTitle = null;

		//---------------------------------------------------

		public PdfPageSelectDlg() {
			InitializeComponent();
		}

		public void Init() {
			cmbPage.Items.Clear();
			// Items are zero-padded one-based labels ("001", "002", ...), so the combo index
			// equals the zero-based page index used everywhere else.
			for ( int i = 0; i<_pdfView.PageCount; i++ ) {
				string s = (i+1).ToString( "000" );
				cmbPage.Items.Add( s );
			}
			cmbPage.SelectedIndex = 0;
		}


		/// <param name="f">To set parent form</param>
		/// <returns>Page number of Pdf</returns>
		public int OpenPdf( Form f, string errMsgTitle = "error") {
			// Returns 0 when the user cancels or neither library can open the file; otherwise it
			// returns the page count.
			using ( OpenFileDialog dlg = new OpenFileDialog() ) {
				_msgTitle = errMsgTitle;
				dlg.Filter = "pdf|*.pdf";

				if ( dlg.ShowDialog( f ) == DialogResult.OK ) {
					// The previous Pdfium document is released before a new file replaces it.
					if ( _pdfView != null ) {
						_pdfView.Dispose();
						_pdfView = null;
					}
					try {
						_pdfFileImage = System.IO.File.ReadAllBytes(dlg.FileName);
					} catch ( Exception ) {
						_pdfFileImage = null;
						_pdf = null;
						_pdfView = null;
						MessageBox.Show( f, "指定のファイルが読み込めませんでした", errMsgTitle, MessageBoxButtons.OK, MessageBoxIcon.Error );
						return 0;
					}

					try {
						_pdf = PdfReader.Open( dlg.FileName, PdfDocumentOpenMode.Import );

						// If PdfSharp succeeds but Pdfium fails, the catch below also drops the
						// PdfSharp document and retries Pdfium alone.
						_pdfView = PdfiumViewer.PdfDocument.Load( dlg.FileName );

						return _pdf.Pages.Count;
					} catch ( Exception ) {
						// openできないことは拒否するPDFがあるので問題ないが、バグの可能性もあるので念の為処理する

						_pdf = null;
						// Fallback: with _pdf null, buttonOK returns the raw file bytes instead of
						// a split page.
						try {
							_pdfView = PdfiumViewer.PdfDocument.Load( dlg.FileName );
							return _pdfView.PageCount;
						} catch ( Exception ) {
							_pdf = null;
							_pdfView = null;
							MessageBox.Show( f, "指定のPDFが読み込めませんでした", errMsgTitle, MessageBoxButtons.OK, MessageBoxIcon.Error );
						}
					}
				}
			}
			return 0;
		}

		private void panelView_Paint( object sender, PaintEventArgs e ) {
			if ( _pdfView == null ) { return; }
			if ( cmbPage.SelectedIndex < 0 ) { return; }

			int page = cmbPage.SelectedIndex;
			SizeF size = _pdfView.PageSizes[page];

			float aspect = size.Width / size.Height;
			float panelAspect = (float)panelView.Width / (float)panelView.Height;
			Rectangle rc = panelView.ClientRectangle;
			// The page fits by height when it is narrower than the panel. Example: 595×842 pt
			// (aspect 0.707) in a 397×220 client gives h=220, w≈155, Width 154, X=(397-154)/2=121.
			// The -1 keeps the outline's right and bottom edges inside the panel.
			if ( aspect<panelAspect ) {
				float h = panelView.ClientRectangle.Height;
				float w = h * aspect;
				rc.Width = (int)w-1;
				rc.Height = (int)h-1;
				rc.X = ( panelView.ClientRectangle.Width-rc.Width ) / 2;
			} else {
				float w = panelView.ClientRectangle.Width;
				float h = w / aspect;
				rc.Width = (int)w-1;
				rc.Height = (int)h-1;
				rc.Y = ( panelView.ClientRectangle.Height-rc.Height ) / 2;
			}
			e.Graphics.DrawRectangle( Pens.Black, rc );

			// The page is rendered into the same rectangle as the outline, at the screen's DPI.
			_pdfView.Render( page, e.Graphics, e.Graphics.DpiX, e.Graphics.DpiY, rc, false );
		}

		private void cmbPage_SelectedIndexChanged( object sender, EventArgs e ) {
			panelView.Invalidate();
		}

		private void panelView_SizeChanged( object sender, EventArgs e ) {
			panelView.Invalidate();
		}

		private void buttonOK_Click( object sender, EventArgs e ) {
			if ( cmbPage.SelectedIndex < 0 ) {
				return;
			}

			PdfImage = null;
			int page = cmbPage.SelectedIndex;
			if ( _pdf != null ) {
				PdfImage = splitPage( page );
				// The split PDF holds only the chosen page, so its index is 0; splitPage has
				// already set the size.
				PdfPageNo = 0;
			} else if ( _pdfView != null ) {
				PdfImage = _pdfFileImage;
				PdfPageNo = page;

				SizeF size = _pdfView.PageSizes[page];
				double w = size.Width;
				double h = size.Height;
				PdfWidthMM = w * PT2MM;
				PdfHeightMM = h * PT2MM;
			}
			// Any failure leaves the dialog open; only success sets DialogResult, which closes a
			// modal dialog.
			if ( PdfImage == null ) {
				MessageBox.Show( this, "指定のページのデータが取得できませんでした", _msgTitle, MessageBoxButtons.OK, MessageBoxIcon.Error );
				return;
			}

			DialogResult = DialogResult.OK;
		}

		protected byte[] splitPage( int page ) {
			if ( _pdf == null ) { return null; }
			try {
				// The new document copies the source's version, title and creator, then takes the
				// chosen page from the import-mode source.
				PdfSharp.Pdf.PdfDocument document = new PdfSharp.Pdf.PdfDocument();

				document.Version = _pdf.Version;
				document.Info.Title = _pdf.Info.Title;
				document.Info.Creator = _pdf.Info.Creator;
				PdfSharp.Pdf.PdfPage p = _pdf.Pages[page];
				this.PdfWidthMM = p.Width.Millimeter;
				this.PdfHeightMM = p.Height.Millimeter;
				document.AddPage( p );

				using ( System.IO.MemoryStream stream = new System.IO.MemoryStream() ) {
					document.Save( stream );
					return stream.ToArray();
				}
			} catch ( Exception ) { }

			return null;
		}

		protected override void Dispose(bool disposing) {
			if ( disposing && ( components != null ) ) {
				components.Dispose();
			}
			// The Pdfium document holds native resources, so it is released with the form.
			if ( disposing && ( _pdfView != null ) ) {
				_pdfView.Dispose();
				_pdfView = null;
			}
			base.Dispose( disposing );
		}

		//---------------------------------------------------
		#region Windows フォーム デザイナーで生成されたコード

		/// <summary>
		/// デザイナー サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディターで変更しないようにしてください。
		/// </summary>
		private void InitializeComponent() {
			this.panelTool = new System.Windows.Forms.Panel();
			this.button1 = new System.Windows.Forms.Button();
			this.buttonOK = new System.Windows.Forms.Button();
			this.cmbPage = new System.Windows.Forms.ComboBox();
			this.panelView = new System.Windows.Forms.Panel();
			this.panelTool.SuspendLayout();
			this.SuspendLayout();
			// 
			// panelTool
			// 
			this.panelTool.Controls.Add( this.button1 );
			this.panelTool.Controls.Add( this.buttonOK );
			this.panelTool.Controls.Add( this.cmbPage );
			this.panelTool.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelTool.Location = new System.Drawing.Point(0, 0);
			this.panelTool.Name = "panelTool";
			this.panelTool.Size = new System.Drawing.Size(397, 42);
			this.panelTool.TabIndex = 0;
			// 
			// button1
			// 
			this.button1.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.button1.Location = new System.Drawing.Point(220, 12);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(75, 23);
			this.button1.TabIndex = 2;
			this.button1.Text = "キャンセル";
			this.button1.UseVisualStyleBackColor = true;
			// 
			// buttonOK
			// 
			this.buttonOK.Location = new System.Drawing.Point(139, 12);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(75, 23);
			this.buttonOK.TabIndex = 1;
			this.buttonOK.Text = "決定";
			this.buttonOK.UseVisualStyleBackColor = true;
			this.buttonOK.Click += new System.EventHandler( this.buttonOK_Click );
			// 
			// cmbPage
			// 
			this.cmbPage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbPage.FormattingEnabled = true;
			this.cmbPage.Location = new System.Drawing.Point(12, 12);
			this.cmbPage.Name = "cmbPage";
			this.cmbPage.Size = new System.Drawing.Size(121, 20);
			this.cmbPage.TabIndex = 0;
			this.cmbPage.SelectedIndexChanged += new System.EventHandler( this.cmbPage_SelectedIndexChanged );
			// 
			// panelView
			// 
			this.panelView.BackColor = System.Drawing.SystemColors.Window;
			this.panelView.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.panelView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelView.Location = new System.Drawing.Point(0, 42);
			this.panelView.Name = "panelView";
			this.panelView.Size = new System.Drawing.Size(397, 220);
			this.panelView.TabIndex = 1;
			this.panelView.SizeChanged += new System.EventHandler( this.panelView_SizeChanged );
			this.panelView.Paint += new System.Windows.Forms.PaintEventHandler( this.panelView_Paint );
			// 
			// PdfPageSelectDlg
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(397, 262);
			this.Controls.Add( this.panelView );
			this.Controls.Add( this.panelTool );
			this.MinimizeBox = false;
			this.Name = "PdfPageSelectDlg";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.Text = "PDFページ選択";
			this.panelTool.ResumeLayout( false );
			this.ResumeLayout( false );

		}

		#endregion

		private IContainer components;
		private Panel panelTool;
		private ComboBox cmbPage;
		private Panel panelView;
		private Button buttonOK;
		private Button button1;
	}
}
