namespace 客服通软件.dormeren.lanremex.com
{
    partial class frmSetting
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.lblDiallingCode = new System.Windows.Forms.Label();
            this.txtDiallingCode = new System.Windows.Forms.TextBox();
            this.lblDiallingIP = new System.Windows.Forms.Label();
            this.txtDiallingIP = new System.Windows.Forms.TextBox();
            this.lblDiallingPrefix = new System.Windows.Forms.Label();
            this.txtDiallingPrefix = new System.Windows.Forms.TextBox();
            this.lblRecordingSaveDays = new System.Windows.Forms.Label();
            this.numRecordingSaveDays = new System.Windows.Forms.NumericUpDown();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.numRecordingSaveDays)).BeginInit();
            this.SuspendLayout();
            // 
            // lblDiallingCode
            // 
            this.lblDiallingCode.AutoSize = true;
            this.lblDiallingCode.Location = new System.Drawing.Point(24, 23);
            this.lblDiallingCode.Name = "lblDiallingCode";
            this.lblDiallingCode.Size = new System.Drawing.Size(65, 12);
            this.lblDiallingCode.TabIndex = 0;
            this.lblDiallingCode.Text = "本地区号：";
            // 
            // txtDiallingCode
            // 
            this.txtDiallingCode.Location = new System.Drawing.Point(120, 20);
            this.txtDiallingCode.Name = "txtDiallingCode";
            this.txtDiallingCode.Size = new System.Drawing.Size(120, 21);
            this.txtDiallingCode.TabIndex = 1;
            // 
            // lblDiallingIP
            // 
            this.lblDiallingIP.AutoSize = true;
            this.lblDiallingIP.Location = new System.Drawing.Point(24, 53);
            this.lblDiallingIP.Name = "lblDiallingIP";
            this.lblDiallingIP.Size = new System.Drawing.Size(77, 12);
            this.lblDiallingIP.TabIndex = 2;
            this.lblDiallingIP.Text = "IP拨号前缀：";
            // 
            // txtDiallingIP
            // 
            this.txtDiallingIP.Location = new System.Drawing.Point(120, 50);
            this.txtDiallingIP.Name = "txtDiallingIP";
            this.txtDiallingIP.Size = new System.Drawing.Size(120, 21);
            this.txtDiallingIP.TabIndex = 3;
            // 
            // lblDiallingPrefix
            // 
            this.lblDiallingPrefix.AutoSize = true;
            this.lblDiallingPrefix.Location = new System.Drawing.Point(24, 83);
            this.lblDiallingPrefix.Name = "lblDiallingPrefix";
            this.lblDiallingPrefix.Size = new System.Drawing.Size(65, 12);
            this.lblDiallingPrefix.TabIndex = 4;
            this.lblDiallingPrefix.Text = "外线前缀：";
            // 
            // txtDiallingPrefix
            // 
            this.txtDiallingPrefix.Location = new System.Drawing.Point(120, 80);
            this.txtDiallingPrefix.Name = "txtDiallingPrefix";
            this.txtDiallingPrefix.Size = new System.Drawing.Size(120, 21);
            this.txtDiallingPrefix.TabIndex = 5;
            // 
            // lblRecordingSaveDays
            // 
            this.lblRecordingSaveDays.AutoSize = true;
            this.lblRecordingSaveDays.Location = new System.Drawing.Point(24, 113);
            this.lblRecordingSaveDays.Name = "lblRecordingSaveDays";
            this.lblRecordingSaveDays.Size = new System.Drawing.Size(89, 12);
            this.lblRecordingSaveDays.TabIndex = 6;
            this.lblRecordingSaveDays.Text = "录音保存天数：";
            // 
            // numRecordingSaveDays
            // 
            this.numRecordingSaveDays.Location = new System.Drawing.Point(120, 110);
            this.numRecordingSaveDays.Maximum = new decimal(new int[] {
            3650,
            0,
            0,
            0});
            this.numRecordingSaveDays.Name = "numRecordingSaveDays";
            this.numRecordingSaveDays.Size = new System.Drawing.Size(120, 21);
            this.numRecordingSaveDays.TabIndex = 7;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(84, 150);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 8;
            this.btnOK.Text = "确定";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(165, 150);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 9;
            this.btnCancel.Text = "取消";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // frmSetting
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(270, 190);
            this.Controls.Add(this.lblDiallingCode);
            this.Controls.Add(this.txtDiallingCode);
            this.Controls.Add(this.lblDiallingIP);
            this.Controls.Add(this.txtDiallingIP);
            this.Controls.Add(this.lblDiallingPrefix);
            this.Controls.Add(this.txtDiallingPrefix);
            this.Controls.Add(this.lblRecordingSaveDays);
            this.Controls.Add(this.numRecordingSaveDays);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmSetting";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "电话设置";
            ((System.ComponentModel.ISupportInitialize)(this.numRecordingSaveDays)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lblDiallingCode;
        private System.Windows.Forms.TextBox txtDiallingCode;
        private System.Windows.Forms.Label lblDiallingIP;
        private System.Windows.Forms.TextBox txtDiallingIP;
        private System.Windows.Forms.Label lblDiallingPrefix;
        private System.Windows.Forms.TextBox txtDiallingPrefix;
        private System.Windows.Forms.Label lblRecordingSaveDays;
        private System.Windows.Forms.NumericUpDown numRecordingSaveDays;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
    }
}
