namespace MobileFileWriter
{
    partial class SettingForm
    {
        /// <summary>
        /// 必要なデザイナ変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form デザイナで生成されたコード

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
			this.lSecNum = new System.Windows.Forms.Label();
			this.tbSecNum = new System.Windows.Forms.TextBox();
			this.lTrPd = new System.Windows.Forms.Label();
			this.tbTrPd = new System.Windows.Forms.TextBox();
			this.lSize = new System.Windows.Forms.Label();
			this.tbWidth = new System.Windows.Forms.TextBox();
			this.lX = new System.Windows.Forms.Label();
			this.tbHeight = new System.Windows.Forms.TextBox();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lSecNum
			// 
			this.lSecNum.AutoSize = true;
			this.lSecNum.Location = new System.Drawing.Point(12, 15);
			this.lSecNum.Name = "lSecNum";
			this.lSecNum.Size = new System.Drawing.Size(53, 12);
			this.lSecNum.TabIndex = 0;
			this.lSecNum.Text = "暗証番号";
			// 
			// tbSecNum
			// 
			this.tbSecNum.Location = new System.Drawing.Point(110, 12);
			this.tbSecNum.Name = "tbSecNum";
			this.tbSecNum.Size = new System.Drawing.Size(120, 19);
			this.tbSecNum.TabIndex = 1;
			// 
			// lTrPd
			// 
			this.lTrPd.AutoSize = true;
			this.lTrPd.Location = new System.Drawing.Point(12, 40);
			this.lTrPd.Name = "lTrPd";
			this.lTrPd.Size = new System.Drawing.Size(77, 12);
			this.lTrPd.TabIndex = 2;
			this.lTrPd.Text = "転送オプション";
			// 
			// tbTrPd
			// 
			this.tbTrPd.Location = new System.Drawing.Point(110, 38);
			this.tbTrPd.Name = "tbTrPd";
			this.tbTrPd.Size = new System.Drawing.Size(120, 19);
			this.tbTrPd.TabIndex = 3;
			this.tbTrPd.Text = "0";
			// 
			// lSize
			// 
			this.lSize.AutoSize = true;
			this.lSize.Location = new System.Drawing.Point(12, 65);
			this.lSize.Name = "lSize";
			this.lSize.Size = new System.Drawing.Size(59, 12);
			this.lSize.TabIndex = 4;
			this.lSize.Text = "画像サイズ";
			// 
			// tbWidth
			// 
			this.tbWidth.Location = new System.Drawing.Point(110, 63);
			this.tbWidth.Name = "tbWidth";
			this.tbWidth.Size = new System.Drawing.Size(60, 19);
			this.tbWidth.TabIndex = 5;
			this.tbWidth.Text = "0";
			// 
			// lX
			// 
			this.lX.AutoSize = true;
			this.lX.Location = new System.Drawing.Point(174, 65);
			this.lX.Name = "lX";
			this.lX.Size = new System.Drawing.Size(11, 12);
			this.lX.TabIndex = 6;
			this.lX.Text = "×";
			// 
			// tbHeight
			// 
			this.tbHeight.Location = new System.Drawing.Point(190, 63);
			this.tbHeight.Name = "tbHeight";
			this.tbHeight.Size = new System.Drawing.Size(60, 19);
			this.tbHeight.TabIndex = 7;
			this.tbHeight.Text = "0";
			// 
			// btnOK
			// 
			this.btnOK.Location = new System.Drawing.Point(148, 96);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(84, 23);
			this.btnOK.TabIndex = 8;
			this.btnOK.Text = "OK";
			this.btnOK.UseVisualStyleBackColor = true;
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.Location = new System.Drawing.Point(238, 96);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(84, 23);
			this.btnCancel.TabIndex = 9;
			this.btnCancel.Text = "キャンセル";
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// SettingForm
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(334, 131);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.tbHeight);
			this.Controls.Add(this.lX);
			this.Controls.Add(this.tbWidth);
			this.Controls.Add(this.lSize);
			this.Controls.Add(this.tbTrPd);
			this.Controls.Add(this.lTrPd);
			this.Controls.Add(this.tbSecNum);
			this.Controls.Add(this.lSecNum);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.Name = "SettingForm";
			this.Text = "MobileFileWriter - 設定";
			this.ResumeLayout(false);
			this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lSecNum;
        private System.Windows.Forms.TextBox tbSecNum;
        private System.Windows.Forms.Label lTrPd;
        private System.Windows.Forms.TextBox tbTrPd;
        private System.Windows.Forms.Label lSize;
        private System.Windows.Forms.TextBox tbWidth;
        private System.Windows.Forms.Label lX;
        private System.Windows.Forms.TextBox tbHeight;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
    }
}
