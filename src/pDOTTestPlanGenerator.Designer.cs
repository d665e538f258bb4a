namespace pDOTTestPlanGenerator
{
    partial class pDOTTestPlanGenerator
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.label2 = new System.Windows.Forms.Label();
            this.pDOTStart = new System.Windows.Forms.Button();
            this.pDotExit = new System.Windows.Forms.Button();
            this.pDotLogPathName = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.pDotDestPathName = new System.Windows.Forms.TextBox();
            this.pDotDestPath = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.pDotLogExample = new System.Windows.Forms.Button();
            this.pDotKazamLogExample = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.pDotlogPath = new System.Windows.Forms.Button();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.label4 = new System.Windows.Forms.Label();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(7, 111);
            this.label2.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(131, 40);
            this.label2.TabIndex = 1;
            this.label2.Text = "Input pDOT \r\nKazam Log path";
            // 
            // pDOTStart
            // 
            this.pDOTStart.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.pDOTStart.Location = new System.Drawing.Point(206, 368);
            this.pDOTStart.Margin = new System.Windows.Forms.Padding(4);
            this.pDOTStart.Name = "pDOTStart";
            this.pDOTStart.Size = new System.Drawing.Size(144, 46);
            this.pDOTStart.TabIndex = 2;
            this.pDOTStart.Text = "Start";
            this.pDOTStart.UseVisualStyleBackColor = true;
            this.pDOTStart.Click += new System.EventHandler(this.pDOTStart_Click);
            // 
            // pDotExit
            // 
            this.pDotExit.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.pDotExit.Location = new System.Drawing.Point(443, 368);
            this.pDotExit.Margin = new System.Windows.Forms.Padding(4);
            this.pDotExit.Name = "pDotExit";
            this.pDotExit.Size = new System.Drawing.Size(144, 46);
            this.pDotExit.TabIndex = 3;
            this.pDotExit.Text = "Exit";
            this.pDotExit.UseVisualStyleBackColor = true;
            this.pDotExit.Click += new System.EventHandler(this.pDotExit_Click);
            // 
            // pDotLogPathName
            // 
            this.pDotLogPathName.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.pDotLogPathName.Location = new System.Drawing.Point(159, 117);
            this.pDotLogPathName.Margin = new System.Windows.Forms.Padding(4);
            this.pDotLogPathName.Name = "pDotLogPathName";
            this.pDotLogPathName.Size = new System.Drawing.Size(452, 27);
            this.pDotLogPathName.TabIndex = 5;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(3, 44);
            this.label3.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(156, 20);
            this.label3.TabIndex = 8;
            this.label3.Text = "TestPlan Save Path";
            // 
            // pDotDestPathName
            // 
            this.pDotDestPathName.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.pDotDestPathName.Location = new System.Drawing.Point(160, 41);
            this.pDotDestPathName.Margin = new System.Windows.Forms.Padding(4);
            this.pDotDestPathName.Name = "pDotDestPathName";
            this.pDotDestPathName.Size = new System.Drawing.Size(448, 27);
            this.pDotDestPathName.TabIndex = 9;
            // 
            // pDotDestPath
            // 
            this.pDotDestPath.Location = new System.Drawing.Point(625, 38);
            this.pDotDestPath.Margin = new System.Windows.Forms.Padding(4);
            this.pDotDestPath.Name = "pDotDestPath";
            this.pDotDestPath.Size = new System.Drawing.Size(94, 31);
            this.pDotDestPath.TabIndex = 10;
            this.pDotDestPath.Text = "Browse";
            this.pDotDestPath.UseVisualStyleBackColor = true;
            this.pDotDestPath.Click += new System.EventHandler(this.pDotDestPath_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.pDotLogExample);
            this.groupBox1.Controls.Add(this.pDotKazamLogExample);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.pDotlogPath);
            this.groupBox1.Controls.Add(this.pDotLogPathName);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.groupBox1.Location = new System.Drawing.Point(28, 31);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(734, 181);
            this.groupBox1.TabIndex = 14;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Source";
            // 
            // pDotLogExample
            // 
            this.pDotLogExample.Location = new System.Drawing.Point(624, 46);
            this.pDotLogExample.Margin = new System.Windows.Forms.Padding(4);
            this.pDotLogExample.Name = "pDotLogExample";
            this.pDotLogExample.Size = new System.Drawing.Size(94, 31);
            this.pDotLogExample.TabIndex = 14;
            this.pDotLogExample.Text = "Browse";
            this.pDotLogExample.UseVisualStyleBackColor = true;
            this.pDotLogExample.Click += new System.EventHandler(this.pDotLogExample_Click);
            // 
            // pDotKazamLogExample
            // 
            this.pDotKazamLogExample.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.pDotKazamLogExample.Location = new System.Drawing.Point(159, 49);
            this.pDotKazamLogExample.Margin = new System.Windows.Forms.Padding(4);
            this.pDotKazamLogExample.Name = "pDotKazamLogExample";
            this.pDotKazamLogExample.Size = new System.Drawing.Size(452, 27);
            this.pDotKazamLogExample.TabIndex = 13;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(7, 43);
            this.label1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(116, 40);
            this.label1.TabIndex = 12;
            this.label1.Text = "pDOT Kazam \r\nLog example";
            // 
            // pDotlogPath
            // 
            this.pDotlogPath.Location = new System.Drawing.Point(624, 114);
            this.pDotlogPath.Margin = new System.Windows.Forms.Padding(4);
            this.pDotlogPath.Name = "pDotlogPath";
            this.pDotlogPath.Size = new System.Drawing.Size(94, 31);
            this.pDotlogPath.TabIndex = 11;
            this.pDotlogPath.Text = "Browse";
            this.pDotlogPath.UseVisualStyleBackColor = true;
            this.pDotlogPath.Click += new System.EventHandler(this.pDotlogPath_Click);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.label3);
            this.groupBox2.Controls.Add(this.pDotDestPathName);
            this.groupBox2.Controls.Add(this.pDotDestPath);
            this.groupBox2.Location = new System.Drawing.Point(28, 236);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(734, 105);
            this.groupBox2.TabIndex = 15;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Destination";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.ForeColor = System.Drawing.Color.Red;
            this.label4.Location = new System.Drawing.Point(156, 148);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(462, 20);
            this.label4.TabIndex = 15;
            this.label4.Text = "The Directory Where pDot program is saving TXT log on PC.";
            // 
            // pDOTTestPlanGenerator
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(10F, 20F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(789, 440);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.pDotExit);
            this.Controls.Add(this.pDOTStart);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "pDOTTestPlanGenerator";
            this.Text = "pDOTTestPlanGenerator";
            this.Load += new System.EventHandler(this.pDOTTestPlanGenerator_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button pDOTStart;
        private System.Windows.Forms.Button pDotExit;
        private System.Windows.Forms.TextBox pDotLogPathName;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox pDotDestPathName;
        private System.Windows.Forms.Button pDotDestPath;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Button pDotlogPath;
        private System.Windows.Forms.Button pDotLogExample;
        private System.Windows.Forms.TextBox pDotKazamLogExample;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label4;
    }
}
