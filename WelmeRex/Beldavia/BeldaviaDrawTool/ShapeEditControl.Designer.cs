namespace WelmeRex.Beldavia.BeldaviaDrawTool {
	partial class ShapeEditControl {
		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// 使用中のリソースをすべてクリーンアップします。
		/// </summary>
		/// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region コンポーネント デザイナで生成されたコード

		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent() {
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
			this.label1 = new System.Windows.Forms.Label();
			this.textBoxName = new System.Windows.Forms.TextBox();
			this.checkBoxLock = new System.Windows.Forms.CheckBox();
			this.gridPos = new System.Windows.Forms.DataGridView();
			this.PosX = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.PosY = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.textBoxUid = new System.Windows.Forms.TextBox();
			((System.ComponentModel.ISupportInitialize)(this.gridPos)).BeginInit();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(8, 16);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(29, 12);
			this.label1.TabIndex = 0;
			this.label1.Text = "種別";
			// 
			// textBoxName
			// 
			this.textBoxName.Location = new System.Drawing.Point(8, 32);
			this.textBoxName.Name = "textBoxName";
			this.textBoxName.ReadOnly = true;
			this.textBoxName.Size = new System.Drawing.Size(136, 19);
			this.textBoxName.TabIndex = 1;
			// 
			// checkBoxLock
			// 
			this.checkBoxLock.AutoSize = true;
			this.checkBoxLock.Location = new System.Drawing.Point(8, 136);
			this.checkBoxLock.Name = "checkBoxLock";
			this.checkBoxLock.Size = new System.Drawing.Size(48, 16);
			this.checkBoxLock.TabIndex = 2;
			this.checkBoxLock.Text = "固定";
			this.checkBoxLock.UseVisualStyleBackColor = true;
			// 
			// gridPos
			// 
			this.gridPos.AllowUserToAddRows = false;
			this.gridPos.AllowUserToDeleteRows = false;
			this.gridPos.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.gridPos.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.PosX,
            this.PosY});
			this.gridPos.Location = new System.Drawing.Point(160, 32);
			this.gridPos.Name = "gridPos";
			this.gridPos.RowHeadersWidth = 30;
			this.gridPos.RowTemplate.Height = 21;
			this.gridPos.Size = new System.Drawing.Size(192, 136);
			this.gridPos.TabIndex = 3;
			this.gridPos.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.gridPos_DataError);
			// 
			// PosX
			// 
			this.PosX.DataPropertyName = "X";
			dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
			this.PosX.DefaultCellStyle = dataGridViewCellStyle1;
			this.PosX.HeaderText = "X";
			this.PosX.MaxInputLength = 10;
			this.PosX.Name = "PosX";
			this.PosX.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			this.PosX.Width = 70;
			// 
			// PosY
			// 
			this.PosY.DataPropertyName = "Y";
			dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
			this.PosY.DefaultCellStyle = dataGridViewCellStyle2;
			this.PosY.HeaderText = "Y";
			this.PosY.MaxInputLength = 10;
			this.PosY.Name = "PosY";
			this.PosY.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			this.PosY.Width = 70;
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(160, 16);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(29, 12);
			this.label2.TabIndex = 4;
			this.label2.Text = "座標";
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(8, 72);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(29, 12);
			this.label3.TabIndex = 5;
			this.label3.Text = "名称";
			// 
			// textBoxUid
			// 
			this.textBoxUid.Location = new System.Drawing.Point(8, 88);
			this.textBoxUid.Name = "textBoxUid";
			this.textBoxUid.Size = new System.Drawing.Size(136, 19);
			this.textBoxUid.TabIndex = 6;
			// 
			// ShapeEditControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.textBoxUid);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.gridPos);
			this.Controls.Add(this.checkBoxLock);
			this.Controls.Add(this.textBoxName);
			this.Controls.Add(this.label1);
			this.Name = "ShapeEditControl";
			this.Size = new System.Drawing.Size(360, 181);
			((System.ComponentModel.ISupportInitialize)(this.gridPos)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox textBoxName;
		private System.Windows.Forms.CheckBox checkBoxLock;
		private System.Windows.Forms.DataGridView gridPos;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.DataGridViewTextBoxColumn PosX;
		private System.Windows.Forms.DataGridViewTextBoxColumn PosY;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.TextBox textBoxUid;
	}
}
