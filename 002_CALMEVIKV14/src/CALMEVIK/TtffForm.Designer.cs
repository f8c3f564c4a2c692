namespace CALMEVIK
{
    public partial class TtffForm : System.Windows.Forms.Form
    {
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TtffForm));
            startButton = new System.Windows.Forms.Button();
            radioCold = new System.Windows.Forms.RadioButton();
            radioWarm = new System.Windows.Forms.RadioButton();
            radioHot = new System.Windows.Forms.RadioButton();
            groupRestartMode = new System.Windows.Forms.GroupBox();
            groupRunCount = new System.Windows.Forms.GroupBox();
            runCountTextBox = new System.Windows.Forms.TextBox();
            radioRuns1000 = new System.Windows.Forms.RadioButton();
            radioRuns100 = new System.Windows.Forms.RadioButton();
            radioRuns50 = new System.Windows.Forms.RadioButton();
            radioRuns10 = new System.Windows.Forms.RadioButton();
            radioRuns20 = new System.Windows.Forms.RadioButton();
            stopButton = new System.Windows.Forms.Button();
            groupLogFile = new System.Windows.Forms.GroupBox();
            browseButton = new System.Windows.Forms.Button();
            fileTextBox = new System.Windows.Forms.TextBox();
            groupResults = new System.Windows.Forms.GroupBox();
            AverageLabel = new System.Windows.Forms.Label();
            averageCaptionLabel = new System.Windows.Forms.Label();
            MaxLabel = new System.Windows.Forms.Label();
            maxCaptionLabel = new System.Windows.Forms.Label();
            MinLabel = new System.Windows.Forms.Label();
            minCaptionLabel = new System.Windows.Forms.Label();
            CurrentTtffLabel = new System.Windows.Forms.Label();
            currentTtffCaptionLabel = new System.Windows.Forms.Label();
            SuccessRateLabel = new System.Windows.Forms.Label();
            successRateCaptionLabel = new System.Windows.Forms.Label();
            FailureCountLabel = new System.Windows.Forms.Label();
            failureCountCaptionLabel = new System.Windows.Forms.Label();
            SuccessCountLabel = new System.Windows.Forms.Label();
            successCountCaptionLabel = new System.Windows.Forms.Label();
            statusStrip = new System.Windows.Forms.StatusStrip();
            RunNumberLabel = new System.Windows.Forms.ToolStripStatusLabel();
            statusSeparatorLabel = new System.Windows.Forms.ToolStripStatusLabel();
            progressBar = new System.Windows.Forms.ToolStripProgressBar();
            clearMemoryTimer = new System.Windows.Forms.Timer(components);
            groupRestartMode.SuspendLayout();
            groupRunCount.SuspendLayout();
            groupLogFile.SuspendLayout();
            groupResults.SuspendLayout();
            statusStrip.SuspendLayout();
            SuspendLayout();
            // 
            // startButton
            // 
            startButton.Font = new System.Drawing.Font(GetString(2276), 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            startButton.Location = new System.Drawing.Point(467, 39);
            startButton.Name = GetString(6526);
            startButton.Size = new System.Drawing.Size(80, 40);
            startButton.TabIndex = 0;
            startButton.Text = GetString(6552);
            startButton.UseVisualStyleBackColor = true;
            startButton.Click += new System.EventHandler(OnStartClicked);
            // 
            // radioCold
            // 
            radioCold.AutoSize = true;
            radioCold.Location = new System.Drawing.Point(107, 19);
            radioCold.Name = GetString(6566);
            radioCold.Size = new System.Drawing.Size(53, 17);
            radioCold.TabIndex = 1;
            radioCold.TabStop = true;
            radioCold.Text = GetString(6600);
            radioCold.UseVisualStyleBackColor = true;
            // 
            // radioWarm
            // 
            radioWarm.AutoSize = true;
            radioWarm.Location = new System.Drawing.Point(13, 19);
            radioWarm.Name = GetString(6612);
            radioWarm.Size = new System.Drawing.Size(46, 17);
            radioWarm.TabIndex = 2;
            radioWarm.TabStop = true;
            radioWarm.Text = GetString(6646);
            radioWarm.UseVisualStyleBackColor = true;
            // 
            // radioHot
            // 
            radioHot.AutoSize = true;
            radioHot.Location = new System.Drawing.Point(211, 19);
            radioHot.Name = GetString(6658);
            radioHot.Size = new System.Drawing.Size(42, 17);
            radioHot.TabIndex = 3;
            radioHot.TabStop = true;
            radioHot.Text = GetString(6690);
            radioHot.UseVisualStyleBackColor = true;
            // 
            // groupRestartMode
            // 
            groupRestartMode.Controls.Add(radioHot);
            groupRestartMode.Controls.Add(radioCold);
            groupRestartMode.Controls.Add(radioWarm);
            groupRestartMode.Location = new System.Drawing.Point(34, 33);
            groupRestartMode.Name = GetString(2616);
            groupRestartMode.Size = new System.Drawing.Size(403, 50);
            groupRestartMode.TabIndex = 4;
            groupRestartMode.TabStop = false;
            groupRestartMode.Text = GetString(6700);
            // 
            // groupRunCount
            // 
            groupRunCount.Controls.Add(runCountTextBox);
            groupRunCount.Controls.Add(radioRuns1000);
            groupRunCount.Controls.Add(radioRuns100);
            groupRunCount.Controls.Add(radioRuns50);
            groupRunCount.Controls.Add(radioRuns10);
            groupRunCount.Controls.Add(radioRuns20);
            groupRunCount.Location = new System.Drawing.Point(34, 89);
            groupRunCount.Name = "groupBox1";
            groupRunCount.Size = new System.Drawing.Size(628, 50);
            groupRunCount.TabIndex = 5;
            groupRunCount.TabStop = false;
            groupRunCount.Text = GetString(6750);
            // 
            // runCountTextBox
            // 
            runCountTextBox.Location = new System.Drawing.Point(522, 18);
            runCountTextBox.Name = GetString(6764);
            runCountTextBox.Size = new System.Drawing.Size(87, 20);
            runCountTextBox.TabIndex = 6;
            runCountTextBox.Click += new System.EventHandler(OnRunCountTextBoxClicked);
            // 
            // radioRuns1000
            // 
            radioRuns1000.AutoSize = true;
            radioRuns1000.Location = new System.Drawing.Point(409, 19);
            radioRuns1000.Name = GetString(6800);
            radioRuns1000.Size = new System.Drawing.Size(49, 17);
            radioRuns1000.TabIndex = 5;
            radioRuns1000.TabStop = true;
            radioRuns1000.Text = GetString(6846);
            radioRuns1000.UseVisualStyleBackColor = true;
            // 
            // radioRuns100
            // 
            radioRuns100.AutoSize = true;
            radioRuns100.Location = new System.Drawing.Point(302, 19);
            radioRuns100.Name = GetString(6858);
            radioRuns100.Size = new System.Drawing.Size(43, 17);
            radioRuns100.TabIndex = 4;
            radioRuns100.TabStop = true;
            radioRuns100.Text = GetString(6904);
            radioRuns100.UseVisualStyleBackColor = true;
            // 
            // radioRuns50
            // 
            radioRuns50.AutoSize = true;
            radioRuns50.Location = new System.Drawing.Point(211, 19);
            radioRuns50.Name = GetString(6914);
            radioRuns50.Size = new System.Drawing.Size(37, 17);
            radioRuns50.TabIndex = 3;
            radioRuns50.TabStop = true;
            radioRuns50.Text = GetString(6960);
            radioRuns50.UseVisualStyleBackColor = true;
            // 
            // radioRuns10
            // 
            radioRuns10.AutoSize = true;
            radioRuns10.Location = new System.Drawing.Point(16, 19);
            radioRuns10.Name = "radioButton2";
            radioRuns10.Size = new System.Drawing.Size(37, 17);
            radioRuns10.TabIndex = 1;
            radioRuns10.TabStop = true;
            radioRuns10.Text = "10";
            radioRuns10.UseVisualStyleBackColor = true;
            // 
            // radioRuns20
            // 
            radioRuns20.AutoSize = true;
            radioRuns20.Location = new System.Drawing.Point(107, 19);
            radioRuns20.Name = "radioButton3";
            radioRuns20.Size = new System.Drawing.Size(37, 17);
            radioRuns20.TabIndex = 2;
            radioRuns20.TabStop = true;
            radioRuns20.Text = "20";
            radioRuns20.UseVisualStyleBackColor = true;
            // 
            // stopButton
            // 
            stopButton.Font = new System.Drawing.Font(GetString(2276), 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            stopButton.Location = new System.Drawing.Point(581, 40);
            stopButton.Name = GetString(7068);
            stopButton.Size = new System.Drawing.Size(80, 40);
            stopButton.TabIndex = 6;
            stopButton.Text = GetString(7092);
            stopButton.UseVisualStyleBackColor = true;
            stopButton.Click += new System.EventHandler(OnStopClicked);
            // 
            // groupLogFile
            // 
            groupLogFile.Controls.Add(browseButton);
            groupLogFile.Controls.Add(fileTextBox);
            groupLogFile.Location = new System.Drawing.Point(34, 307);
            groupLogFile.Name = GetString(7104);
            groupLogFile.Size = new System.Drawing.Size(627, 63);
            groupLogFile.TabIndex = 7;
            groupLogFile.TabStop = false;
            groupLogFile.Text = GetString(7126);
            groupLogFile.Visible = false;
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
            // groupResults
            // 
            groupResults.Controls.Add(AverageLabel);
            groupResults.Controls.Add(averageCaptionLabel);
            groupResults.Controls.Add(MaxLabel);
            groupResults.Controls.Add(maxCaptionLabel);
            groupResults.Controls.Add(MinLabel);
            groupResults.Controls.Add(minCaptionLabel);
            groupResults.Controls.Add(CurrentTtffLabel);
            groupResults.Controls.Add(currentTtffCaptionLabel);
            groupResults.Controls.Add(SuccessRateLabel);
            groupResults.Controls.Add(successRateCaptionLabel);
            groupResults.Controls.Add(FailureCountLabel);
            groupResults.Controls.Add(failureCountCaptionLabel);
            groupResults.Controls.Add(SuccessCountLabel);
            groupResults.Controls.Add(successCountCaptionLabel);
            groupResults.Location = new System.Drawing.Point(34, 145);
            groupResults.Name = GetString(7214);
            groupResults.Size = new System.Drawing.Size(627, 139);
            groupResults.TabIndex = 8;
            groupResults.TabStop = false;
            groupResults.Text = GetString(7236);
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
            // averageCaptionLabel
            // 
            averageCaptionLabel.AutoSize = true;
            averageCaptionLabel.Location = new System.Drawing.Point(17, 62);
            averageCaptionLabel.Name = GetString(7306);
            averageCaptionLabel.Size = new System.Drawing.Size(49, 13);
            averageCaptionLabel.TabIndex = 12;
            averageCaptionLabel.Text = GetString(7324);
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
            // maxCaptionLabel
            // 
            maxCaptionLabel.AutoSize = true;
            maxCaptionLabel.Location = new System.Drawing.Point(444, 62);
            maxCaptionLabel.Name = "label7";
            maxCaptionLabel.Size = new System.Drawing.Size(42, 13);
            maxCaptionLabel.TabIndex = 10;
            maxCaptionLabel.Text = GetString(7386);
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
            // minCaptionLabel
            // 
            minCaptionLabel.AutoSize = true;
            minCaptionLabel.Location = new System.Drawing.Point(218, 62);
            minCaptionLabel.Name = GetString(7430);
            minCaptionLabel.Size = new System.Drawing.Size(41, 13);
            minCaptionLabel.TabIndex = 8;
            minCaptionLabel.Text = GetString(7446);
            // 
            // CurrentTtffLabel
            // 
            CurrentTtffLabel.AutoSize = true;
            CurrentTtffLabel.Location = new System.Drawing.Point(94, 101);
            CurrentTtffLabel.Name = "label6";
            CurrentTtffLabel.Size = new System.Drawing.Size(10, 13);
            CurrentTtffLabel.TabIndex = 7;
            CurrentTtffLabel.Text = GetString(2808);
            // 
            // currentTtffCaptionLabel
            // 
            currentTtffCaptionLabel.AutoSize = true;
            currentTtffCaptionLabel.Location = new System.Drawing.Point(18, 101);
            currentTtffCaptionLabel.Name = GetString(3492);
            currentTtffCaptionLabel.Size = new System.Drawing.Size(41, 13);
            currentTtffCaptionLabel.TabIndex = 6;
            currentTtffCaptionLabel.Text = GetString(7494);
            // 
            // SuccessRateLabel
            // 
            SuccessRateLabel.AutoSize = true;
            SuccessRateLabel.Location = new System.Drawing.Point(518, 26);
            SuccessRateLabel.Name = "label4";
            SuccessRateLabel.Size = new System.Drawing.Size(10, 13);
            SuccessRateLabel.TabIndex = 5;
            SuccessRateLabel.Text = GetString(2808);
            // 
            // successRateCaptionLabel
            // 
            successRateCaptionLabel.AutoSize = true;
            successRateCaptionLabel.Location = new System.Drawing.Point(444, 26);
            successRateCaptionLabel.Name = GetString(3460);
            successRateCaptionLabel.Size = new System.Drawing.Size(39, 13);
            successRateCaptionLabel.TabIndex = 4;
            successRateCaptionLabel.Text = GetString(7532);
            // 
            // FailureCountLabel
            // 
            FailureCountLabel.AutoSize = true;
            FailureCountLabel.Location = new System.Drawing.Point(299, 26);
            FailureCountLabel.Name = GetString(7544);
            FailureCountLabel.Size = new System.Drawing.Size(10, 13);
            FailureCountLabel.TabIndex = 3;
            FailureCountLabel.Text = GetString(2808);
            // 
            // failureCountCaptionLabel
            // 
            failureCountCaptionLabel.AutoSize = true;
            failureCountCaptionLabel.Location = new System.Drawing.Point(218, 26);
            failureCountCaptionLabel.Name = GetString(2548);
            failureCountCaptionLabel.Size = new System.Drawing.Size(72, 13);
            failureCountCaptionLabel.TabIndex = 2;
            failureCountCaptionLabel.Text = GetString(7574);
            // 
            // SuccessCountLabel
            // 
            SuccessCountLabel.AutoSize = true;
            SuccessCountLabel.Location = new System.Drawing.Point(94, 26);
            SuccessCountLabel.Name = GetString(7598);
            SuccessCountLabel.Size = new System.Drawing.Size(10, 13);
            SuccessCountLabel.TabIndex = 1;
            SuccessCountLabel.Text = GetString(2808);
            // 
            // successCountCaptionLabel
            // 
            successCountCaptionLabel.AutoSize = true;
            successCountCaptionLabel.Location = new System.Drawing.Point(18, 26);
            successCountCaptionLabel.Name = GetString(2490);
            successCountCaptionLabel.Size = new System.Drawing.Size(78, 13);
            successCountCaptionLabel.TabIndex = 0;
            successCountCaptionLabel.Text = GetString(7628);
            // 
            // statusStrip
            // 
            statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { RunNumberLabel, statusSeparatorLabel, progressBar });
            statusStrip.Location = new System.Drawing.Point(0, 374);
            statusStrip.Name = "statusStrip1";
            statusStrip.Size = new System.Drawing.Size(695, 22);
            statusStrip.TabIndex = 9;
            statusStrip.Text = "statusStrip1";
            // 
            // RunNumberLabel
            // 
            RunNumberLabel.Name = "toolStripStatusLabel1";
            RunNumberLabel.Size = new System.Drawing.Size(0, 17);
            // 
            // statusSeparatorLabel
            // 
            statusSeparatorLabel.Name = "toolStripStatusLabel2";
            statusSeparatorLabel.Size = new System.Drawing.Size(15, 17);
            statusSeparatorLabel.Text = GetString(7690);
            // 
            // progressBar
            // 
            progressBar.Name = "toolStripProgressBar1";
            progressBar.Size = new System.Drawing.Size(100, 16);
            // 
            // clearMemoryTimer
            // 
            clearMemoryTimer.Enabled = true;
            clearMemoryTimer.Interval = 60000;
            clearMemoryTimer.Tick += new System.EventHandler(OnClearMemoryTimerTick);
            // 
            // TtffForm
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(695, 396);
            Controls.Add(statusStrip);
            Controls.Add(groupResults);
            Controls.Add(groupLogFile);
            Controls.Add(stopButton);
            Controls.Add(groupRunCount);
            Controls.Add(groupRestartMode);
            Controls.Add(startButton);
            Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            Name = "TTFF";
            Text = "TTFF";
            FormClosing += new System.Windows.Forms.FormClosingEventHandler(OnFormClosing);
            Load += new System.EventHandler(OnFormLoad);
            groupRestartMode.ResumeLayout(false);
            groupRestartMode.PerformLayout();
            groupRunCount.ResumeLayout(false);
            groupRunCount.PerformLayout();
            groupLogFile.ResumeLayout(false);
            groupLogFile.PerformLayout();
            groupResults.ResumeLayout(false);
            groupResults.PerformLayout();
            statusStrip.ResumeLayout(false);
            statusStrip.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
