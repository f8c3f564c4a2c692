namespace CALMEVIK
{
    public partial class TtffForm : System.Windows.Forms.Form
    {
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TtffForm));
            ActionButton = new System.Windows.Forms.Button();
            radioMode1 = new System.Windows.Forms.RadioButton();
            radioMode2 = new System.Windows.Forms.RadioButton();
            radioMode3 = new System.Windows.Forms.RadioButton();
            groupPlatform = new System.Windows.Forms.GroupBox();
            groupMode = new System.Windows.Forms.GroupBox();
            modeTextBox = new System.Windows.Forms.TextBox();
            ModeOptionD = new System.Windows.Forms.RadioButton();
            ModeOptionE = new System.Windows.Forms.RadioButton();
            ModeOptionA = new System.Windows.Forms.RadioButton();
            ModeOptionB = new System.Windows.Forms.RadioButton();
            ModeOptionC = new System.Windows.Forms.RadioButton();
            StartButton = new System.Windows.Forms.Button();
            groupTimeout = new System.Windows.Forms.GroupBox();
            browseButton = new System.Windows.Forms.Button();
            fileTextBox = new System.Windows.Forms.TextBox();
            groupStatus = new System.Windows.Forms.GroupBox();
            AverageLabel = new System.Windows.Forms.Label();
            labelFixStatus = new System.Windows.Forms.Label();
            MaxLabel = new System.Windows.Forms.Label();
            labelPosition = new System.Windows.Forms.Label();
            MinLabel = new System.Windows.Forms.Label();
            labelHeading = new System.Windows.Forms.Label();
            hdopValueLabel = new System.Windows.Forms.Label();
            labelHdop = new System.Windows.Forms.Label();
            PercentLabel = new System.Windows.Forms.Label();
            labelClock = new System.Windows.Forms.Label();
            PendingLabel = new System.Windows.Forms.Label();
            labelCarrier = new System.Windows.Forms.Label();
            SatelliteLabel = new System.Windows.Forms.Label();
            labelElevation = new System.Windows.Forms.Label();
            statusStrip = new System.Windows.Forms.StatusStrip();
            StatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            statusLabelState = new System.Windows.Forms.ToolStripStatusLabel();
            progressBar = new System.Windows.Forms.ToolStripProgressBar();
            pollTimer = new System.Windows.Forms.Timer(components);
            groupPlatform.SuspendLayout();
            groupMode.SuspendLayout();
            groupTimeout.SuspendLayout();
            groupStatus.SuspendLayout();
            statusStrip.SuspendLayout();
            SuspendLayout();
            // 
            // ActionButton
            // 
            ActionButton.Font = new System.Drawing.Font(GetString(2276), 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            ActionButton.Location = new System.Drawing.Point(467, 39);
            ActionButton.Name = GetString(6526);
            ActionButton.Size = new System.Drawing.Size(80, 40);
            ActionButton.TabIndex = 0;
            ActionButton.Text = GetString(6552);
            ActionButton.UseVisualStyleBackColor = true;
            ActionButton.Click += new System.EventHandler(OnStartClicked2);
            // 
            // radioMode1
            // 
            radioMode1.AutoSize = true;
            radioMode1.Location = new System.Drawing.Point(107, 19);
            radioMode1.Name = GetString(6566);
            radioMode1.Size = new System.Drawing.Size(53, 17);
            radioMode1.TabIndex = 1;
            radioMode1.TabStop = true;
            radioMode1.Text = GetString(6600);
            radioMode1.UseVisualStyleBackColor = true;
            // 
            // radioMode2
            // 
            radioMode2.AutoSize = true;
            radioMode2.Location = new System.Drawing.Point(13, 19);
            radioMode2.Name = GetString(6612);
            radioMode2.Size = new System.Drawing.Size(46, 17);
            radioMode2.TabIndex = 2;
            radioMode2.TabStop = true;
            radioMode2.Text = GetString(6646);
            radioMode2.UseVisualStyleBackColor = true;
            // 
            // radioMode3
            // 
            radioMode3.AutoSize = true;
            radioMode3.Location = new System.Drawing.Point(211, 19);
            radioMode3.Name = GetString(6658);
            radioMode3.Size = new System.Drawing.Size(42, 17);
            radioMode3.TabIndex = 3;
            radioMode3.TabStop = true;
            radioMode3.Text = GetString(6690);
            radioMode3.UseVisualStyleBackColor = true;
            // 
            // groupPlatform
            // 
            groupPlatform.Controls.Add(radioMode3);
            groupPlatform.Controls.Add(radioMode1);
            groupPlatform.Controls.Add(radioMode2);
            groupPlatform.Location = new System.Drawing.Point(34, 33);
            groupPlatform.Name = GetString(2616);
            groupPlatform.Size = new System.Drawing.Size(403, 50);
            groupPlatform.TabIndex = 4;
            groupPlatform.TabStop = false;
            groupPlatform.Text = GetString(6700);
            // 
            // groupMode
            // 
            groupMode.Controls.Add(modeTextBox);
            groupMode.Controls.Add(ModeOptionD);
            groupMode.Controls.Add(ModeOptionE);
            groupMode.Controls.Add(ModeOptionA);
            groupMode.Controls.Add(ModeOptionB);
            groupMode.Controls.Add(ModeOptionC);
            groupMode.Location = new System.Drawing.Point(34, 89);
            groupMode.Name = "groupBox1";
            groupMode.Size = new System.Drawing.Size(628, 50);
            groupMode.TabIndex = 5;
            groupMode.TabStop = false;
            groupMode.Text = GetString(6750);
            // 
            // modeTextBox
            // 
            modeTextBox.Location = new System.Drawing.Point(522, 18);
            modeTextBox.Name = GetString(6764);
            modeTextBox.Size = new System.Drawing.Size(87, 20);
            modeTextBox.TabIndex = 6;
            modeTextBox.Click += new System.EventHandler(OnModeRadioChanged);
            // 
            // ModeOptionD
            // 
            ModeOptionD.AutoSize = true;
            ModeOptionD.Location = new System.Drawing.Point(409, 19);
            ModeOptionD.Name = GetString(6800);
            ModeOptionD.Size = new System.Drawing.Size(49, 17);
            ModeOptionD.TabIndex = 5;
            ModeOptionD.TabStop = true;
            ModeOptionD.Text = GetString(6846);
            ModeOptionD.UseVisualStyleBackColor = true;
            // 
            // ModeOptionE
            // 
            ModeOptionE.AutoSize = true;
            ModeOptionE.Location = new System.Drawing.Point(302, 19);
            ModeOptionE.Name = GetString(6858);
            ModeOptionE.Size = new System.Drawing.Size(43, 17);
            ModeOptionE.TabIndex = 4;
            ModeOptionE.TabStop = true;
            ModeOptionE.Text = GetString(6904);
            ModeOptionE.UseVisualStyleBackColor = true;
            // 
            // ModeOptionA
            // 
            ModeOptionA.AutoSize = true;
            ModeOptionA.Location = new System.Drawing.Point(211, 19);
            ModeOptionA.Name = GetString(6914);
            ModeOptionA.Size = new System.Drawing.Size(37, 17);
            ModeOptionA.TabIndex = 3;
            ModeOptionA.TabStop = true;
            ModeOptionA.Text = GetString(6960);
            ModeOptionA.UseVisualStyleBackColor = true;
            // 
            // ModeOptionB
            // 
            ModeOptionB.AutoSize = true;
            ModeOptionB.Location = new System.Drawing.Point(16, 19);
            ModeOptionB.Name = "radioButton2";
            ModeOptionB.Size = new System.Drawing.Size(37, 17);
            ModeOptionB.TabIndex = 1;
            ModeOptionB.TabStop = true;
            ModeOptionB.Text = "10";
            ModeOptionB.UseVisualStyleBackColor = true;
            // 
            // ModeOptionC
            // 
            ModeOptionC.AutoSize = true;
            ModeOptionC.Location = new System.Drawing.Point(107, 19);
            ModeOptionC.Name = "radioButton3";
            ModeOptionC.Size = new System.Drawing.Size(37, 17);
            ModeOptionC.TabIndex = 2;
            ModeOptionC.TabStop = true;
            ModeOptionC.Text = "20";
            ModeOptionC.UseVisualStyleBackColor = true;
            // 
            // StartButton
            // 
            StartButton.Font = new System.Drawing.Font(GetString(2276), 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            StartButton.Location = new System.Drawing.Point(581, 40);
            StartButton.Name = GetString(7068);
            StartButton.Size = new System.Drawing.Size(80, 40);
            StartButton.TabIndex = 6;
            StartButton.Text = GetString(7092);
            StartButton.UseVisualStyleBackColor = true;
            StartButton.Click += new System.EventHandler(OnStartClicked);
            // 
            // groupTimeout
            // 
            groupTimeout.Controls.Add(browseButton);
            groupTimeout.Controls.Add(fileTextBox);
            groupTimeout.Location = new System.Drawing.Point(34, 307);
            groupTimeout.Name = GetString(7104);
            groupTimeout.Size = new System.Drawing.Size(627, 63);
            groupTimeout.TabIndex = 7;
            groupTimeout.TabStop = false;
            groupTimeout.Text = GetString(7126);
            groupTimeout.Visible = false;
            // 
            // browseButton
            // 
            browseButton.Font = new System.Drawing.Font(GetString(2276), 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            browseButton.Location = new System.Drawing.Point(528, 27);
            browseButton.Name = GetString(7148);
            browseButton.Size = new System.Drawing.Size(80, 23);
            browseButton.TabIndex = 8;
            browseButton.Text = GetString(7176);
            browseButton.UseVisualStyleBackColor = true;
            // 
            // fileTextBox
            // 
            fileTextBox.Font = new System.Drawing.Font(GetString(2276), 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            fileTextBox.Location = new System.Drawing.Point(6, 27);
            fileTextBox.Name = GetString(7194);
            fileTextBox.Size = new System.Drawing.Size(507, 23);
            fileTextBox.TabIndex = 0;
            // 
            // groupStatus
            // 
            groupStatus.Controls.Add(AverageLabel);
            groupStatus.Controls.Add(labelFixStatus);
            groupStatus.Controls.Add(MaxLabel);
            groupStatus.Controls.Add(labelPosition);
            groupStatus.Controls.Add(MinLabel);
            groupStatus.Controls.Add(labelHeading);
            groupStatus.Controls.Add(hdopValueLabel);
            groupStatus.Controls.Add(labelHdop);
            groupStatus.Controls.Add(PercentLabel);
            groupStatus.Controls.Add(labelClock);
            groupStatus.Controls.Add(PendingLabel);
            groupStatus.Controls.Add(labelCarrier);
            groupStatus.Controls.Add(SatelliteLabel);
            groupStatus.Controls.Add(labelElevation);
            groupStatus.Location = new System.Drawing.Point(34, 145);
            groupStatus.Name = GetString(7214);
            groupStatus.Size = new System.Drawing.Size(627, 139);
            groupStatus.TabIndex = 8;
            groupStatus.TabStop = false;
            groupStatus.Text = GetString(7236);
            // 
            // AverageLabel
            // 
            AverageLabel.AutoSize = true;
            AverageLabel.Location = new System.Drawing.Point(94, 62);
            AverageLabel.Name = "label5";
            AverageLabel.Size = new System.Drawing.Size(10, 13);
            AverageLabel.TabIndex = 13;
            AverageLabel.Text = GetString(2808);
            // 
            // labelFixStatus
            // 
            labelFixStatus.AutoSize = true;
            labelFixStatus.Location = new System.Drawing.Point(17, 62);
            labelFixStatus.Name = GetString(7306);
            labelFixStatus.Size = new System.Drawing.Size(49, 13);
            labelFixStatus.TabIndex = 12;
            labelFixStatus.Text = GetString(7324);
            // 
            // MaxLabel
            // 
            MaxLabel.AutoSize = true;
            MaxLabel.Location = new System.Drawing.Point(519, 62);
            MaxLabel.Name = "label8";
            MaxLabel.Size = new System.Drawing.Size(10, 13);
            MaxLabel.TabIndex = 11;
            MaxLabel.Text = GetString(2808);
            // 
            // labelPosition
            // 
            labelPosition.AutoSize = true;
            labelPosition.Location = new System.Drawing.Point(444, 62);
            labelPosition.Name = "label7";
            labelPosition.Size = new System.Drawing.Size(42, 13);
            labelPosition.TabIndex = 10;
            labelPosition.Text = GetString(7386);
            // 
            // MinLabel
            // 
            MinLabel.AutoSize = true;
            MinLabel.Location = new System.Drawing.Point(299, 62);
            MinLabel.Name = GetString(7400);
            MinLabel.Size = new System.Drawing.Size(10, 13);
            MinLabel.TabIndex = 9;
            MinLabel.Text = GetString(2808);
            // 
            // labelHeading
            // 
            labelHeading.AutoSize = true;
            labelHeading.Location = new System.Drawing.Point(218, 62);
            labelHeading.Name = GetString(7430);
            labelHeading.Size = new System.Drawing.Size(41, 13);
            labelHeading.TabIndex = 8;
            labelHeading.Text = GetString(7446);
            // 
            // hdopValueLabel
            // 
            hdopValueLabel.AutoSize = true;
            hdopValueLabel.Location = new System.Drawing.Point(94, 101);
            hdopValueLabel.Name = "label6";
            hdopValueLabel.Size = new System.Drawing.Size(10, 13);
            hdopValueLabel.TabIndex = 7;
            hdopValueLabel.Text = GetString(2808);
            // 
            // labelHdop
            // 
            labelHdop.AutoSize = true;
            labelHdop.Location = new System.Drawing.Point(18, 101);
            labelHdop.Name = GetString(3492);
            labelHdop.Size = new System.Drawing.Size(41, 13);
            labelHdop.TabIndex = 6;
            labelHdop.Text = GetString(7494);
            // 
            // PercentLabel
            // 
            PercentLabel.AutoSize = true;
            PercentLabel.Location = new System.Drawing.Point(518, 26);
            PercentLabel.Name = "label4";
            PercentLabel.Size = new System.Drawing.Size(10, 13);
            PercentLabel.TabIndex = 5;
            PercentLabel.Text = GetString(2808);
            // 
            // labelClock
            // 
            labelClock.AutoSize = true;
            labelClock.Location = new System.Drawing.Point(444, 26);
            labelClock.Name = GetString(3460);
            labelClock.Size = new System.Drawing.Size(39, 13);
            labelClock.TabIndex = 4;
            labelClock.Text = GetString(7532);
            // 
            // PendingLabel
            // 
            PendingLabel.AutoSize = true;
            PendingLabel.Location = new System.Drawing.Point(299, 26);
            PendingLabel.Name = GetString(7544);
            PendingLabel.Size = new System.Drawing.Size(10, 13);
            PendingLabel.TabIndex = 3;
            PendingLabel.Text = GetString(2808);
            // 
            // labelCarrier
            // 
            labelCarrier.AutoSize = true;
            labelCarrier.Location = new System.Drawing.Point(218, 26);
            labelCarrier.Name = GetString(2548);
            labelCarrier.Size = new System.Drawing.Size(72, 13);
            labelCarrier.TabIndex = 2;
            labelCarrier.Text = GetString(7574);
            // 
            // SatelliteLabel
            // 
            SatelliteLabel.AutoSize = true;
            SatelliteLabel.Location = new System.Drawing.Point(94, 26);
            SatelliteLabel.Name = GetString(7598);
            SatelliteLabel.Size = new System.Drawing.Size(10, 13);
            SatelliteLabel.TabIndex = 1;
            SatelliteLabel.Text = GetString(2808);
            // 
            // labelElevation
            // 
            labelElevation.AutoSize = true;
            labelElevation.Location = new System.Drawing.Point(18, 26);
            labelElevation.Name = GetString(2490);
            labelElevation.Size = new System.Drawing.Size(78, 13);
            labelElevation.TabIndex = 0;
            labelElevation.Text = GetString(7628);
            // 
            // statusStrip
            // 
            statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { StatusLabel, statusLabelState, progressBar });
            statusStrip.Location = new System.Drawing.Point(0, 374);
            statusStrip.Name = "statusStrip1";
            statusStrip.Size = new System.Drawing.Size(695, 22);
            statusStrip.TabIndex = 9;
            statusStrip.Text = "statusStrip1";
            // 
            // StatusLabel
            // 
            StatusLabel.Name = "toolStripStatusLabel1";
            StatusLabel.Size = new System.Drawing.Size(0, 17);
            // 
            // statusLabelState
            // 
            statusLabelState.Name = "toolStripStatusLabel2";
            statusLabelState.Size = new System.Drawing.Size(15, 17);
            statusLabelState.Text = GetString(7690);
            // 
            // progressBar
            // 
            progressBar.Name = "toolStripProgressBar1";
            progressBar.Size = new System.Drawing.Size(100, 16);
            // 
            // pollTimer
            // 
            pollTimer.Enabled = true;
            pollTimer.Interval = 60000;
            pollTimer.Tick += new System.EventHandler(OnRestartRequested);
            // 
            // TtffForm
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(695, 396);
            Controls.Add(statusStrip);
            Controls.Add(groupStatus);
            Controls.Add(groupTimeout);
            Controls.Add(StartButton);
            Controls.Add(groupMode);
            Controls.Add(groupPlatform);
            Controls.Add(ActionButton);
            Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            Name = "TTFF";
            Text = "TTFF";
            FormClosing += new System.Windows.Forms.FormClosingEventHandler(OnFormClosing);
            Load += new System.EventHandler(LoadPlatformSelection);
            groupPlatform.ResumeLayout(false);
            groupPlatform.PerformLayout();
            groupMode.ResumeLayout(false);
            groupMode.PerformLayout();
            groupTimeout.ResumeLayout(false);
            groupTimeout.PerformLayout();
            groupStatus.ResumeLayout(false);
            groupStatus.PerformLayout();
            statusStrip.ResumeLayout(false);
            statusStrip.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
