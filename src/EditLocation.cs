/*
 * Modal dialog that edits the device location of one csFile, or of several files through one
 * shared csFile. The caller sets bMultipleFiles, bSameLocation and cFile before showing it. Load
 * fills the heading, and fills the text box only when the locations agree. OK writes the box back
 * with cFile.SetLocation and returns DialogResult.OK.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

namespace CEFileWiz
{
	public class EditLocation :System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox textBox1;

		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.Button button2;
		/// <summary>
		/// Set by the caller after the constructor and read when the dialog loads. OK stores the
		/// text box into cFile's location; Cancel leaves cFile as it was.
		/// </summary>
		public bool bMultipleFiles;
		/// <summary>
		/// When false the box stays empty, so OK stores whatever is typed, even an empty string.
		/// </summary>
		public bool bSameLocation;
		/// <summary>
		/// Must be non-null before OK is pressed. It must also be set before Load, unless
		/// bMultipleFiles is true and bSameLocation is false; otherwise a NullReferenceException
		/// follows.
		/// </summary>
		public csFile cFile;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public EditLocation()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.button1 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(8, 8);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(304, 32);
            this.label1.TabIndex = 0;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(8, 48);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(304, 16);
            this.label2.TabIndex = 1;
            this.label2.Text = "Location";
            // 
            // textBox1
            // 
            this.textBox1.Location = new System.Drawing.Point(8, 64);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(304, 20);
            this.textBox1.TabIndex = 2;
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(336, 8);
            this.button1.Name = "button1";
            this.button1.TabIndex = 3;
            this.button1.Text = "OK";
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // button2
            // 
            this.button2.Location = new System.Drawing.Point(336, 40);
            this.button2.Name = "button2";
            this.button2.TabIndex = 4;
            this.button2.Text = "Cancel";
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // EditLocation
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(416, 96);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Name = "EditLocation";
            this.Text = "Edit Location";
            this.Load += new System.EventHandler(this.EditLocation_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion


        private void EditLocation_Load(object sender, System.EventArgs e)
        {
            if(bMultipleFiles)
            {
                label1.Text = "Changing the location of several files";
            }
            else
            {
                label1.Text = cFile.GetFile();
            }
            // Files whose locations differ start with an empty box.
            if(bSameLocation)
            {
                textBox1.Text = cFile.GetLocation();
            }
        }

        private void button1_Click(object sender, System.EventArgs e)
        {
            // Set before Close so ShowDialog returns OK. The location is stored from the box
            // exactly as typed, with no check.
            DialogResult = DialogResult.OK;
            cFile.SetLocation(textBox1.Text);
            Close();
        }

        private void button2_Click(object sender, System.EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

	}
}
