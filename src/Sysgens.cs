/*
 * Modal dialog that edits a list of csSysgens name/value pairs in a two-column list view. The
 * caller hands its list to SetSysgens, which copies it and builds one row per entry. Add appends
 * the names picked in SelectSYSGEN with the value "1", and Delete drops the selected rows. After
 * OK the caller reads the edited copy back with GetSysgens.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

namespace CEFileWiz
{
	public class Sysgens :System.Windows.Forms.Form
	{
		private System.Windows.Forms.ListView listView1;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ColumnHeader columnHeader2;

		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.Button button2;
		private System.Windows.Forms.Button button3;
		private System.Windows.Forms.Button button4;
		/// <summary>
		/// The dialog's own copy of the csSysgens list, so Cancel leaves the caller's list as it was.
		/// </summary>
		private System.Collections.ArrayList arSysgen;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Starts with an empty list, so GetSysgens returns an empty ArrayList if SetSysgens was
		/// never called.
		/// </summary>
		public Sysgens()
		{
			//
			// Required for Windows Form Designer support
			//
			arSysgen = new ArrayList();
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
            this.listView1 = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.button1 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.button3 = new System.Windows.Forms.Button();
            this.button4 = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // listView1
            // 
            this.listView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2});
            this.listView1.FullRowSelect = true;
            this.listView1.GridLines = true;
            this.listView1.HideSelection = false;
            this.listView1.Location = new System.Drawing.Point(8, 8);
            this.listView1.Name = "listView1";
            this.listView1.Size = new System.Drawing.Size(304, 169);
            this.listView1.TabIndex = 0;
            this.listView1.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "SYSGEN";
            this.columnHeader1.Width = 220;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Value";
            this.columnHeader2.Width = 60;
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(336, 8);
            this.button1.Name = "button1";
            this.button1.TabIndex = 1;
            this.button1.Text = "Add";
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // button2
            // 
            this.button2.Location = new System.Drawing.Point(336, 40);
            this.button2.Name = "button2";
            this.button2.TabIndex = 2;
            this.button2.Text = "Delete";
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // button3
            // 
            this.button3.Location = new System.Drawing.Point(336, 120);
            this.button3.Name = "button3";
            this.button3.TabIndex = 3;
            this.button3.Text = "OK";
            this.button3.Click += new System.EventHandler(this.button3_Click);
            // 
            // button4
            // 
            this.button4.Location = new System.Drawing.Point(336, 152);
            this.button4.Name = "button4";
            this.button4.TabIndex = 4;
            this.button4.Text = "Cancel";
            this.button4.Click += new System.EventHandler(this.button4_Click);
            // 
            // Sysgens
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(416, 190);
            this.Controls.Add(this.button4);
            this.Controls.Add(this.button3);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.listView1);
            this.Name = "Sysgens";
            this.Text = "SYSGEN(s)";
            this.ResumeLayout(false);

		}
		#endregion

        public void SetSysgens(System.Collections.ArrayList arSysgens)
        {
            // Each row's Tag points at an element of this copy, which is what lets Delete find the
            // entry to remove. The rows are cleared first so a second call does not double them.
            // Every element must be a csSysgens, or the cast in the loop throws.
            arSysgen = new ArrayList(arSysgens);
            listView1.Items.Clear();
            foreach(csSysgens sg in arSysgen)
            {
                AddSysgenItem(sg);
            }
        }

        public System.Collections.ArrayList GetSysgens()
        {
            // Returns the dialog's list itself, not a further copy.
            return arSysgen;
        }

        private void AddSysgenItem(csSysgens sg)
        {
            ListViewItem lvi = new ListViewItem(sg.getSysgen());
            lvi.SubItems.Add(sg.getValue());
            lvi.Tag = sg;
            listView1.Items.Add(lvi);
        }

        private void button1_Click(object sender, System.EventArgs e)
        {
            SelectSYSGEN ss = new SelectSYSGEN();
            if(DialogResult.OK == ss.ShowDialog())
            {
                // Each ticked name is switched on, as Form1 does for the runtime SYSGENs.
                foreach(string strSysgen in ss.SysgenArray)
                {
                    csSysgens sg = new csSysgens(strSysgen, "1");
                    // Nothing checks against names already listed, so picking a listed name again
                    // adds a second row.
                    arSysgen.Add(sg);
                    AddSysgenItem(sg);
                }
            }
        }

        private void button2_Click(object sender, System.EventArgs e)
        {
            // Always takes index 0 and loops, because removing a row also drops it from
            // SelectedItems. With nothing selected, nothing happens.
            while(listView1.SelectedItems.Count > 0)
            {
                ListViewItem lvi = listView1.SelectedItems[0];
                arSysgen.Remove(lvi.Tag);
                listView1.Items.Remove(lvi);
            }
        }

        private void button3_Click(object sender, System.EventArgs e)
        {
            DialogResult = DialogResult.OK;
            Close();
        }

        private void button4_Click(object sender, System.EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

	}
}
