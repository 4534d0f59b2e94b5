namespace DriverSetup
{
    partial class mainForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(mainForm));
            this.label1 = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.nextbutton1 = new System.Windows.Forms.Button();
            this.exitbutton1 = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.output_richTextBox = new System.Windows.Forms.RichTextBox();
            this.systemtypelabel = new System.Windows.Forms.Label();
            this.toplabel = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 63);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(281, 144);
            this.label1.TabIndex = 3;
            this.label1.Text = "本程序将引导您完成打印机驱动程序的安装，请按照\r\n\r\n以下步骤操作：\r\n\r\n一、将ZMIN打印机连接到您的PC并打开电源。\r\n\r\n    如果出现“添加硬件向导”，请取消它；如果提\r\n\r\n    示驱动程序找不到或安装失败，也不用管它。\r\n\r\n\r\n二、点击下一步。\r\n";
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(324, 23);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(226, 211);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            // 
            // nextbutton1
            // 
            this.nextbutton1.Location = new System.Drawing.Point(196, 257);
            this.nextbutton1.Name = "nextbutton1";
            this.nextbutton1.Size = new System.Drawing.Size(75, 23);
            this.nextbutton1.TabIndex = 8;
            this.nextbutton1.Text = "下一步";
            this.nextbutton1.UseVisualStyleBackColor = true;
            this.nextbutton1.Click += new System.EventHandler(this.nextbutton1_Click);
            // 
            // exitbutton1
            // 
            this.exitbutton1.Location = new System.Drawing.Point(303, 257);
            this.exitbutton1.Name = "exitbutton1";
            this.exitbutton1.Size = new System.Drawing.Size(75, 23);
            this.exitbutton1.TabIndex = 9;
            this.exitbutton1.Text = "退出安装";
            this.exitbutton1.UseVisualStyleBackColor = true;
            this.exitbutton1.Click += new System.EventHandler(this.exitbutton1_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(7, 279);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(95, 12);
            this.label2.TabIndex = 10;
            this.label2.Text = "www.labelprinter.example";
            this.label2.Visible = false;
            // 
            // output_richTextBox
            // 
            this.output_richTextBox.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.output_richTextBox.Location = new System.Drawing.Point(14, 60);
            this.output_richTextBox.Name = "output_richTextBox";
            this.output_richTextBox.ReadOnly = true;
            this.output_richTextBox.Size = new System.Drawing.Size(278, 168);
            this.output_richTextBox.TabIndex = 11;
            this.output_richTextBox.Text = "";
            // 
            // systemtypelabel
            // 
            this.systemtypelabel.AutoSize = true;
            this.systemtypelabel.Location = new System.Drawing.Point(405, 279);
            this.systemtypelabel.Name = "systemtypelabel";
            this.systemtypelabel.Size = new System.Drawing.Size(77, 12);
            this.systemtypelabel.TabIndex = 12;
            this.systemtypelabel.Text = "32位操作系统";
            // 
            // toplabel
            // 
            this.toplabel.AutoSize = true;
            this.toplabel.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.toplabel.Location = new System.Drawing.Point(12, 23);
            this.toplabel.Name = "toplabel";
            this.toplabel.Size = new System.Drawing.Size(281, 12);
            this.toplabel.TabIndex = 13;
            this.toplabel.Text = "非常感谢您选用ZMIN(恒远)条形码标签打印机。";
            // 
            // mainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(575, 296);
            this.Controls.Add(this.toplabel);
            this.Controls.Add(this.systemtypelabel);
            this.Controls.Add(this.output_richTextBox);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.exitbutton1);
            this.Controls.Add(this.nextbutton1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.pictureBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "mainForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "ZMIN条码打印机驱动安装程序";
            this.Load += new System.EventHandler(this.mainForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button nextbutton1;
        private System.Windows.Forms.Button exitbutton1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.RichTextBox output_richTextBox;
        private System.Windows.Forms.Label systemtypelabel;
        private System.Windows.Forms.Label toplabel;
    }
}
