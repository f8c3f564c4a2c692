namespace CALMEVIK
{
    partial class TTFFSetting
    {
        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TTFFSetting));
            this.lblTimeout = new System.Windows.Forms.Label();
            this.txtTimeout = new System.Windows.Forms.TextBox();
            this.lblTimeoutUnit = new System.Windows.Forms.Label();
            this.btnApply = new System.Windows.Forms.Button();
            this.lblRestartWait = new System.Windows.Forms.Label();
            this.lblRestartUnit = new System.Windows.Forms.Label();
            this.txtRestartDelay = new System.Windows.Forms.TextBox();
            this.lblTimeoutHandling = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lblTimeout
            // 
            this.lblTimeout.AutoSize = true;
            this.lblTimeout.Font = new System.Drawing.Font("宋体", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblTimeout.Location = new System.Drawing.Point(53, 39);
            this.lblTimeout.Name = "lblTimeout";
            this.lblTimeout.Size = new System.Drawing.Size(73, 17);
            this.lblTimeout.TabIndex = 0;
            this.lblTimeout.Text = "超 时时间";
            // 
            // txtTimeout
            // 
            this.txtTimeout.Location = new System.Drawing.Point(132, 38);
            this.txtTimeout.Name = "txtTimeout";
            this.txtTimeout.Size = new System.Drawing.Size(89, 20);
            this.txtTimeout.TabIndex = 1;
            // 
            // lblTimeoutUnit
            // 
            this.lblTimeoutUnit.AutoSize = true;
            this.lblTimeoutUnit.Font = new System.Drawing.Font("宋体", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblTimeoutUnit.Location = new System.Drawing.Point(224, 39);
            this.lblTimeoutUnit.Name = "lblTimeoutUnit";
            this.lblTimeoutUnit.Size = new System.Drawing.Size(15, 17);
            this.lblTimeoutUnit.TabIndex = 2;
            this.lblTimeoutUnit.Text = "秒";
            // 
            // btnApply
            // 
            this.btnApply.Location = new System.Drawing.Point(116, 173);
            this.btnApply.Name = "btnApply";
            this.btnApply.Size = new System.Drawing.Size(75, 23);
            this.btnApply.TabIndex = 3;
            this.btnApply.Text = "应用";
            this.btnApply.UseVisualStyleBackColor = true;
            this.btnApply.Click += new System.EventHandler(this.btnApply_Click);
            // 
            // lblRestartWait
            // 
            this.lblRestartWait.AutoSize = true;
            this.lblRestartWait.Enabled = false;
            this.lblRestartWait.Font = new System.Drawing.Font("宋体", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblRestartWait.Location = new System.Drawing.Point(55, 101);
            this.lblRestartWait.Name = "lblRestartWait";
            this.lblRestartWait.Size = new System.Drawing.Size(167, 17);
            this.lblRestartWait.TabIndex = 4;
            this.lblRestartWait.Text = "搜星超时后，等待 重启时间";
            // 
            // lblRestartUnit
            // 
            this.lblRestartUnit.AutoSize = true;
            this.lblRestartUnit.Font = new System.Drawing.Font("宋体", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblRestartUnit.Location = new System.Drawing.Point(224, 65);
            this.lblRestartUnit.Name = "lblRestartUnit";
            this.lblRestartUnit.Size = new System.Drawing.Size(15, 17);
            this.lblRestartUnit.TabIndex = 7;
            this.lblRestartUnit.Text = "秒";
            // 
            // txtRestartDelay
            // 
            this.txtRestartDelay.Location = new System.Drawing.Point(158, 64);
            this.txtRestartDelay.Name = "txtRestartDelay";
            this.txtRestartDelay.Size = new System.Drawing.Size(63, 20);
            this.txtRestartDelay.TabIndex = 6;
            this.txtRestartDelay.TextChanged += new System.EventHandler(this.txtRestartDelay_TextChanged);
            // 
            // lblTimeoutHandling
            // 
            this.lblTimeoutHandling.AutoSize = true;
            this.lblTimeoutHandling.Font = new System.Drawing.Font("宋体", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblTimeoutHandling.Location = new System.Drawing.Point(53, 65);
            this.lblTimeoutHandling.Name = "lblTimeoutHandling";
            this.lblTimeoutHandling.Size = new System.Drawing.Size(108, 17);
            this.lblTimeoutHandling.TabIndex = 5;
            this.lblTimeoutHandling.Text = "搜星超时处理：";
            // 
            // TTFFSetting
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(332, 254);
            this.Controls.Add(this.lblRestartUnit);
            this.Controls.Add(this.txtRestartDelay);
            this.Controls.Add(this.lblTimeoutHandling);
            this.Controls.Add(this.lblRestartWait);
            this.Controls.Add(this.btnApply);
            this.Controls.Add(this.lblTimeoutUnit);
            this.Controls.Add(this.txtTimeout);
            this.Controls.Add(this.lblTimeout);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "TTFF_Setting";
            this.Text = "TTFF_Setting";
            this.Load += new System.EventHandler(this.TTFFSetting_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label lblTimeout;
        private System.Windows.Forms.TextBox txtTimeout;
        private System.Windows.Forms.Label lblTimeoutUnit;
        private System.Windows.Forms.Button btnApply;
        private System.Windows.Forms.Label lblRestartWait;
        private System.Windows.Forms.Label lblRestartUnit;
        private System.Windows.Forms.TextBox txtRestartDelay;
        private System.Windows.Forms.Label lblTimeoutHandling;
    }
}
