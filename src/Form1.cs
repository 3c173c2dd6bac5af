/*
 * Collects files in a list, records for each whether it is a CLR assembly and which device folder
 * it goes to, then writes a Windows CE component folder of build files (.dat, .bib, .reg, .pbpxml,
 * sources, batch files, and a catalog or .cec) for the OS version picked in the combo box.
 * Form1_Load probes the current-user registry for Platform Builder 4.2, 5.0, 6.0 and 7.0 keys and
 * fills the OS combo, and GetDirs fills the parent-folder list for the chosen version. The add,
 * delete, modify and folder-import handlers edit listView1, and arSysgen grows as assemblies are
 * added or through the Sysgens dialog. Every Create* writer puts its output under strShareFolder
 * and names it after strComponentName, so Generate_Component_Click or menuItem4_Click must set
 * both fields before any writer runs. Two menu commands rework existing projects: one rewrites a
 * postlink.bat to copy from a local Files folder, the other copies a subproject and adds a catalog
 * file.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Reflection;

using System.IO;
using System.Text;

namespace CEFileWiz
{
    /// <summary>
    /// Summary description for Form1.
    /// </summary>
    public class Form1 : System.Windows.Forms.Form
    {
        private System.Windows.Forms.MainMenu mainMenu1;
        private System.Windows.Forms.MenuItem menuItem1;
        private System.Windows.Forms.MenuItem FileExit;
        /// <summary>
        /// One row per file. The item text stays empty and its checkbox means "make a .lnk
        /// shortcut"; subitem 1 is the source path, 2 the BIB section text (MODULES or FILES) and 3
        /// the device folder. Tag holds the FileClass built when the row was added.
        /// </summary>
        private System.Windows.Forms.ListView listView1;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.Button AddFiles;
        private System.Windows.Forms.Button DeleteFile;
        private System.ComponentModel.Container components = null;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox ComponentName;
        private System.Windows.Forms.Button Generate_Component;
        /// <summary>
        /// The designer's multi-select dialog for Add File(s). The standalone-component and
        /// subproject menu commands replace this field with their own single-select dialogs, and
        /// Add File(s) then reuses whichever dialog the field holds.
        /// </summary>
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox PBWorkspaces;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private System.Windows.Forms.MenuItem menuItem2;
        private System.Windows.Forms.MenuItem menuItem3;
        private System.Windows.Forms.Button CreateFolders;
        private System.Windows.Forms.MenuItem CreateStandaloneComponent;
        private System.Windows.Forms.MenuItem menuItem4;
        
        /// <summary>
        /// Only equality tests against these values are made, so the numbers assigned here are
        /// never read as an order.
        /// </summary>
        private enum OSVer
        {
            ver42=0,
            ver50=1,
            ver60=2,
            ver70=3
        }

        /// <summary>
        /// Starting value only; Form1_Load overwrites it with the last version found, and
        /// OSVersion_SelectedIndexChanged with the user's choice.
        /// </summary>
        private OSVer Selected_OS=OSVer.ver60;

        /// <summary>
        /// Stem for the component folder and every generated file name. It is the entered name with
        /// spaces turned into underscores, or in menuItem4_Click the .pbpxml name without
        /// extension.
        /// </summary>
        private string strComponentName;       
        
        /// These are used to keep track of the .NET Compact Framework 1.0 and .NET Compact Framework 2.0
        /// Runtime App SYSGENS
        private bool bHaveCLRApp;                   // Keeps track of SYSGEN_DOTNET
        private bool bHaveCLRv2App;                 // Keeps track of SYSGEN_DOTNETV2

        /// <summary>
        /// Set in Form1_Load from whether the matching registry key opens; when all four are false
        /// the form closes after loading.
        /// </summary>
        private bool bHavePB70;
        private bool bHavePB60;
        private bool bHavePB50;
        private bool bHavePB42;

        /// <summary>
        /// Position of each version in the OSVersion combo, or -1 when that version was not found.
        /// Found versions get distinct positions, so a real selection matches at most one of them.
        /// </summary>
        private int i70Index;
        private int i60Index;
        private int i50Index;
        private int i42Index;

        private string strWorkspaceDir;             // Root Directory to Workspaces
        /// <summary>
        /// Current-user registry paths, one per Platform Builder version. Whether the key opens
        /// decides if that version counts as installed; the 6.0 and 7.0 keys also supply OS Install
        /// Dir, and the 4.2 and 5.0 keys supply WorkspaceDir.
        /// </summary>
        private string str70Reg="Software\\Microsoft\\Platform Builder\\7.00\\Directories";
        private string str60Reg="Software\\Microsoft\\Platform Builder\\6.00\\Directories";
        private string str50Reg="Software\\Microsoft\\Platform Builder\\5.00\\Directories";
        private string str42Reg="Software\\Microsoft\\Platform Builder\\4.21\\Directories";

        private string strPlatformName;             // Name of Platform User has selected to generate component with
        private string strShareFolder;              // Place to store component files



        /// <summary>
        /// OS install directory read from the registry. GetOSRoot leaves it unchanged when the key
        /// is missing, so it can still hold a value from an earlier read.
        /// </summary>
        private string strRoot;

        /// <summary>
        /// Set only by Set Location and reset only in Form1_Load. While true,
        /// Generate_Component_Click ignores the parent-folder list and builds under
        /// strPrivateWinceRoot.
        /// </summary>
        private bool bHavePrivateWinceRoot;
        private string strPrivateWinceRoot;         // Folder of the .pbxml chosen with Set Location
        private System.Windows.Forms.Button Platform_Refresh;
        private System.Windows.Forms.Button SpecifyLoc;
        /// <summary>
        /// Filtered to .pbxml files for Set Location; only the folder of the chosen file is kept.
        /// </summary>
        private System.Windows.Forms.OpenFileDialog openFileDialog2;
        private System.Windows.Forms.Button ModifyItems;
        private System.Windows.Forms.ColumnHeader Shortcut;

        private System.Windows.Forms.Button AddFolder;
        private System.Windows.Forms.FolderBrowserDialog SelectFolderPath;
        private System.Windows.Forms.ComboBox OSVersion;
        private System.Windows.Forms.Label label3;

 /////// Sysgen Stuff
        private System.Collections.ArrayList arSysgen;

///// Logging Stuff
        private bool bLoggingOn;
        /// <summary>
        /// Log writer that exists only when -log was given. Each log helper checks bLoggingOn
        /// before using it, because otherwise the field stays null.
        /// </summary>
        private System.IO.StreamWriter sw;

        public Form1()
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
                // CloseLogFile checks bLoggingOn itself, so this call is harmless when no log was
                // opened.
                CloseLogFile();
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
            this.components = new System.ComponentModel.Container();
            this.mainMenu1 = new System.Windows.Forms.MainMenu(this.components);
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.CreateStandaloneComponent = new System.Windows.Forms.MenuItem();
            this.FileExit = new System.Windows.Forms.MenuItem();
            this.menuItem2 = new System.Windows.Forms.MenuItem();
            this.menuItem3 = new System.Windows.Forms.MenuItem();
            this.listView1 = new System.Windows.Forms.ListView();
            this.Shortcut = new System.Windows.Forms.ColumnHeader();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.AddFiles = new System.Windows.Forms.Button();
            this.DeleteFile = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label3 = new System.Windows.Forms.Label();
            this.OSVersion = new System.Windows.Forms.ComboBox();
            this.SpecifyLoc = new System.Windows.Forms.Button();
            this.Platform_Refresh = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.PBWorkspaces = new System.Windows.Forms.ComboBox();
            this.Generate_Component = new System.Windows.Forms.Button();
            this.ComponentName = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.button1 = new System.Windows.Forms.Button();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
            this.openFileDialog2 = new System.Windows.Forms.OpenFileDialog();
            this.ModifyItems = new System.Windows.Forms.Button();
            this.AddFolder = new System.Windows.Forms.Button();
            this.SelectFolderPath = new System.Windows.Forms.FolderBrowserDialog();
            this.CreateFolders = new System.Windows.Forms.Button();
            this.menuItem4 = new System.Windows.Forms.MenuItem();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItem1,
            this.menuItem2});
            // 
            // menuItem1
            // 
            this.menuItem1.Index = 0;
            this.menuItem1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.CreateStandaloneComponent,
            this.menuItem4,
            this.FileExit});
            this.menuItem1.Text = "File";
            // 
            // CreateStandaloneComponent
            // 
            this.CreateStandaloneComponent.Index = 0;
            this.CreateStandaloneComponent.Text = "Create Standalone Component";
            this.CreateStandaloneComponent.Click += new System.EventHandler(this.CreateStandaloneComponent_Click);
            // 
            // FileExit
            // 
            this.FileExit.Index = 2;
            this.FileExit.Text = "Exit";
            this.FileExit.Click += new System.EventHandler(this.FileExit_Click);
            // 
            // menuItem2
            // 
            this.menuItem2.Index = 1;
            this.menuItem2.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItem3});
            this.menuItem2.Text = "Help";
            // 
            // menuItem3
            // 
            this.menuItem3.Index = 0;
            this.menuItem3.Text = "About";
            this.menuItem3.Click += new System.EventHandler(this.menuItem3_Click);
            // 
            // listView1
            // 
            this.listView1.CheckBoxes = true;
            this.listView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.Shortcut,
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader3});
            this.listView1.FullRowSelect = true;
            this.listView1.GridLines = true;
            this.listView1.HideSelection = false;
            this.listView1.Location = new System.Drawing.Point(8, 16);
            this.listView1.Name = "listView1";
            this.listView1.Size = new System.Drawing.Size(640, 97);
            this.listView1.TabIndex = 1;
            this.listView1.UseCompatibleStateImageBehavior = false;
            this.listView1.View = System.Windows.Forms.View.Details;
            this.listView1.SelectedIndexChanged += new System.EventHandler(this.listView1_SelectedIndexChanged);
            this.listView1.DoubleClick += new System.EventHandler(this.listView1_DoubleClick);
            // 
            // Shortcut
            // 
            this.Shortcut.Text = "Shortcut";
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "File";
            this.columnHeader1.Width = 250;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Type";
            this.columnHeader2.Width = 80;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "Location";
            this.columnHeader3.Width = 220;
            // 
            // AddFiles
            // 
            this.AddFiles.Location = new System.Drawing.Point(8, 128);
            this.AddFiles.Name = "AddFiles";
            this.AddFiles.Size = new System.Drawing.Size(98, 32);
            this.AddFiles.TabIndex = 1;
            this.AddFiles.Text = "Add File(s)";
            this.AddFiles.Click += new System.EventHandler(this.AddFiles_Click);
            // 
            // DeleteFile
            // 
            this.DeleteFile.Location = new System.Drawing.Point(116, 128);
            this.DeleteFile.Name = "DeleteFile";
            this.DeleteFile.Size = new System.Drawing.Size(98, 32);
            this.DeleteFile.TabIndex = 2;
            this.DeleteFile.Text = "Delete";
            this.DeleteFile.Click += new System.EventHandler(this.DeleteFile_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.OSVersion);
            this.groupBox1.Controls.Add(this.SpecifyLoc);
            this.groupBox1.Controls.Add(this.Platform_Refresh);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.PBWorkspaces);
            this.groupBox1.Controls.Add(this.Generate_Component);
            this.groupBox1.Controls.Add(this.ComponentName);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Location = new System.Drawing.Point(8, 176);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(640, 152);
            this.groupBox1.TabIndex = 3;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Component Details";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(7, 92);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(90, 13);
            this.label3.TabIndex = 14;
            this.label3.Text = "Operating System";
            // 
            // OSVersion
            // 
            this.OSVersion.FormattingEnabled = true;
            this.OSVersion.Location = new System.Drawing.Point(120, 92);
            this.OSVersion.Name = "OSVersion";
            this.OSVersion.Size = new System.Drawing.Size(288, 21);
            this.OSVersion.TabIndex = 13;
            this.OSVersion.SelectedIndexChanged += new System.EventHandler(this.OSVersion_SelectedIndexChanged);
            // 
            // SpecifyLoc
            // 
            this.SpecifyLoc.Location = new System.Drawing.Point(488, 64);
            this.SpecifyLoc.Name = "SpecifyLoc";
            this.SpecifyLoc.Size = new System.Drawing.Size(80, 23);
            this.SpecifyLoc.TabIndex = 12;
            this.SpecifyLoc.Text = "Set Location";
            this.SpecifyLoc.Click += new System.EventHandler(this.SpecifyLoc_Click);
            // 
            // Platform_Refresh
            // 
            this.Platform_Refresh.Location = new System.Drawing.Point(416, 64);
            this.Platform_Refresh.Name = "Platform_Refresh";
            this.Platform_Refresh.Size = new System.Drawing.Size(64, 23);
            this.Platform_Refresh.TabIndex = 11;
            this.Platform_Refresh.Text = "Refresh";
            this.Platform_Refresh.Click += new System.EventHandler(this.Platform_Refresh_Click);
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(8, 64);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(100, 23);
            this.label2.TabIndex = 9;
            this.label2.Text = "Parent Folder";
            // 
            // PBWorkspaces
            // 
            this.PBWorkspaces.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.PBWorkspaces.Location = new System.Drawing.Point(120, 64);
            this.PBWorkspaces.Name = "PBWorkspaces";
            this.PBWorkspaces.Size = new System.Drawing.Size(288, 21);
            this.PBWorkspaces.TabIndex = 1;
            // 
            // Generate_Component
            // 
            this.Generate_Component.Location = new System.Drawing.Point(472, 104);
            this.Generate_Component.Name = "Generate_Component";
            this.Generate_Component.Size = new System.Drawing.Size(96, 32);
            this.Generate_Component.TabIndex = 3;
            this.Generate_Component.Text = "Build";
            this.Generate_Component.Click += new System.EventHandler(this.Generate_Component_Click);
            // 
            // ComponentName
            // 
            this.ComponentName.Location = new System.Drawing.Point(120, 38);
            this.ComponentName.Name = "ComponentName";
            this.ComponentName.Size = new System.Drawing.Size(448, 20);
            this.ComponentName.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(8, 38);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(100, 23);
            this.label1.TabIndex = 0;
            this.label1.Text = "Component Name";
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(224, 128);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(98, 32);
            this.button1.TabIndex = 10;
            this.button1.Text = "Add SYSGEN\'s";
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.Filter = "All Files (*.*)|*.*";
            this.openFileDialog1.InitialDirectory = "C:\\";
            this.openFileDialog1.Multiselect = true;
            this.openFileDialog1.Title = "Select Files";
            // 
            // folderBrowserDialog1
            // 
            this.folderBrowserDialog1.Description = "Component Location";
            // 
            // openFileDialog2
            // 
            this.openFileDialog2.Filter = "Platform Builder Workspaces (*.pbxml)|*.pbxml";
            this.openFileDialog2.InitialDirectory = "C:\\";
            this.openFileDialog2.ShowReadOnly = true;
            this.openFileDialog2.Title = "Select Platform Builder Workspace";
            // 
            // ModifyItems
            // 
            this.ModifyItems.Enabled = false;
            this.ModifyItems.Location = new System.Drawing.Point(332, 128);
            this.ModifyItems.Name = "ModifyItems";
            this.ModifyItems.Size = new System.Drawing.Size(98, 32);
            this.ModifyItems.TabIndex = 11;
            this.ModifyItems.Text = "Modify";
            this.ModifyItems.Click += new System.EventHandler(this.ModifyItems_Click);
            // 
            // AddFolder
            // 
            this.AddFolder.Location = new System.Drawing.Point(440, 128);
            this.AddFolder.Name = "AddFolder";
            this.AddFolder.Size = new System.Drawing.Size(98, 32);
            this.AddFolder.TabIndex = 12;
            this.AddFolder.Text = "Add Folder(s)";
            this.AddFolder.Click += new System.EventHandler(this.AddFolder_Click);
            // 
            // SelectFolderPath
            // 
            this.SelectFolderPath.Description = "Select Folder Path to be added to Windows CE";
            this.SelectFolderPath.ShowNewFolderButton = false;
            // 
            // CreateFolders
            // 
            this.CreateFolders.Enabled = false;
            this.CreateFolders.Location = new System.Drawing.Point(548, 128);
            this.CreateFolders.Name = "CreateFolders";
            this.CreateFolders.Size = new System.Drawing.Size(98, 32);
            this.CreateFolders.TabIndex = 13;
            this.CreateFolders.Text = "Create  Folder(s)";
            this.CreateFolders.Click += new System.EventHandler(this.CreateFolders_Click);
            // 
            // menuItem4
            // 
            this.menuItem4.Index = 1;
            this.menuItem4.Text = "Convert Subproject to Component";
            this.menuItem4.Click += new System.EventHandler(this.menuItem4_Click);
            // 
            // Form1
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(656, 338);
            this.Controls.Add(this.CreateFolders);
            this.Controls.Add(this.AddFolder);
            this.Controls.Add(this.ModifyItems);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.DeleteFile);
            this.Controls.Add(this.AddFiles);
            this.Controls.Add(this.listView1);
            this.Controls.Add(this.button1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Menu = this.mainMenu1;
            this.Name = "Form1";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Text = "Windows CE File Wizard";
            this.Load += new System.EventHandler(this.Form1_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

        }
		#endregion

		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
        static void Main(string[] args)
        {
            Application.Run(new Form1());
        }

        private void FileExit_Click(object sender, System.EventArgs e)
        {
            Close();
        }

        private void AddFiles_Click(object sender, System.EventArgs e)
        {
            if(DialogResult.OK==openFileDialog1.ShowDialog())
            {
                foreach(string strPicked in openFileDialog1.FileNames)
	            {
		            // The path is normalised to backslashes, because later code finds file names
		            // by cutting at the last backslash.
		            string strFile=FixupPath(strPicked);
		            // The text column is left empty so the first column shows only the checkbox,
		            // which marks a row that gets a shortcut.
		            ListViewItem lvi = new ListViewItem();
		            lvi.Text="";
		            lvi.SubItems.Add(strFile);
                    string strUpper=strFile.ToUpper();

                    FileClass fc=new FileClass();
                    fc.strAssemblyPath=strFile;
                    // CheckIsCLRApp opens and reads the file header for .exe and .dll names; for
                    // any other name it returns false without opening the file.
                    fc.bIsNet=CheckIsCLRApp(strFile);

                    if(fc.bIsNet)
                    {
                        // Only CLR DLLs get an assembly identity and token. These later become the
                        // GAC_ device name in the .dat and .bib files and the entries in the .reg
                        // file, while CLR EXEs keep their own file name.
                        if(strUpper.EndsWith("DLL"))
                        {
                            GetAssemblyName(ref fc);
                            fc.strPublicKey=GetPublicKey(strFile);
                            fc.strFilename=strFile;
                        }
                        // Adds the runtime SYSGEN entries at most once per runtime, based on the
                        // assembly's image runtime version.
                        Add_CF_Sysgens_If_Needed(strFile, fc.bIsNet);
                    }


                    lvi.Tag=fc;

                    // Native EXE and DLL files show MODULES and everything else, CLR assemblies
                    // included, shows FILES. CreateBIBFile decides the section again from
                    // fc.bIsNet, not from this text.
                    if(strUpper.EndsWith("EXE") || strUpper.EndsWith("DLL"))
                    {
                        if(false==fc.bIsNet)
                            lvi.SubItems.Add("MODULES");
                        else
                            lvi.SubItems.Add("FILES");
                    }
                    else
                        lvi.SubItems.Add("FILES");

                    // Files added one by one always target \Windows; folder imports go through
                    // AddSingleFile with a path derived by ProcessFile.
                    lvi.SubItems.Add(@"\Windows");
                    listView1.Items.Add(lvi);
	            }
            }
        }

        private void Add_CF_Sysgens_If_Needed(string strFilename, bool bIsNet)
        {
            // GetAssemblyVersion loads the file as an assembly and returns null when
            // GetPublicKeyToken returns null; a null version matches neither branch below.
            string strCLRVersion=GetAssemblyVersion(strFilename);
            if(strFilename.ToUpper().EndsWith("EXE") || 
               strFilename.ToUpper().EndsWith("DLL"))
            {
                // The file is a .NETCF assembly so 
                // check if we need to add the SYSGEN_DOTNET[V2]
               if(bIsNet)
	           {
                   // Exact match on the runtime version string. v2.0.50727 adds the V2 pair of
                   // entries and v1.1.4322 adds three entries; any other string adds nothing. The
                   // flags are reset only in Form1_Load, so a second assembly for the same runtime
                   // adds no duplicates, and deleting files does not remove the entries.
                   if(strCLRVersion=="v2.0.50727" && (false==bHaveCLRv2App))
                   {
                        bHaveCLRv2App=true;
                        arSysgen.Add(new csSysgens("SYSGEN_DOTNETV2", "1"));
                        arSysgen.Add(new csSysgens("SYSGEN_DOTNETV2_SUPPORT", "1"));
                   }
                   if(strCLRVersion=="v1.1.4322" && (false==bHaveCLRApp))
                   {
                        bHaveCLRApp=true;
                        arSysgen.Add(new csSysgens("SYSGEN_DOTNET", "1"));
                        arSysgen.Add(new csSysgens("SYSGEN_DOTNET_SUPPORT", "1"));
                        arSysgen.Add(new csSysgens("SYSGEN_VS_SD_AUTH", "1"));

                   }
	           }
            }
        }

    private string GetAssemblyVersion(string strFilename)
    {
        string strCLRVersion=null;
        // Assembly.LoadFile loads the file into this process, so every call that inspects an
        // assembly keeps it loaded.
        Assembly oAssembly = Assembly.LoadFile(strFilename);
        byte[] bKeyToken=oAssembly.GetName().GetPublicKeyToken();
        if(bKeyToken != null)
        {
            // ImageRuntimeVersion is the runtime version string recorded in the file's metadata.
            strCLRVersion=oAssembly.ImageRuntimeVersion;
        }
        return strCLRVersion;
    }

    private void DeleteFile_Click(object sender, System.EventArgs e)
    {
        // A row is removed only when exactly one is selected; with several selected nothing
        // happens. SYSGEN entries added for the removed file stay in arSysgen.
        if(listView1.Items.Count > 0)
        {
            if(listView1.SelectedItems.Count == 1)
            {
               listView1.Items.RemoveAt(listView1.SelectedItems[0].Index);
            }
         
        }
    }

        private void GetLocation_Click(object sender, System.EventArgs e)
        {
        }

        private string StripSpaces(string strStripper)
        {
            // Builds a new string one character at a time and turns each space into an underscore,
            // so "My App" gives "My_App"; tabs and other characters pass through unchanged.
            string strRet="";
            for(int x=0;x<strStripper.Length;x++)
            {
                if(strStripper[x]==' ')
                {
                    strRet+='_';
                }
                else
                {
                    strRet+=strStripper[x];
                }
            }
            return strRet;
        }

        /// <summary>
        /// Proceeds if the user accepts an empty project, or if there are items, SYSGENs or a
        /// private location. In every case the component name must be non-empty and a parent folder
        /// selected or set, otherwise the final message is shown.
        /// </summary>
        private void Generate_Component_Click(object sender, System.EventArgs e)
        {

            // Stays No unless the list is empty and the user answers Yes, so a non-empty list
            // never triggers the question.
            DialogResult createEmptyProject=DialogResult.No;

            if(listView1.Items.Count==0)
            {
                createEmptyProject=MessageBox.Show(
                                                   "Do you want to create an empty project?",
                                                    "CEFileWiz", 
                                                    MessageBoxButtons.YesNo);
            }


            // With an empty list, the empty-project answer matters only when there are no SYSGENs
            // and no private location; any one of those lets the build go ahead without it.
            if(createEmptyProject==DialogResult.Yes ||
               (listView1.Items.Count>0 || arSysgen.Count>0 || bHavePrivateWinceRoot))
            {
                // If we don't have a string with a length > 0
                // then exit out. This is for files added
                if(ComponentName.Text.Length>0 && (bHavePrivateWinceRoot || PBWorkspaces.SelectedItem!=null))
                {
                    #region Standard Project Preparations

                    // Spaces become underscores here, so the folder, the file stems and the
                    // NAME_SYSGEN variable never contain spaces.
                    strComponentName=StripSpaces(ComponentName.Text);


                    if(false==bHavePrivateWinceRoot)
                    {
                        // For 4.2 and 5.0 the list holds bare workspace folder names, so the path
                        // is rebuilt from strWorkspaceDir. For example, workspace dir
                        // C:\WINCE500\PBWorkspaces, selection MyPlat and name My_App give
                        // C:\WINCE500\PBWorkspaces\MyPlat\My_App.
                        if(Selected_OS != OSVer.ver60 && Selected_OS != OSVer.ver70)
                        {
                            // Store Selected Platform Name
                            strPlatformName=PBWorkspaces.SelectedItem.ToString();
                            strShareFolder=strWorkspaceDir+"\\"+strPlatformName+"\\"+strComponentName;
                        }
                        else
                        {
                            // For 6.0 and 7.0 GetDirs stores the full 3rdParty path as the list
                            // entry, so the component name is simply combined with it, e.g.
                            // C:\WINCE600\3rdParty\My_App.
                            strPlatformName=PBWorkspaces.SelectedItem.ToString();
                            strShareFolder=System.IO.Path.Combine(
                                                    strPlatformName,
                                                    strComponentName);
                        }
                    }
                    else
                    {
                        // The only time this happens is if the user has set
                        // a private workspace location on the SpecifyLoc screen
                        strShareFolder=strPrivateWinceRoot+"\\"+strComponentName;
                    }
                    
                    // CreateDirectory also creates missing parent folders. Every writer below
                    // opens files directly in this folder, so it has to exist before they run.
                    if(false==System.IO.Directory.Exists(strShareFolder))
                    {
                        System.IO.Directory.CreateDirectory(strShareFolder);
                    }
                

                    // Check for matching files
                    CheckMatchingFilesExist();
                    #endregion


                    // 6.0 and 7.0 write the same set of files, including a .pbcxml catalog.
                    // CreatePBCXMLFile opens a vendor dialog partway through, after the earlier
                    // files are already written.
                    if(OSVer.ver60==Selected_OS || OSVer.ver70==Selected_OS)
                    {
                        // Create Shortcuts
                        CreateShortcuts();


                        // Create .dat file 
                        CreateDatFile();

                        // Generate .bib file
                        CreateBIBFile();

                        // Generate .reg file
                        CreateRegFile();

                        // Generate .pbpxml File
                        CreatePBPXMLFile();

                        // Create Sources
                        CreateSources();

                        // Create .db file (even though it's empty)
                        CreateDBFile();

                        // Create Makefile
                        CreateMakefile();

                        // Create postlink.batfile
                        CreateYamazakiPostLink();

                        // Create prelink.batfile
                        CreatePreLink();

                        // Create ReadMe.txt
                        CreateReadMe();

                        // Cancelling the vendor dialog does not stop the build; the catalog is
                        // written with default vendor names.
                        CreatePBCXMLFile();

                        // Create Projsysgen.bat
                        CreateProjSysgen();

                        MessageBox.Show("Done!");
                    }
                    
                    // The 5.0 set differs from the 6.0/7.0 set only in using CreatePostLink
                    // instead of CreateYamazakiPostLink, and a .cec file instead of a catalog.
                    if(OSVer.ver50==Selected_OS)
                    {
                        // Create Shortcuts
                        CreateShortcuts();


                        // Create .dat file 
                        CreateDatFile();

                        // Generate .bib file
                        CreateBIBFile();

                        // Generate .reg file
                        CreateRegFile();

                        // Generate .pbpxml File
                        CreatePBPXMLFile();

                        // Create Sources
                        CreateSources();

                        // Create .db file (even though it's empty)
                        CreateDBFile();

                        // Create Makefile
                        CreateMakefile();

                        // Create postlink.batfile
                        CreatePostLink();

                        // Create prelink.batfile
                        CreatePreLink();

                        // Create ReadMe.txt
                        CreateReadMe();

                        // Create a .cec file
                        CreateCECFile();

                        // Create Projsysgen.bat
                        CreateProjSysgen();

                        MessageBox.Show("Done!");



                    }
                
                    
                    // 4.2 is used so all files are copied to proper location, -and- to Release directory
                    // for Add CEReg ease-of-use, too.
                    if(OSVer.ver42==Selected_OS)
                    {
                        // Create Shortcuts
                        CreateShortcuts();

                        // Create .dat file 
                        CreateDatFile();

                        // Generate .reg file
                        CreateRegFile();

                        // Create .db file (even though it's empty)
                        CreateDBFile();

                        //Create a .cec file
                        Create42CECFile();
                    
                        // Create batch file to manually copy 
                        // .dat file to release directory. Copy rest there, too.
                        Create42BatFile();

                        // After the 4.2 files are written, the .bat copies the .dat content into
                        // project.dat at build time, as the .cec actions arrange.
                        MessageBox.Show("Done!");
                    }
                    // Returning here after any branch means the message below appears only when
                    // one of the two checks above failed.
                    return;
                }
                
            }

            // Shown when the list, SYSGENs and private location are all empty and the user did not
            // answer Yes, or when the name is empty or no parent folder is available.
            MessageBox.Show("Make sure you have selected at least one file, you have an output folder and component name");
        }

        private string GetPublicKey(string assemblyName)
        {
            string sPublicToken = null;

            // Load the assembly.
            Assembly oAssembly = Assembly.LoadFile(assemblyName);

            // Get the full public key.
            byte[] bPublicKey = oAssembly.GetName().GetPublicKeyToken();

            // Contruct a public token string.
            System.Console.WriteLine("Pubic Key");
            // Each token byte becomes two lowercase hex digits, so bytes 0x0A, 0xFF give "0aff".
            // The string starts as null, so a null or empty token returns null; += on a null
            // string treats it as empty.
            if (bPublicKey!=null)
            {
                for (int t=0;t<bPublicKey.GetLength(0);t++)
                {
                   sPublicToken+=string.Format("{0:x2}",bPublicKey[t]);
                }  
            
                System.Console.WriteLine("Public Key - {0}", sPublicToken);
            }
            return sPublicToken;
        }

        private bool CheckMatchingFilesExist()
        {
            // Compares every ordered pair of different rows by upper-cased file name without its
            // folder, so C:\a\App.exe and D:\b\APP.EXE match. With n rows it makes n×(n-1)
            // comparisons, e.g. 9,900 for 100 rows, and returns true if any pair matches.
            bool bRet=false;
            int nItems=listView1.Items.Count;
            for(int x=0;x<nItems;x++)
            {
                string strA=GetFileName(x);
                for(int y=0;y<nItems;y++)
                {
                    if(y!=x)
                    {
                        string strB=GetFileName(y);
                        if(strA==strB)
                        {
                            bRet=true;
                        }
                    }
                }
            }
            return bRet;
        }

        private string GetFileName(int x)
        {
            string strFile=listView1.Items[x].SubItems[1].Text;
            
            // Upper-casing before taking the name makes later comparisons ignore case.
            return Path.GetFileName(strFile.ToUpper());
        }
   
        
        private void GetAssemblyName(ref FileClass fc)
        {
            // Load the assembly.
            Assembly oAssembly = Assembly.LoadFile(fc.strAssemblyPath);
            byte[] bPublicKey = oAssembly.GetName().GetPublicKeyToken();
            // Fields are filled only when the token is not null. Otherwise strFullAssemblyName
            // stays null, and the .dat, .bib and .reg writers fall back to the plain file name or
            // skip the entry.
            if (bPublicKey!=null)
            {
                System.Text.StringBuilder oAssemblyName = new System.Text.StringBuilder();
                fc.strInternalName=oAssembly.GetName().Name;
                fc.strInternalVersion=oAssembly.GetName().Version.ToString();
                // An empty culture name is stored as "neutral", the same word used in the built
                // device name below.
                fc.strLocale=(oAssembly.GetName().CultureInfo.Name == string.Empty)?
                                "neutral":oAssembly.GetName().CultureInfo.Name;
                oAssemblyName.AppendFormat("GAC_{0}_", oAssembly.GetName().Name);
                oAssemblyName.AppendFormat("v{0}_", oAssembly.GetName().Version.ToString().Replace(".", "_"));
                oAssemblyName.AppendFormat("c{0}_1.dll", 
                                           (oAssembly.GetName().CultureInfo.Name == string.Empty)?"neutral":
                                            oAssembly.GetName().CultureInfo.Name);

                fc.strFullAssemblyName=oAssemblyName.ToString();
               
            }
            
        }

        // Generates a PBcxml file
        private void CreatePBCXMLFile()
        {
            string strVendorName;
            string strVendorShortName;

 		    Vendor_Information vendorInfo = new Vendor_Information();
		    // Any result other than OK, including closing the dialog, falls back to the names
		    // Vendor and ve.
		    if ( vendorInfo.ShowDialog() != DialogResult.OK )
	        {
		        strVendorName="Vendor";
                strVendorShortName="ve";
            }
            else
            {
                strVendorName=vendorInfo.strVendorName;
                strVendorShortName=vendorInfo.strVendorShortName;
            }

            // The catalog goes into a Catalog subfolder of the component folder, which is created
            // here when missing.
            string strCatDir=System.IO.Path.Combine(strShareFolder, "Catalog");
            if(System.IO.Directory.Exists(strCatDir)==false)
            {
                System.IO.Directory.CreateDirectory(strCatDir);
            }
            
            string strFilename=System.IO.Path.Combine(strCatDir, strComponentName + ".pbcxml");
            // File.Delete does nothing when the file is missing, so this same step works for a
            // first run and for a rerun that replaces the old catalog.
            System.IO.File.Delete(strFilename);
            System.Console.WriteLine("Generate_pbcxml_File\n");

            System.Xml.XmlTextWriter writer = new System.Xml.XmlTextWriter(strFilename, System.Text.Encoding.UTF8);
            // Indented formatting puts each element on its own line.
            writer.Formatting=System.Xml.Formatting.Indented;

            writer.WriteStartDocument();
            
            //<CatalogFile xmlns:xsi="http://www.w3.org/2001/XMLSchema-instance" xmlns:xsd="http://www.w3.org/2001/XMLSchema" RequiredVersion="6.00" xsi:schemaLocation="urn:Microsoft.PlatformBuilder/Catalog PbcXml.xsd" xmlns="urn:Microsoft.PlatformBuilder/Catalog">
            writer.WriteStartElement("CatalogFile");
            writer.WriteAttributeString("xmlns:xsi", "http://www.w3.org/2001/XMLSchema-instance");
            writer.WriteAttributeString("xmlns:xsd", "http://www.w3.org/2001/XMLSchema");
            writer.WriteAttributeString("RequiredVersion", "6.00");
            writer.WriteAttributeString("xsi:schemaLocation", "urn:Microsoft.PlatformBuilder/Catalog PbcXml.xsd");
            writer.WriteAttributeString("xmlns", "urn:Microsoft.PlatformBuilder/Catalog");

            //   <FileInformation Id="FileInformation:VE:CEF_Test">
            writer.WriteStartElement("FileInformation");
            // The Id joins the upper-cased vendor short name and the component name, e.g. ve and
            // My_App give FileInformation:VE:My_App.
            writer.WriteAttributeString("Id","FileInformation:" + strVendorShortName.ToUpper() + ":" + strComponentName);

            //      <Title>CEF_Test</Title>
            writer.WriteElementString("Title", strComponentName);
            //      <Description>CEF_Test Files Component</Description>
            writer.WriteElementString("Description",strComponentName + " Files Component");
            //      <Vendor>Vendor</Vendor>
            writer.WriteElementString("Vendor",strVendorName);
            //      <OSVersion>6.00</OSVersion>
            writer.WriteElementString("OSVersion", "6.00");
            //      <FileVersion>1.00</FileVersion>
            writer.WriteElementString("FileVersion", "1.00");

            //   </FileInformation>
            writer.WriteEndElement();


            //   <Item Id="Item:VE:CEF_Test_sysgen">
            writer.WriteStartElement("Item");
            // This Id uses a fixed VE and the lower-cased name, e.g. Item:VE:my_app_sysgen,
            // whatever vendor was entered.
            writer.WriteAttributeString("Id","Item:VE:"+strComponentName.ToLower()+"_sysgen");
            writer.WriteElementString("Title", strComponentName + " Files Component");
            // The SYSGEN variable is the upper-cased component name plus _SYSGEN, e.g.
            // MY_APP_SYSGEN, the variable projsysgen.bat checks.
            writer.WriteElementString("SysgenVariable", strComponentName.ToUpper() + "_SYSGEN");
            // The full path of the component's .pbpxml in the component folder.
            writer.WriteElementString("Project", System.IO.Path.Combine(strShareFolder, strComponentName + ".pbpxml"));
            writer.WriteElementString("Location", "Third Party");
        
            // Closes Item; WriteEndDocument then closes CatalogFile and any other element still
            // open.
            writer.WriteEndElement();
            writer.WriteEndDocument();
            writer.Close();
        }

        private void Create42CECFile()
        {
            // Both the build method and the bib file entry name the CPU "default".
            string strCPU="default";

            string strFilename=strShareFolder+"\\"+strComponentName+".cec";
            System.IO.File.Delete(strFilename);
            System.Console.WriteLine("Generate_CEC_File\n");

            

            System.IO.StreamWriter sw = new System.IO.StreamWriter(strFilename);

            sw.WriteLine("CECInfo (");
            sw.WriteLine("    Name("+strComponentName+")");
            sw.WriteLine("    CECVersion(4.20)");
            // Each GUID line calls Guid.NewGuid, so every run writes fresh GUIDs for the info
            // block, the type, the implementation, the build method and the file entry.
            sw.WriteLine("    GUID( {"+ Guid.NewGuid().ToString() +"} )");
            sw.WriteLine("    Vendor( \"Microsoft\" )");
            sw.WriteLine("    Description( \""+strComponentName+" CEFileWiz Component\" )");
            sw.WriteLine(")");
            sw.WriteLine("");
            sw.WriteLine("ComponentType");
            sw.WriteLine("(");
            sw.WriteLine("    Name( \""+strComponentName+" CEFileWiz Component\" )");
            sw.WriteLine("    GUID( {"+ Guid.NewGuid().ToString() +"} )");
            sw.WriteLine("    Description( \""+strComponentName+" CEFileWiz Component\" )");
            sw.WriteLine("    Group( \"\\CEFileWiz\" )");
            sw.WriteLine("    Vendor( \"Microsoft\" )");
            sw.WriteLine("    MaxResolvedImpsAllowed( 1 )");
            sw.WriteLine("    Implementations");
            sw.WriteLine("    (");
            sw.WriteLine("        Implementation");
            sw.WriteLine("        (");
            sw.WriteLine("            Name( \""+strComponentName+" CEFileWiz Component\" )");
            sw.WriteLine("            GUID( {"+ Guid.NewGuid().ToString() +"} )");
            sw.WriteLine("            Version ( \"4.2.0.0\" )");
            sw.WriteLine("            Locale ( 0409 )");
            sw.WriteLine("            Vendor( \"Microsoft\" )");
            // The date is the local time in the current culture's format.
            sw.WriteLine("            Date( \""+System.DateTime.Now.ToString()+"\" )");	
 	        

            // OK, check the sysgen variables for the extra sysgens
            for(int x=0; x < arSysgen.Count;x++)
            {
                // Each SYSGEN in arSysgen becomes one Variable line of the implementation, in list
                // order.
                csSysgens sg=(csSysgens)arSysgen[x];
                sw.WriteLine("            Variable( \"" + sg.getSysgen() + "\", \"" + sg.getValue() + "\" )");
            }
 		    
            sw.WriteLine("            SizeIsCPUDependent( 0 )");
            sw.WriteLine("            BuildMethods");
            sw.WriteLine("            (");
            sw.WriteLine("                BuildMethod");
            sw.WriteLine("                (");
            sw.WriteLine("                    GUID( {"+ Guid.NewGuid().ToString() +"} )");
            sw.WriteLine("                    Step( PreMakeImg )");
            sw.WriteLine("                    CoreOS ( \"HLBASE\" )");
            sw.WriteLine("                    CoreOS ( \"IABASE\" )");
            sw.WriteLine("                    CPU( \"" + strCPU + "\" )");
            
            // Add per Custom Postlinks
            int nItems=listView1.Items.Count;
            // Each listed source file gets one #COPY action to the flat release folder. The
            // component's .reg, .dat and .bat follow.
            for(int x=0;x<nItems;x++)
            {
                string strFile=listView1.Items[x].SubItems[1].Text;
                sw.WriteLine("                    Action ( '#COPY(\"" + strFile + "\", \"$(_FLATRELEASEDIR)\")' )");
            }

            sw.WriteLine("                    Action ( '#COPY(\"" + 
                         (strShareFolder + "\\" + strComponentName + ".reg\", \"$(_FLATRELEASEDIR)\")' )"));
            sw.WriteLine("                    Action ( '#COPY(\"" +
                         (strShareFolder + "\\" + strComponentName + ".dat\", \"$(_FLATRELEASEDIR)\")' )"));
            sw.WriteLine("                    Action ( '#COPY(\"" +
                         (strShareFolder + "\\" + strComponentName + ".bat\", \"$(_FLATRELEASEDIR)\")' )"));
            // The last action runs the component's .bat in the release folder; that .bat appends
            // the component .dat to project.dat.
            sw.WriteLine("                    Action ( '#CUSTOM( \"$(_FLATRELEASEDIR)\", \"$(_FLATRELEASEDIR)\\" +
                         strComponentName+".bat\" )' )");
            sw.WriteLine("                )");
            sw.WriteLine("            )");
            sw.WriteLine("            BibInfo");
            sw.WriteLine("            (");
            sw.WriteLine("                Files");
            sw.WriteLine("                (");
            sw.WriteLine("                    File");
            sw.WriteLine("                    (");
            sw.WriteLine("                        GUID( {"+ Guid.NewGuid().ToString() +"} )");
            sw.WriteLine("                        CPU( \"" + strCPU + "\" )");


            // Each EXE/DLL is checked again with CheckIsCLRApp rather than through the stored
            // FileClass, so those files are opened a second time here.
            nItems=listView1.Items.Count;
            for(int x=0;x<nItems;x++)
            {
                string strFile=listView1.Items[x].SubItems[1].Text;
                string strFileUpper=strFile.ToUpper();
                bool bIsNetCF=false;
                if(strFileUpper.EndsWith("EXE") || strFileUpper.EndsWith("DLL"))
                {
                    bIsNetCF=CheckIsCLRApp(strFile);
                }
                // Keeps the text after the last backslash, so C:\x\a.exe gives a.exe; with no
                // backslash LastIndexOf returns -1 and the whole string is kept.
                int nIndex=strFile.LastIndexOf(@"\");
                string strRealFileName=strFile.Substring(nIndex+1, strFile.Length-nIndex-1);
                
                if(strFileUpper.EndsWith("EXE") || strFileUpper.EndsWith("DLL"))
                {
                    // CLR EXE/DLL files and all non-executable files become #FILES records, and
                    // native EXE/DLL files become #MODULES records, each with NK and S.
                    if(true == bIsNetCF)
	                {
                        sw.WriteLine("                        BibRecord( '#FILES( \"" + strRealFileName + "\", \"$(_FLATRELEASEDIR)\\" + strRealFileName + "\", \"NK\" , \"S\" )' )");
	                }
                    else
	                {		 
                        sw.WriteLine("                        BibRecord( '#MODULES( \"" + strRealFileName + "\", \"$(_FLATRELEASEDIR)\\" + strRealFileName + "\", \"NK\" , \"S\" )' )");
	                }
                }
                else
		        {
                    sw.WriteLine("                        BibRecord( '#FILES( \"" + strRealFileName + "\", \"$(_FLATRELEASEDIR)\\" + strRealFileName + "\", \"NK\" , \"S\" )' )");
		        }
            }
            
            sw.WriteLine("                    )");
            sw.WriteLine("                )");
            sw.WriteLine("            )");
            sw.WriteLine("        )");
            sw.WriteLine("    )");
            sw.WriteLine(")");
			
            sw.Close();
        }

        private void Create42BatFile()
        {
            // When the build runs this batch file in the release folder, it appends this
            // component's .dat to project.dat in place; running it twice appends the .dat twice.
            string strFilename=strShareFolder+"\\"+strComponentName+".bat";
            System.IO.File.Delete(strFilename);
            System.Console.WriteLine("Generate_Bat_File\n");

            System.IO.StreamWriter sw = new System.IO.StreamWriter(strFilename);
            sw.WriteLine("@ECHO OFF");
            sw.WriteLine("ECHO CEFileWiz Project - " + strComponentName);
            sw.WriteLine("copy /b project.dat+"+strComponentName+".dat project.dat");
            sw.Close();
        }

        private void CreateShortcuts()
        {
            string strShortcutName=null;
            string strShortcutLocation=null;
            int nItems=listView1.Items.Count;
            
            for(int x=0;x<nItems;x++)
            {
                // Only checked rows get a shortcut file.
                if(listView1.Items[x].Checked)
		        {
			strShortcutLocation=listView1.Items[x].SubItems[1].Text;

			int nIndex=strShortcutLocation.LastIndexOf(@"\");
			// The shortcut name is the text after the last backslash, cut at its last dot, plus
			// .lnk. C:\bin\My App.exe gives My App.lnk, and a name without a dot just gains .lnk.
			string strTemp=strShortcutLocation.Substring(nIndex+1,strShortcutLocation.Length-nIndex-1);

			strShortcutName=strTemp;



                        nIndex=strTemp.LastIndexOf(".");
                        if(-1!=nIndex)
                                strShortcutName=strShortcutName.Substring(0,nIndex);

			strShortcutName+=".lnk";

            			string strShortcutLocal=strShareFolder+"\\"+strShortcutName;

			System.IO.File.Delete(strShortcutLocal);	
			System.IO.StreamWriter sw = new System.IO.StreamWriter(strShortcutLocal);

            string strWindowsDir=@"\Windows\"+strTemp;
            // The file holds the target's length, a '#', then the target, with no newline.
            // \Windows\My App.exe is 19 characters, so the file reads 19#\Windows\My App.exe. The
            // target is built from \Windows whatever the row's location column says.
            sw.Write(String.Format("{0}#{1}", strWindowsDir.Length,strWindowsDir));
			sw.Close();
		        }
            }
        }

        private void CreateCECFile()
        {
            string strFilename=strShareFolder+"\\"+strComponentName+".cec";
            System.IO.File.Delete(strFilename);
            System.Console.WriteLine("Generate_CEC_File\n");

            // Create CEC file
            System.IO.File.Delete(strFilename);
            System.Console.WriteLine("Generate_CEC_File\n");

            // Writes the 5.0 .cec: a feature variable NAME_SYSGEN set to 1, and a CESYSGEN build
            // step over a fixed CPU list whose one action adds the component's .pbpxml as a user
            // project.
            System.IO.StreamWriter sw = new System.IO.StreamWriter(strFilename);

            sw.WriteLine("CECInfo");
            sw.WriteLine("(");
            sw.WriteLine("  Name ( \""+strComponentName +" \" )");
            sw.WriteLine("  Description ( \""+strComponentName +" \" )");
            sw.WriteLine("  Vendor ( Microsoft )");
            sw.WriteLine("\tCECVersion ( 5.00 )");
            // New GUIDs on every run, as in the 4.2 file.
            sw.WriteLine("  GUID( {"+ Guid.NewGuid().ToString() + "} )");
            sw.WriteLine(")");
            sw.WriteLine("ComponentType");
            sw.WriteLine("(");
            sw.WriteLine("\tName ( \"Files\" )");
            sw.WriteLine("  GUID( {"+ Guid.NewGuid().ToString() +"} )");
            sw.WriteLine("\tMaxResolvedImpsAllowed( 1 )");
            sw.WriteLine("\t\tImplementation");
            sw.WriteLine("\t\t(");
            sw.WriteLine("\t\t\tName( \""+ strComponentName +" Files Component\" )");
            sw.WriteLine("          GUID( {"+ Guid.NewGuid().ToString() +"} )");
            sw.WriteLine("\t\t\tVersion ( \"5.0.0.0\" )");
            sw.WriteLine("\t\t\tLocale ( 0409 )");
            sw.WriteLine("          Date( \""+System.DateTime.Now.ToString()+"\" )");
            // Upper-cased, e.g. My_App gives MY_APP_SYSGEN, the same variable that projsysgen.bat
            // tests.
            sw.WriteLine("\t\t\tFeatureVariable( \"" +strComponentName.ToUpper() +"_SYSGEN\", \"1\" )");
            sw.WriteLine("\t\t\tSizeIsCPUDependent( 1 )");
            sw.WriteLine("\t\t\tBuildMethods");
            sw.WriteLine("\t\t\t(");
            sw.WriteLine("\t\t\t\tBuildMethod");
            sw.WriteLine("\t\t\t\t(");
 		    sw.WriteLine("                  GUID( {"+ Guid.NewGuid().ToString() +"} )");
            sw.WriteLine("\t\t\t\t\tStep ( CESYSGEN )");
            sw.WriteLine("\t\t\t\t\tCPU ( \"ARMV4\" )");
            sw.WriteLine("\t\t\t\t\tCPU ( \"ARMV4I\" )");
            sw.WriteLine("\t\t\t\t\tCPU ( \"emulator\" )");
            sw.WriteLine("\t\t\t\t\tCPU ( \"MIPSII\" )");
            sw.WriteLine("\t\t\t\t\tCPU ( \"MIPSII_FP\" )");
            sw.WriteLine("\t\t\t\t\tCPU ( \"MIPSIV\" )");
            sw.WriteLine("\t\t\t\t\tCPU ( \"MIPSIV_FP\" )");
            sw.WriteLine("\t\t\t\t\tCPU ( \"SH4\" )");
            sw.WriteLine("\t\t\t\t\tCPU ( \"x86\" )");
            sw.WriteLine("\t\t\t\t\tAction ( '#SRCCODE( USER_PROJECT, \"" + strShareFolder + "\\" +strComponentName+".pbpxml\" )' )");
            sw.WriteLine("\t\t\t\t)");
            sw.WriteLine("\t\t\t)");
            sw.WriteLine("\t\t)");
            sw.WriteLine("\t)");
            sw.WriteLine(")");

            sw.Close();
        }

 // Creates a makefile that includes makefile.def
        private void CreateMakefile()
        {
            string strFilename=strShareFolder+"\\makefile";
            System.IO.File.Delete(strFilename);

            System.IO.StreamWriter sw = new System.IO.StreamWriter(strFilename);
            // A single line that includes the build environment's shared makefile.def.
            sw.WriteLine("!INCLUDE $(_MAKEENVROOT)\\makefile.def");
            sw.Close();
        }

        private void CreateDBFile()
        {
            string strFilename=strShareFolder+"\\"+strComponentName+".db";
            System.IO.File.Delete(strFilename);

            // Opening and closing the writer leaves an empty file, which the .pbpxml and sources
            // files still name.
            System.IO.StreamWriter sw = new System.IO.StreamWriter(strFilename);
            sw.Close();
        }

        // WinCEYamazaki uses a different postlink.bat file than 5.0 does.
        // Create postlink.bat for 6.0 and 7.0
        private void CreateYamazakiPostLink()
        {
            string strShortcut;
            string strFilename=strShareFolder+"\\postlink.bat";
            System.IO.File.Delete(strFilename);

            System.IO.StreamWriter sw = new System.IO.StreamWriter(strFilename);
            int nItems=listView1.Items.Count;

            // Two passes over the list. The first copies each source file, plus its .lnk if
            // checked, into the cesysgen target folder under %_PROJECTROOT%; the second copies the
            // same files into %_FLATRELEASEDIR%.
            sw.WriteLine("echo Executing "+strComponentName+" Postlink.bat");
            // Copy files over to the postlink folder
            for(int x=0;x<nItems;x++)
            {
                sw.WriteLine("echo copying "+System.IO.Path.GetFileName(listView1.Items[x].SubItems[1].Text));
                // Paths are quoted so spaces survive. The %...% names are left for the build
                // environment to expand when the batch runs.
                sw.WriteLine("copy \"" + listView1.Items[x].SubItems[1].Text + "\" \"%_PROJECTROOT%\\cesysgen\\oak\\target\\%_TGTCPU%\\%WINCEDEBUG%\"");
                if(listView1.Items[x].Checked)
                {
                    // GetShortcutName returns the same .lnk name that CreateShortcuts wrote into
                    // the component folder, so this copy source exists only if CreateShortcuts ran
                    // first, as it does in Generate_Component_Click.
                    strShortcut=GetShortcutName(listView1.Items[x].SubItems[1].Text);
                    string strShortcutLocal=strShareFolder+"\\"+strShortcut;
                    sw.WriteLine("copy \"" + strShortcutLocal + "\" \"%_PROJECTROOT%\\cesysgen\\oak\\target\\%_TGTCPU%\\%WINCEDEBUG%\"");
                }
            }

            // Copy files over to the flatrelease folder
            sw.WriteLine("");
            for(int x=0;x<nItems;x++)
            {
                sw.WriteLine("echo copying "+System.IO.Path.GetFileName(listView1.Items[x].SubItems[1].Text));
                sw.WriteLine("copy \"" + listView1.Items[x].SubItems[1].Text + "\" \"%_FLATRELEASEDIR%\"");
                if(listView1.Items[x].Checked)
                {
                    strShortcut=GetShortcutName(listView1.Items[x].SubItems[1].Text);
                    string strShortcutLocal=strShareFolder+"\\"+strShortcut;
                    sw.WriteLine("copy \"" + strShortcutLocal + "\" \"%_FLATRELEASEDIR%\"");
                }
            }
            sw.Close();
        }

        /// <summary>
        /// Uses the same naming as CreateShortcuts: the text after the last backslash, cut at the
        /// last dot, plus .lnk. D:\tools\run.me.exe gives run.me.lnk.
        /// </summary>
        private string GetShortcutName(string strPath)
        {
            int nIndex=strPath.LastIndexOf(@"\");
			string strTemp=strPath.Substring(nIndex+1,strPath.Length-nIndex-1);

			string strShortcutName=strTemp;
            nIndex=strTemp.LastIndexOf(".");
            if(-1!=nIndex)
                strShortcutName=strShortcutName.Substring(0,nIndex);
			strShortcutName+=".lnk";
            return strShortcutName;
        }


        // Create postlink.bat for 5.0
        private void CreatePostLink()
        {
            string strFilename=strShareFolder+"\\postlink.bat";
            System.IO.File.Delete(strFilename);

            System.IO.StreamWriter sw = new System.IO.StreamWriter(strFilename);
            int nItems=listView1.Items.Count;
            string strShortcutName;

            // A single pass straight to %_FLATRELEASEDIR%, with the same .lnk naming written
            // inline.
            sw.WriteLine("echo Executing Postlink.bat");
            // Copy files over to the postlink folder
            for(int x=0;x<nItems;x++)
            {
                sw.WriteLine("echo copying \"" + listView1.Items[x].SubItems[1].Text + "\" to \"%_FLATRELEASEDIR%\"");
                sw.WriteLine("copy \"" + listView1.Items[x].SubItems[1].Text + "\" \"%_FLATRELEASEDIR%\"");
                if(listView1.Items[x].Checked)
                {
			string strShortcutLocation=listView1.Items[x].SubItems[1].Text;

			int nIndex=strShortcutLocation.LastIndexOf(@"\");
			string strTemp=strShortcutLocation.Substring(nIndex+1,strShortcutLocation.Length-nIndex-1);

			strShortcutName=strTemp;

                        nIndex=strTemp.LastIndexOf(".");
                        if(-1!=nIndex)
                                strShortcutName=strShortcutName.Substring(0,nIndex);

			strShortcutName+=".lnk";

                    string strShortcutLocal=strShareFolder+"\\"+strShortcutName;
                    sw.WriteLine("copy \"" + strShortcutLocal + "\" \"%_FLATRELEASEDIR%\"");
                }
            }
            sw.Close();
        }

        private void CreatePreLink()
        {
            string strFilename=strShareFolder+"\\prelink.bat";
            System.IO.File.Delete(strFilename);

            // An empty file; sources names prelink.bat as PRELINK_PASS_CMD, and the .pbpxml
            // workflow expects it next to postlink.bat.
            System.IO.StreamWriter sw = new System.IO.StreamWriter(strFilename);
            sw.Close();
        }
        private void CreateProjSysgen()
        {
            string strFilename=strShareFolder+"\\projsysgen.bat";
            System.IO.File.Delete(strFilename);

            System.IO.StreamWriter sw = new System.IO.StreamWriter(strFilename);
            // The script takes one argument. Only pass1 does any work, while preproc, pass2 and
            // report jump straight to :EOF; any other argument prints an invalid-parameter line.
            sw.WriteLine("if /i not \"%1\"==\"preproc\" goto :Not_Preproc");
            sw.WriteLine("    goto :EOF");
            sw.WriteLine(":Not_Preproc");

            sw.WriteLine("if /i not \"%1\"==\"pass1\" goto :Not_Pass1");
            // When NAME_SYSGEN is unset or empty the set lines are skipped. Otherwise each
            // arSysgen entry becomes a line such as set SYSGEN_DOTNETV2=1.
            sw.WriteLine("if \"%"+strComponentName.ToUpper()+"_SYSGEN%\"==\"\" goto NoSettings");

            // Setup Sysgens as necessary
            for(int x=0;x<arSysgen.Count;x++)
            {
                csSysgens sg=(csSysgens)arSysgen[x];
                sw.WriteLine("  set " + sg.getSysgen() + "=" + sg.getValue());
            }

            sw.WriteLine(":NoSettings");
            sw.WriteLine("    goto :EOF");
            
            sw.WriteLine(":Not_Pass1");
            sw.WriteLine("if /i not \"%1\"==\"pass2\" goto :Not_Pass2");
            sw.WriteLine("    goto :EOF");

            sw.WriteLine(":Not_Pass2");
            sw.WriteLine("if /i not \"%1\"==\"report\" goto :Not_Report");
            sw.WriteLine("    goto :EOF");
            
            sw.WriteLine(":Not_Report");
            sw.WriteLine("echo %0 Invalid parameter %1");
            sw.WriteLine(":EOF");
            sw.Close();
        }

        private void CreateReadMe()
        {
            string strFilename=strShareFolder+"\\readme.txt";
            System.IO.File.Delete(strFilename);

            System.IO.StreamWriter sw = new System.IO.StreamWriter(strFilename);
            // The same fixed text for every OS version; sources lists ReadMe.txt under
            // FILE_VIEW_ROOT_FOLDER.
            sw.WriteLine("Project written by CEFileWiz for Windows CE 5.0");
            sw.WriteLine("(C) 2005 Microsoft Corporation");
            sw.WriteLine("");
            sw.Close();
        }

        // Create a single .dat file to put files into place
        private void CreateDatFile()
        {
            string strFilename=strShareFolder+"\\"+strComponentName+".dat";
            System.IO.File.Delete(strFilename);
            System.Console.WriteLine("Generate_DAT_File\n");

            System.IO.StreamWriter sw = new System.IO.StreamWriter(strFilename);
            string strShortcutLocation=null;
            int nItems=listView1.Items.Count;

            string strLocation="";
            for(int x=0;x<nItems;x++)
            {
		        strShortcutLocation=listView1.Items[x].SubItems[1].Text;
                
                FileClass fc=(FileClass)(listView1.Items[x].Tag);
                // Subitem 3 is the device folder for the row, e.g. \Windows or \Program Files\App.
                strLocation=listView1.Items[x].SubItems[3].Text;

                string strPath="\\";

               // If this is true a directory was specified
               if("\\windows"!=strLocation.ToLower())
               {
                   bool bFirst=true;
                   // Splitting \Program Files\App on backslashes gives "", "Program Files" and
                   // "App", and empty parts are skipped. The first kept part is prefixed with
                   // root:-, and each part is written as a child of the path so far:
                   // root:-Directory("\"):-Directory("Program Files"), then Directory("\Program
                   // Files"):-Directory("App").
                   string [] strDirs=strLocation.Split(new char[]{'\\'});
                       foreach(string strDir in strDirs)
                           {
                                if(strDir.Length > 0)
                                   {
                                       if(bFirst)
                                       {
                                           sw.Write("root:-");
                                           bFirst=false;
                                       }
                                       System.Console.WriteLine("Directory(\"" + strPath +"\"):-Directory(\""+strDir+"\")");
                                       sw.WriteLine("Directory(\"" + strPath +"\"):-Directory(\""+strDir+"\")");
                                       // While the path is still just "\", the next part is
                                       // appended directly; after that a backslash is inserted, so
                                       // no doubled backslash appears.
                                       if(strPath.Length > 1)
                                       {
                                           strPath=strPath+"\\"+strDir;
                                       }
                                       else
                                       {
                                           strPath+=strDir;
                                       }
                                   }
                           }


                    // Trim string to just the filename for the device
                    int x1=strShortcutLocation.LastIndexOf('\\');
                    // Keeps only the name after the last backslash.
                    strShortcutLocation=strShortcutLocation.Substring(x1+1, (strShortcutLocation.Length-x1-1));

                    #region Fullname Assembly Overrides Name
                    // A CLR DLL with a token is placed on the device under its GAC_ name, so the
                    // .dat uses that name instead of the file's own.
                    if(fc.strFullAssemblyName != null)
                    {
                        strShortcutLocation=fc.strFullAssemblyName;
                    }
                    #endregion
                
	                #region Is this a shortcut
                    // A checked row names its .lnk instead, so the shortcut rather than the file
                    // goes into the chosen folder. The .lnk name is built the same way as in
                    // CreateShortcuts.
                    if(listView1.Items[x].Checked)
	                {
		                string strRet=null;
		                int nIndex=0;

                        string strShortcutXLocation=listView1.Items[x].SubItems[1].Text;
		                nIndex=strShortcutXLocation.LastIndexOf(@"\");
		                string strTemp=strShortcutXLocation.Substring(nIndex+1,strShortcutXLocation.Length-nIndex-1);

		                strRet=strTemp;

		                nIndex=strTemp.LastIndexOf(".");


                        if(-1!=nIndex)
			                strRet=strRet.Substring(0,nIndex);

                        strRet+=".lnk";
                        strShortcutLocation = strRet;
	                }
                    #endregion
     
                    // The second argument is always \windows\ plus the same name, e.g.
                    // Directory("\Program Files\App"):-File("App.lnk","\windows\App.lnk").
                    sw.WriteLine("Directory(\""+strLocation+"\"):-File(\""+strShortcutLocation+"\",\"\\windows\\"+strShortcutLocation+"\")");
                    sw.WriteLine("");
                }
            }
            sw.Close();
        }

        private void CreateBIBFile()
        {
            string strFilename=strShareFolder+"\\"+strComponentName+".bib";
            System.IO.File.Delete(strFilename);
            System.Console.WriteLine("Generate_BIB_File\n");

            System.IO.StreamWriter sw = new System.IO.StreamWriter(strFilename);
            sw.WriteLine(";");
            sw.WriteLine("; Copyright (c) 2005 Microsoft Corporation.  All rights reserved.");
            sw.WriteLine(";");
            sw.WriteLine(";");
            sw.WriteLine("; NOTE: if any of the .EXE's included in this component are .NETCF");
            sw.WriteLine("; you will need to move them to the FILES section.");
            sw.WriteLine(";");
            // Two sections are written, MODULES for native EXE/DLL files and FILES for everything
            // else, CLR assemblies included; every entry has memory type NK.
            sw.WriteLine("MODULES");
            sw.WriteLine(";  Name            Path                                           Memory Type");
            sw.WriteLine(";  --------------  ---------------------------------------------  -----------");
            int nItems=listView1.Items.Count;

            for(int x=0;x<nItems;x++)
            {
                string strFile=listView1.Items[x].SubItems[1].Text;
                FileClass fc=(FileClass)(listView1.Items[x].Tag);
                string strRealFileName=null;

                string strFileUpper=strFile.ToUpper();

                if(strFileUpper.EndsWith("EXE") || strFileUpper.EndsWith("DLL"))
                {
                    if(false==fc.bIsNet)
                    {
                        int nIndex=strFile.LastIndexOf(@"\");
                        string strTemp=strFile.Substring(nIndex+1,strFile.Length-nIndex-1);
                       
                        #region Full Assembly Name
                        if(fc.strFullAssemblyName==null)
                        {
                            strRealFileName=strTemp;
                        }
                        else
                        {
                            strRealFileName=fc.strFullAssemblyName;
                        }
                        #endregion


                        // Check if the file is the name has 
                        // any spaces. If so it needs to be 
                        // surrounded by double quotes
                        int nSpaceCheck=strRealFileName.IndexOf(' ');
                        // A name containing a space is quoted in both columns, e.g. "My App.exe"
                        // and "$(_FLATRELEASEDIR)\My App.exe" followed by NK. The path column
                        // always uses the real file name.
                        if(-1!=nSpaceCheck)
                        {
                            sw.WriteLine("\""+strRealFileName+"\""+"    \"$(_FLATRELEASEDIR)\\"+strTemp+"\""+"            NK");
                        }
                        else
                        {
                            sw.WriteLine(strRealFileName+"    $(_FLATRELEASEDIR)\\"+strTemp+"            NK");
                        }
                    }
                    
                }
            }


            // Now deal with "FILES"
            sw.WriteLine("");
            sw.WriteLine("FILES");
            sw.WriteLine(";  Name            Path                                           Memory Type");
            sw.WriteLine(";  --------------  ---------------------------------------------  -----------");
            nItems=listView1.Items.Count;

            for(int x=0;x<nItems;x++)
            {
                string strFile=listView1.Items[x].SubItems[1].Text;
                string strFileUpper=strFile.ToUpper();
                FileClass fc=(FileClass)(listView1.Items[x].Tag);
                string strRealFileName=null;

                // Non-EXE/DLL files and any CLR assembly go here. A CLR DLL with a token is listed
                // under its GAC_ name but taken from its own file in the release folder, e.g.
                // GAC_Foo_v1_0_0_0_cneutral_1.dll, $(_FLATRELEASEDIR)\Foo.dll, NK.
                if(!(strFileUpper.EndsWith("EXE") || strFileUpper.EndsWith("DLL")) || fc.bIsNet)
                {
                    int nIndex=strFile.LastIndexOf(@"\");
                    string strTemp=strFile.Substring(nIndex+1,strFile.Length-nIndex-1);
                   
                    #region Full Assembly Name
                    if(fc.strFullAssemblyName==null)
                    {
                        strRealFileName=strTemp;
                    }
                    else
                    {
                        strRealFileName=fc.strFullAssemblyName;
                    }
                    #endregion


                    // Check if the file is the name has 
                    // any spaces. If so it needs to be 
                    // surrounded by double quotes
                    int nSpaceCheck=strRealFileName.IndexOf(' ');
                    if(-1!=nSpaceCheck)
                    {
                        sw.WriteLine("\""+strRealFileName+"\""+"    \"$(_FLATRELEASEDIR)\\"+strTemp+"\""+"            NK");
                    }
                    else
                    {
                        sw.WriteLine(strRealFileName+"    $(_FLATRELEASEDIR)\\"+strTemp+"            NK");
                    }
                
                    // Users might have checked shortcut box
	                if(listView1.Items[x].Checked)
	                {
	                    // The .lnk entry is written only inside this FILES branch, with the same
	                    // .lnk name in both columns, because postlink.bat copies the shortcut into
	                    // the release folder under that name.
	                    string strShortcutName=null;

		                string strTemp2=listView1.Items[x].SubItems[1].Text;
		                nIndex=strTemp2.LastIndexOf(@"\");
		                strTemp=strTemp2.Substring(nIndex+1,strTemp2.Length-nIndex-1);

		                strShortcutName=strTemp;

                        nIndex=strTemp.LastIndexOf(".");
                        if(-1!=nIndex)
		                    strShortcutName=strShortcutName.Substring(0,nIndex);
                        strShortcutName+=".lnk";
                    

	                    // Check if the file is the name has 
	                    // any spaces. If so it needs to be 
	                    // surrounded by double quotes
	                    int nSpaceCheck2=strShortcutName.IndexOf(' ');
	                    if(-1!=nSpaceCheck2)
	                    {
	                        sw.WriteLine("\""+strShortcutName+"\""+"    \"$(_FLATRELEASEDIR)\\"+strShortcutName+"\""+"            NK");
	                    }
	                    else
	                    {
	                        sw.WriteLine(strShortcutName+"    $(_FLATRELEASEDIR)\\"+strShortcutName+"            NK");
	                    }
	                }
		
                }
            }
            sw.WriteLine("");
            sw.Close();
        }

        private void CreateRegFile()
        {
            string strFilename=strShareFolder+"\\"+strComponentName+".reg";
            System.IO.File.Delete(strFilename);
            System.Console.WriteLine("Generate_REG_File\n");

            System.IO.StreamWriter sw = new System.IO.StreamWriter(strFilename);

            sw.WriteLine("");
            sw.WriteLine(";");
            sw.WriteLine("; Copyright (c) 2005 Microsoft Corporation.  All rights reserved.");
            sw.WriteLine(";");
            sw.WriteLine("; REG file created by CEFileWiz");
            int nItems=listView1.Items.Count;

            for(int x=0;x<nItems;x++)
            {
                string strFile=listView1.Items[x].SubItems[1].Text;
                FileClass fc=(FileClass)(listView1.Items[x].Tag);

                string strFileUpper=strFile.ToUpper();
                if(strFileUpper.EndsWith("EXE") || strFileUpper.EndsWith("DLL"))
                {
                    // Only CLR EXE/DLL rows that have a GAC_ name get entries, which in practice
                    // means CLR DLLs with a token; everything else adds nothing after the header
                    // comment.
                    if(fc.bIsNet)
                    {
                        if(fc.strFullAssemblyName != null)
                        {
                    sw.WriteLine("[HKEY_LOCAL_MACHINE\\SOFTWARE\\Microsoft\\.NETCompactFramework\\Installer\\Assemblies\\Global]");
				            int nIndex=strFile.LastIndexOf(@"\");
				            string strTemp=strFile.Substring(nIndex+1,strFile.Length-nIndex-1);

sw.WriteLine(@"""{0}, Version={1}, Culture={2}, PublicKeyToken={3}""=multi_sz:""\\Windows\\{4}"",""{5}""",
                new object[]{fc.strInternalName, 
                             fc.strInternalVersion,
                             fc.strLocale,
                             fc.strPublicKey,
                             fc.strFullAssemblyName,
                             strTemp}
                   );
   sw.WriteLine("[HKEY_LOCAL_MACHINE\\SOFTWARE\\Microsoft\\.NETCompactFramework\\Installer\\Assemblies\\ROM]");
sw.WriteLine(@"""{0}, Version={1}, Culture={2}, PublicKeyToken={3}""=multi_sz:""\\Windows\\{4}"",""{5}""",
                new object[]{fc.strInternalName, 
                             fc.strInternalVersion,
                             fc.strLocale,
                             fc.strPublicKey,
                             fc.strFullAssemblyName,
                             strTemp}
                   );

                        }
                    }
                }

            }
            sw.Close();
        }

        public void CreatePBPXMLFile()
        {
			string strFilename=strShareFolder+"\\"+strComponentName+".pbpxml";
			System.IO.File.Delete(strFilename);
            System.Console.WriteLine("Generate_PBPXML_File\n");

			System.IO.StreamWriter sw = new System.IO.StreamWriter(strFilename);
			sw.WriteLine("<?xml version=\"1.0\"?>");
            // One self-closing PBProject element that names the .bib, .dat, .db and .reg files by
            // the component stem, e.g. My_App.bib. These are the files the other writers create in
            // the same folder.
            sw.WriteLine("<PBProject BibFile=\"" + strComponentName + ".bib\" DatFile=\"" + strComponentName + ".dat\" DbFile=\"" + strComponentName + ".db\" DisplayName=\"" + strComponentName + "\" RegFile=\"" + strComponentName + ".reg\" xmlns=\"urn:PBProject-schema\" />");
			sw.Close();
        }

        public void CreateSources()
        {
			string strFilename=strShareFolder+"\\sources";
			System.IO.File.Delete(strFilename);

			System.IO.StreamWriter sw = new System.IO.StreamWriter(strFilename);
			sw.WriteLine("");
			sw.WriteLine("WINCEREL=1");
			sw.WriteLine("RELEASETYPE=LOCAL");
			sw.WriteLine("_ISVINCPATH=$(_WINCEROOT)\\public\\common\\sdk\\inc;");
			sw.WriteLine("_OEMINCPATH=$(_WINCEROOT)\\public\\common\\oak\\inc;$(_WINCEROOT)\\public\\common\\sdk\\inc;");
			sw.WriteLine("TARGETNAME="+ strComponentName);
			sw.WriteLine("FILE_VIEW_ROOT_FOLDER= \\");
			sw.WriteLine("  ReadMe.txt \\");
			sw.WriteLine("  prelink.bat \\");
			sw.WriteLine("  postlink.bat \\");
			sw.WriteLine("");
			sw.WriteLine("FILE_VIEW_RESOURCE_FOLDER= \\");
			sw.WriteLine("");
			sw.WriteLine("FILE_VIEW_INCLUDES_FOLDER= \\");
			sw.WriteLine("");
			sw.WriteLine("SOURCES= \\");
			sw.WriteLine("");
			// NOTARGET and an empty SOURCES list leave nothing to compile, so the work happens in
			// the prelink.bat and postlink.bat pass commands named below.
			sw.WriteLine("TARGETTYPE=NOTARGET");
			sw.WriteLine("PRECOMPILED_CXX=1");
			sw.WriteLine("TARGETLIBS= \\");
			sw.WriteLine("  $(_PROJECTROOT)\\cesysgen\\sdk\\lib\\$(_CPUINDPATH)\\coredll.lib \\");
			sw.WriteLine("");
			sw.WriteLine("POSTLINK_PASS_CMD=postlink.bat");
            sw.WriteLine("PRELINK_PASS_CMD=prelink.bat");
            sw.WriteLine("FILE_VIEW_PARAMETER_FOLDER= \\");
            sw.WriteLine("  " + strComponentName + ".bib \\");
            sw.WriteLine("  " + strComponentName + ".reg \\");
            sw.WriteLine("  " + strComponentName + ".dat \\");
            sw.WriteLine("  " + strComponentName + ".db \\");
            sw.WriteLine("  ProjSysgen.bat ");
            sw.WriteLine("");
			sw.Close();
        }

        private bool Have70Installed()
        {
            bool bRet=false;

            // Installed means only that this current-user key opens; no folder on disk is checked.
            Microsoft.Win32.RegistryKey rk = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(str70Reg);
            if(rk != null)
            {
                bRet=true;
                rk.Close();
            }
            return(bRet);
        }
        private bool Have60Installed()
        {
            WriteToLogFile("Checking CE6.0 Installed");
            bool bRet=false;

            // Same test as Have70Installed, with log lines added.
            Microsoft.Win32.RegistryKey rk = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(str60Reg);
            if(rk != null)
            {
                WriteToLogFile("CE6.0 is Installed");
                bRet=true;
                rk.Close();
            }
            return(bRet);
        }

        private bool HavePB50Installed()
        {
            bool bRet=false;

            Microsoft.Win32.RegistryKey rk = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(str50Reg);
            if(rk != null)
            {
                bRet=true;
                rk.Close();
            }
            return(bRet);
       }


        private bool HavePB42Installed()
        {
            bool bRet=false;

            Microsoft.Win32.RegistryKey rk = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(str42Reg);
            if(rk != null)
            {
                bRet=true;
                rk.Close();
            }
            return(bRet);
        }

        private void OSVersion_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            WriteToLogFile("+ OSVersion SelectedIndexChanged");
            int nIndex=OSVersion.SelectedIndex;
            
            WriteToLogFile("Checking OS Type");
            // Each found version has its own distinct index, so a real selection sets Selected_OS
            // through at most one of these branches.
            if(nIndex==i42Index)
            {
	            WriteToLogFile("OS Version 4.2");
                Selected_OS=OSVer.ver42;
            }
            
            if(nIndex==i50Index)
            {
	            WriteToLogFile("OS Version 5.0");
                Selected_OS=OSVer.ver50;
            }
            
            if(nIndex==i60Index)
            {
	            WriteToLogFile("OS Version 6.0");
                Selected_OS=OSVer.ver60;
            }

            if(nIndex==i70Index)
            {
                WriteToLogFile("OS Version 7.0");
                Selected_OS=OSVer.ver70;
            }
            
            // Rebuilding the list for the new OS drops any entry added with Set Location, but
            // bHavePrivateWinceRoot stays set.
            GetDirs();
            WriteToLogFile("- OSVersion SelectedIndexChanged");
        }

        private void GetDirs()
        {
            WriteToLogFile("+ GetDirs!");
            WriteToLogFile("Clearing PB Workspaces List");
            // Cleared first so entries from another OS never mix in; for 4.2 and 5.0 the list is
            // filled through EnumerateWorkspaceDirs.
            PBWorkspaces.Items.Clear();
            
            switch(Selected_OS)
            {
                case OSVer.ver42:
				WriteToLogFile("CE4.2 ReadRegistryInfo");
                ReadRegistryInfo();
                break;
                
                case OSVer.ver50:
				WriteToLogFile("CE5.0 ReadRegistryInfo");
                ReadRegistryInfo();
                break;
                
                case OSVer.ver60:
                    // 6.0 and 7.0 have one fixed parent, OS Install Dir\3rdParty, which is created
                    // when missing and added as the only, selected entry. If the key is missing
                    // strRoot keeps its earlier value; if the value is missing strRoot becomes
                    // null and the list stays empty.
                    GetOSRoot(str60Reg);
                    if(strRoot != null)
					{
                        strWorkspaceDir=System.IO.Path.Combine(strRoot,"3rdParty");
                        
                        if(false==System.IO.Directory.Exists(strWorkspaceDir))
                        {
                            System.IO.Directory.CreateDirectory(strWorkspaceDir);
                        }
                        
                        int y=PBWorkspaces.Items.Add(strWorkspaceDir);
                        PBWorkspaces.SelectedIndex=y;
                    }
                break;
                
                case OSVer.ver70:
                    
                    GetOSRoot(str70Reg);
                    if(strRoot != null)
					{
                        strWorkspaceDir=System.IO.Path.Combine(strRoot,"3rdParty");
                        if(false==System.IO.Directory.Exists(strWorkspaceDir))
                        {
                            System.IO.Directory.CreateDirectory(strWorkspaceDir);
                        }
                        int y=PBWorkspaces.Items.Add(strWorkspaceDir);
                        PBWorkspaces.SelectedIndex=y;
                    }
                break;
            }
            WriteToLogFile("- GetDirs!");
        }

        private void GetOSRoot(string strRegRoot)
        {
            Microsoft.Win32.RegistryKey rk = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(strRegRoot);
            if (rk != null)
            {
                // GetValue returns null for an absent value, and the cast keeps that null.
                strRoot = (string)rk.GetValue("OS Install Dir");
                rk.Close();
            }
       }
        private void Form1_Load(object sender, System.EventArgs e)
        {
            // GetCommandLineArgs includes the program path first. Any argument equal to -log, in
            // any case, turns on logging before the log file is created.
            foreach(string strArg in System.Environment.GetCommandLineArgs())
            {
                string strArgLower=strArg.ToLower();
                if(strArgLower=="-log")
                {
                    bLoggingOn=true;
                    MessageBox.Show("Logging On!");
                }
            }
            CreateLogFile();
            
            WriteToLogFile("Form Load");
            
            // The state used by the add and build handlers is set up here rather than in the
            // constructor, so arSysgen stays null until Load has run.
            bHaveCLRApp=false;
            bHaveCLRv2App=false;
            arSysgen=new System.Collections.ArrayList();
            bHavePrivateWinceRoot=false;


            // -1 marks a version as not found.
            i42Index=-1;
            i50Index=-1;
            i60Index=-1;
            i70Index=-1;
            
            // Versions are probed from oldest to newest, and each one found becomes the selection,
            // so the newest installed version ends up selected. Setting SelectedIndex also fires
            // OSVersion_SelectedIndexChanged, which already sets Selected_OS and calls GetDirs, so
            // the folders of each found version are read twice.
            WriteToLogFile("Check CE4.2");
            bHavePB42=HavePB42Installed();

            if(bHavePB42)
            {
                WriteToLogFile("CE4.2 Found");
                i42Index=OSVersion.Items.Add("Windows CE 4.2");
                OSVersion.SelectedIndex=i42Index;
                Selected_OS=OSVer.ver42;
	            WriteToLogFile("CE4.2 - Calling GetDirs");
                GetDirs();
            }

            bHavePB50=HavePB50Installed();
            WriteToLogFile("Check CE5.0");
            if(bHavePB50)
            {
                WriteToLogFile("CE5.0 Found");
                i50Index=OSVersion.Items.Add("Windows CE 5.0");
                OSVersion.SelectedIndex=i50Index;
                Selected_OS=OSVer.ver50;

	            WriteToLogFile("CE5.0 - Calling GetDirs");
                GetDirs();
            }

            WriteToLogFile("Checking CE6.0");
            bHavePB60=Have60Installed();
            if(bHavePB60)
            {
                WriteToLogFile("CE6.0 Found");
                i60Index=OSVersion.Items.Add("Windows Embedded CE 6.0");
                OSVersion.SelectedIndex=i60Index;
                Selected_OS=OSVer.ver60;
                WriteToLogFile("CE6.0 - Calling GetDirs");
                GetDirs();
            }

            bHavePB70=Have70Installed();
            if(bHavePB70)
            {
                i70Index=OSVersion.Items.Add("Windows Embedded Compact (CE 7.0)");
                OSVersion.SelectedIndex=i70Index;
                Selected_OS=OSVer.ver70;
                GetDirs();
            }

            // With no key for any version no output paths can be built, so the form reports this
            // and closes.
            if(!bHavePB42 && !bHavePB50 && !bHavePB60 && !bHavePB70)
            {
                MessageBox.Show("CEFileWiz - Cannot find Windows CE 4.2, CE 5.0, CE 6.0, or CE 7");
                // Closed once loading has finished: Mono fails when the form closes inside Load.
                BeginInvoke(new MethodInvoker(Close));
            }
        }


        /*
        ** Purpose: Returns workspace dir and OS Install root. Use to enumerate workspaces
        */
        // Windows CE 4.2 and 5.0 have a workspace directory and an OS install dir
        private void ReadRegistryInfo()
        {
            WriteToLogFile("+ ReadRegistryInfo");
            Microsoft.Win32.RegistryKey rk = null;

            // Windows CE 5.0 - Get Workspace Path and OS Install Dir
            if(Selected_OS==OSVer.ver50)
            {
                WriteToLogFile("CE5.0 in ReadRegistryInfo - Get Registry Key");
                rk = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(str50Reg);
                if (rk != null)
                {
                    WriteToLogFile("CE5.0 ReadRegistryInfo - Registry Key Found");
                    WriteToLogFile("Getting Workspace Directory");
                    // WorkspaceDir is null when the value is absent, which for 5.0 leads to the
                    // message in the else branch.
                    strWorkspaceDir = (string) rk.GetValue("WorkspaceDir");
				
                    if(strWorkspaceDir != null)
                    {
                        WriteToLogFile("Workspace Directory = " + strWorkspaceDir);
                        WriteToLogFile("Getting OS Install Dir");
                        // The default "" keeps strRoot non-null for the length checks. A trailing
                        // backslash is added, so C:\WINCE500 becomes C:\WINCE500\.
                        strRoot = (string) rk.GetValue("OS Install Dir", "");
                        if(strRoot.Length > 0 && strRoot[strRoot.Length-1] != '\\')
                            {
	                            WriteToLogFile("OS Install Directory = " + strRoot);
                                strRoot+='\\';
                            }

                        if((strRoot.Length > 0) && (strWorkspaceDir.Length > 0))
                        {
	                        WriteToLogFile("Workspace Dir and OS Dir both > 0 bytes");
                            // The stored workspace path is rebased onto the OS install dir by
                            // dropping everything up to its first backslash. WorkspaceDir
                            // C:\PBWorkspaces with root D:\WINCE500\ gives
                            // D:\WINCE500\PBWorkspaces. A value without a backslash is left as
                            // read and not enumerated.
                            int nIndex=strWorkspaceDir.IndexOf('\\',0,strWorkspaceDir.Length);
                            if(-1!=nIndex)
                            {
	                            WriteToLogFile("Enumerating Workspace Directories");
                                strWorkspaceDir=strWorkspaceDir.Substring(nIndex+1, strWorkspaceDir.Length-nIndex-1);
                                strWorkspaceDir=strRoot + strWorkspaceDir;
                                EnumerateWorkspaceDirs();
                            }
                        }
                    }
                    else
                    {
                        MessageBox.Show("You need to create a Windows CE 5.0 workspace before using this tool");
                    }
                }
            }

            // 4.2
            if(Selected_OS==OSVer.ver42)
            {
                WriteToLogFile("CE4.2 in ReadRegistryInfo - Get Registry Key");
                rk = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(str42Reg);
                if (rk != null)
                {
                    WriteToLogFile("Found Directory Key");
                    WriteToLogFile("Getting Workspace Directory");
                    strWorkspaceDir = (string) rk.GetValue("WorkspaceDir");
                    if(strWorkspaceDir != null)
                    {
                        WriteToLogFile("Workspace Directory " + strWorkspaceDir);
                        // 4.2 uses WorkspaceDir exactly as stored, with no rebasing.
                        EnumerateWorkspaceDirs();
                    }
                    else
                    {
                       WriteToLogFile("Workspace Directory == null");
                    }
                    
                   
                }
    	     }

            // Only one of the two branches runs for a given Selected_OS, so rk holds at most the
            // one key opened above.
            if(rk != null)
            {
                rk.Close();
            }
            
            WriteToLogFile("- ReadRegistryInfo");
        }

        public bool CheckIsCLRApp(string strItem)
        {
            bool bRetVal=false;

	        // Only names ending in exe or dll, in any case, are opened; every other name returns
	        // false. A file that cannot be opened throws out of this method, because only
	        // EndOfStreamException is caught.
	        string strIt=strItem.ToLower();
            if((strIt.EndsWith("exe") || strIt.EndsWith("dll")))
	        {
                System.IO.FileStream oFS = new System.IO.FileStream(strItem, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                System.IO.BinaryReader oBR = new System.IO.BinaryReader(oFS);

                try
                {
                    // Seek out PE Header
                    oFS.Seek(248, System.IO.SeekOrigin.Begin);
                    // After the seek to byte 248, these 28 reads skip 112 bytes, so nData comes
                    // from offsets 360 to 363. The file counts as a CLR app only when that
                    // little-endian int equals 0x2008.
                    int nDummy=oBR.ReadInt32();
                    nDummy=oBR.ReadInt32();
                    nDummy=oBR.ReadInt32();
                    nDummy=oBR.ReadInt32();
                    nDummy=oBR.ReadInt32();
                    nDummy=oBR.ReadInt32();
                    nDummy=oBR.ReadInt32();
                    nDummy=oBR.ReadInt32();
                    nDummy=oBR.ReadInt32();
                    nDummy=oBR.ReadInt32();
                    nDummy=oBR.ReadInt32();
                    nDummy=oBR.ReadInt32();
                    nDummy=oBR.ReadInt32();
                    nDummy=oBR.ReadInt32();
                    nDummy=oBR.ReadInt32();
                    nDummy=oBR.ReadInt32();
                    nDummy=oBR.ReadInt32();
                    nDummy=oBR.ReadInt32();
                    nDummy=oBR.ReadInt32();
                    nDummy=oBR.ReadInt32();
                    nDummy=oBR.ReadInt32();
                    nDummy=oBR.ReadInt32();
                    nDummy=oBR.ReadInt32();
                    nDummy=oBR.ReadInt32();
                    nDummy=oBR.ReadInt32();
                    nDummy=oBR.ReadInt32();
                    nDummy=oBR.ReadInt32();
                    nDummy=oBR.ReadInt32();
                    int nData=oBR.ReadInt32();
                    nDummy=oBR.ReadInt32();
                    if(nData==0x2008)
                    {
                        bRetVal=true;
                    }
                }
                catch(System.IO.EndOfStreamException)
                {
                    // A file that ends before the CLI header is no CLR app.
                }
                finally
                {
                    // Closing the stream in finally also releases the file when a read runs past
                    // the end.
                    oFS.Close();
                }
            }
            return(bRetVal);
        }
        

        /// <summary>
        /// The list is cleared again only if the folder exists. Each immediate subfolder becomes
        /// one workspace entry, and the first one is selected.
        /// </summary>
        private void EnumerateWorkspaceDirs()
        {
            if(strWorkspaceDir.Length > 0)
            {
                System.IO.DirectoryInfo dRoot = new System.IO.DirectoryInfo(strWorkspaceDir);
                if(dRoot.Exists)
                {
                    // Only immediate subfolders are listed, each by bare name in the order
                    // GetDirectories returns; Generate_Component_Click joins the chosen name back
                    // onto strWorkspaceDir.
                    System.IO.DirectoryInfo [] aWSSubDirs=dRoot.GetDirectories();
                    PBWorkspaces.Items.Clear();
                    foreach(System.IO.DirectoryInfo subdir in aWSSubDirs)
                    {
                        PBWorkspaces.Items.Add(subdir.Name);
                    }
                    if(PBWorkspaces.Items.Count > 0)
                    {
                        PBWorkspaces.SelectedIndex=0;
                    }
                }
            }
        }

        private void button1_Click(object sender, System.EventArgs e)
        {
            // The dialog starts from the current list and replaces arSysgen with its result only
            // on OK; Cancel leaves the list unchanged.
            Sysgens sg=new Sysgens();
            sg.SetSysgens(arSysgen);
            if(System.Windows.Forms.DialogResult.OK==sg.ShowDialog())
            {
                arSysgen=sg.GetSysgens();
            }
        }

        private void listView1_DoubleClick(object sender, System.EventArgs e)
        {
            ShowItemEditDialog();
        }

        private void Platform_Refresh_Click(object sender, System.EventArgs e)
        {
            // Re-reads the folders for the current OS, which removes any Set Location entry from
            // the list.
            GetDirs();
        }

        private void SpecifyLoc_Click(object sender, System.EventArgs e)
        {
            if(DialogResult.OK==openFileDialog2.ShowDialog())
            {
                // The folder holding the chosen .pbxml becomes both strShareFolder and the private
                // root. The component is later built in a subfolder of it, so C:\proj\My.pbxml
                // with name My_App gives C:\proj\My_App.
                string strFile=FixupPath(openFileDialog2.FileName);
                int nIndex=strFile.LastIndexOf(@"\");
                strShareFolder=strFile.Substring(0,nIndex);
                strPrivateWinceRoot=strShareFolder;
                bHavePrivateWinceRoot=true;


                // make things pretty in the list
                nIndex=strShareFolder.LastIndexOf(@"\");
                // The list shows only the last folder name plus (User Added), e.g. proj (User
                // Added). Generate_Component_Click does not read this entry while the private root
                // is set.
                string strUserWizardRoot=strShareFolder.Substring(nIndex+1,strShareFolder.Length-1-nIndex);
                int x=PBWorkspaces.Items.Add(strUserWizardRoot+" (User Added)");
                PBWorkspaces.SelectedIndex=x;
            }
        }

        private void listView1_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Modify is enabled for one or more selected rows, matching the single-row and
            // multi-row paths of ShowItemEditDialog.
            if(listView1.SelectedItems.Count >=1)
            {
                ModifyItems.Enabled=true;
            }
            else
            {
                ModifyItems.Enabled=false;
            }
        }

        private void ModifyItems_Click(object sender, System.EventArgs e)
        {
            ShowItemEditDialog();
        }

        private void ShowItemEditDialog()
        {
            // only bring up a single dialog box for a single selection
            if(listView1.SelectedItems.Count == 1)
            {
                System.Windows.Forms.ListView.SelectedIndexCollection indices=listView1.SelectedIndices;
                EditLocation el=new EditLocation();
                el.bMultipleFiles=false;
                el.bSameLocation=true;
                // csFile pairs the source path with the current location; after OK only the
                // location is read back.
                csFile cfile=new csFile(listView1.Items[indices[0]].SubItems[1].Text, listView1.Items[indices[0]].SubItems[3].Text);
                el.cFile=cfile;
                if(System.Windows.Forms.DialogResult.OK==el.ShowDialog())
                {
                    cfile=el.cFile;
                    listView1.Items[indices[0]].SubItems[3].Text=cfile.GetLocation();
                }
            }
            // Let us bring up a single dialog box answering one question
            // while still changing shortcut/folder items
            else if(listView1.SelectedItems.Count > 1)
            {
                System.Windows.Forms.ListView.SelectedIndexCollection indices=listView1.SelectedIndices;
                int nItems=indices.Count;
                csFile orig_cfile=new csFile(listView1.Items[indices[0]].SubItems[1].Text, listView1.Items[indices[0]].SubItems[3].Text);
                string strLoc=orig_cfile.GetLocation();
                // Becomes false as soon as any selected row's location differs from the first
                // row's, and is passed to the dialog along with the first row's file.
                bool bSameLocation=true;
                for(int x=0; x < nItems; x++)
                {
                    csFile cfile=new csFile(listView1.Items[indices[x]].SubItems[1].Text, listView1.Items[indices[x]].SubItems[3].Text);
                    string strItemLoc=cfile.GetLocation();
                    if(strItemLoc != strLoc)
                    {
                        bSameLocation=false;
                    }
                }
                EditLocation el=new EditLocation();
                el.cFile=orig_cfile;
                el.bSameLocation=bSameLocation;
                el.bMultipleFiles=true;
                
                if(System.Windows.Forms.DialogResult.OK==el.ShowDialog())
                {
                    // On OK the one location returned by the dialog is written to every selected
                    // row, replacing any locations that differed.
                    orig_cfile=el.cFile;
                    for(int x=0; x < nItems;x++)
                    {
			    listView1.Items[indices[x]].SubItems[3].Text=orig_cfile.GetLocation();
                    }
                }
            }
        }

        private void AddFolder_Click(object sender, System.EventArgs e)
        {
            // Needs both an OK from the folder dialog and a Yes to the question; && stops before
            // asking when the folder dialog is cancelled.
            if(System.Windows.Forms.DialogResult.OK==SelectFolderPath.ShowDialog() &&
               System.Windows.Forms.DialogResult.Yes==System.Windows.Forms.MessageBox.Show(this,"Add all files/folders from " + SelectFolderPath.SelectedPath + " to Windows CE ?","Add Files/Folder",System.Windows.Forms.MessageBoxButtons.YesNo,System.Windows.Forms.MessageBoxIcon.Question))
            {
                ProcessDirectory(SelectFolderPath.SelectedPath);
            }
        }

       /// <summary>
       /// Adds the files of the folder first, then recurses into each subfolder, so a whole tree is
       /// added depth first. Each path is normalised before ProcessFile splits it.
       /// </summary>
       public void ProcessDirectory(string targetDirectory) 
       {
            // Process the list of files found in the directory.
            string [] fileEntries = System.IO.Directory.GetFiles(targetDirectory);
            foreach(string fileName in fileEntries)
                ProcessFile(FixupPath(fileName));
	    {
            // Recurse into subdirectories of this directory.
            string [] subdirectoryEntries = System.IO.Directory.GetDirectories(targetDirectory);
            foreach(string subdirectory in subdirectoryEntries)
                ProcessDirectory(subdirectory);
	    }
        }

       public void ProcessFile(string path) 
       {
	    string strPattern=@"\";
	    char [] arrPattern=strPattern.ToCharArray();
	    
	    // Splits on backslashes into at most 255 parts, so C:\Data\Img\a.png gives C:, Data, Img
	    // and a.png.
	    string [] arrString=path.Split(arrPattern, 255);

            System.Console.WriteLine("-----------------------------------");
            System.Console.WriteLine("Processed file '{0}'.", path);
	
            int nIndex=0;
            string strDevicePath=null;
            string strLastEntry=null;
	    foreach(string strSegment in arrString)
	    {
		// The first part, the drive, is skipped. Each later part is appended to the device path
		// only when a newer part arrives, so the last part stays out as the file name. The example
		// gives device path \Data\Img, and C:\a.png gives a null path.
		if(nIndex > 0)
		{
		     if(null != strLastEntry)
		     {
			strDevicePath+=@"\"+strLastEntry;
		     }
	 	    strLastEntry=strSegment;
			     
		}
		nIndex++;
		System.Console.WriteLine("String - "+ strSegment);
	     }

	     System.Console.WriteLine("Output - Path =="+ strDevicePath + "  Filename == "+strLastEntry);
	     // Only a file named exactly Thumbs.db, matched case-sensitively, is skipped.
	     if(strLastEntry != @"Thumbs.db")
		     AddSingleFile(path, strDevicePath);
	     else
		     System.Console.WriteLine("Skipping Thumbs.db");
       }

        private void AddSingleFile(string strFile, string strDevicePath)
        {
            // Does the same work as AddFiles_Click for one file, but uses the device folder from
            // ProcessFile instead of \Windows.
            ListViewItem lvi = new ListViewItem();
            lvi.Text="";
            lvi.SubItems.Add(strFile);
            string strUpper=strFile.ToUpper();

            FileClass fc=new FileClass();
            fc.strAssemblyPath=strFile;
            fc.bIsNet=CheckIsCLRApp(strFile);

            if(fc.bIsNet)
            {
                if(strUpper.EndsWith("DLL"))
                {
                    GetAssemblyName(ref fc);
                    fc.strPublicKey=GetPublicKey(strFile);
                    fc.strFilename=strFile;
                }
                Add_CF_Sysgens_If_Needed(strFile, fc.bIsNet);
            }


            lvi.Tag=fc;

            if(strUpper.EndsWith("EXE") || strUpper.EndsWith("DLL"))
            {
                if(false==fc.bIsNet)
                    lvi.SubItems.Add("MODULES");
                else
                    lvi.SubItems.Add("FILES");
            }
            else
                lvi.SubItems.Add("FILES");

            lvi.SubItems.Add(strDevicePath);
            listView1.Items.Add(lvi);
  
        }

        private void menuItem3_Click(object sender, System.EventArgs e)
        {
            MessageBox.Show("CEFileWiz v3.4, April 17th 2009\nCopyright (C) 2006-2009 Microsoft Corporation\nAuthor: Sam Sample\nE-Mail: sam.sample@mail.example","CEFileWiz");
        }

        private void CreateFolders_Click(object sender, System.EventArgs e)
        {
            // Opens the CreateFolders dialog modally; its result is not read here.
            CreateFolders cf = new CreateFolders();
            cf.ShowDialog();
        }


        #region Log File Helpers
        private void CreateLogFile()
        {
            if(true==bLoggingOn)
            {
                // The log goes to the current working directory and replaces any earlier log
                // there.
                string strCurrentDir=System.IO.Directory.GetCurrentDirectory();
                string strCurFilename=System.IO.Path.Combine(strCurrentDir,"CEFileWiz-Log.txt");
                if(true==System.IO.File.Exists(strCurFilename))
                {
                    System.IO.File.Delete(strCurFilename);
                }
                sw=new System.IO.StreamWriter(strCurFilename);
            }
        }

        private void WriteToLogFile(string strLog)
        {
            if(true==bLoggingOn)
            {
                sw.WriteLine(strLog);
                // Flushing after each line keeps the log complete up to the last call even if the
                // process ends abruptly.
                sw.Flush();
            }
        }

        private void CloseLogFile()
        {
            if(true==bLoggingOn)
            {
                sw.Close();
            }
        }
        #endregion

        private void CreateStandaloneComponent_Click(object sender, System.EventArgs e)
        {
            // Replaces openFileDialog1 with a new single-select dialog, so Add File(s) uses this
            // dialog afterwards.
            openFileDialog1=new OpenFileDialog();
            openFileDialog1.Title="Select Platform Builder Catalog File";
            openFileDialog1.Multiselect=false;
            openFileDialog1.Filter="PB Catalog File|*.pbcxml";

            if(System.Windows.Forms.DialogResult.OK==openFileDialog1.ShowDialog())
            {
                string strFilename=FixupPath(openFileDialog1.FileName);

                // postlink.bat is expected one folder above the catalog's folder. For
                // C:\comp\Catalog\x.pbcxml, strBack is C:\comp\Catalog and strBack2 is C:\comp.
                string strBack=GetParentPath(strFilename);
                string strBack2=GetParentPath(strBack);

                // The Files folder next to postlink.bat receives a copy of every file the batch
                // copies.
                string strPath=System.IO.Path.Combine(strBack2, "Files");

                if(!System.IO.Directory.Exists(strPath))
                {
                    System.IO.Directory.CreateDirectory(strPath);
                }

                string strBatch=System.IO.Path.Combine(strBack2,"postlink.bat");

                if(System.IO.File.Exists(strBatch)==false)
                {
                    MessageBox.Show("Can't find postlink.bat file");
                    return;
                }

                
                CrackAndFixupPostlinkFile(strBack2, strBatch);
            }
        }

        private bool CrackAndFixupPostlinkFile(string ParentPath, string PostlinkPath)
        {
            bool bRet=true;
    
            string strTemp;
            string strTemp2;

            // The rewritten script goes to postlink.bat.new first. Only after both streams close
            // is it swapped in, with the original kept as postlink.bat.old.
            string strDest=PostlinkPath+".new";
            if(System.IO.File.Exists(strDest))
            {
                System.IO.File.Delete(strDest);
            }

            string strFileName;
            System.IO.StreamWriter sw=new StreamWriter(strDest);
            System.IO.StreamReader sr=new StreamReader(PostlinkPath);

            try
            {
                while(false==sr.EndOfStream)
                {
                    strTemp=sr.ReadLine();
                    // Lines are matched case-insensitively after trimming. Any line starting with
                    // copy is rewritten, and every other line passes through unchanged.
                    strTemp2=strTemp.Trim().ToLower();

                    if(strTemp2.StartsWith("copy"))
                    {
                        // Splitting on single spaces makes the last token the destination, and
                        // tokens 1 to n-2 are rejoined as the source, so a quoted source with
                        // spaces survives. copy "C:\My Files\a.exe" "%_FLATRELEASEDIR%" gives
                        // source C:\My Files\a.exe once the quotes are removed.
                        string [] arString=strTemp.Split(new char[]{' '});
                        strFileName=null;
                        for(int x=1; x < arString.Length-1; x++)
                        {
                            if(1 != x)
                                strFileName+=" ";
                            strFileName+=arString[x];
                        }

                        strFileName=RemoveQuotes(strFileName);

                        string strRealFileName=System.IO.Path.GetFileName(strFileName);
                        string strDevice=System.IO.Path.Combine(ParentPath,"Files");
                        strDevice=System.IO.Path.Combine(strDevice,strRealFileName);

                        // An earlier copy in Files is deleted first, because File.Copy without the
                        // overwrite flag fails when the target exists.
                        if(System.IO.File.Exists(strDevice))
                        {
                            System.IO.File.Delete(strDevice);
                        }

                        // The file is copied into Files now, and the new line copies from there to
                        // the original destination token, e.g. copy "C:\comp\Files\a.exe"
                        // "%_FLATRELEASEDIR%".
                        System.IO.File.Copy(strFileName,strDevice);
                        sw.WriteLine("copy \"" + strDevice + "\" " + arString[arString.Length-1]);
                    }
                    else
                    {
                        sw.WriteLine(strTemp);
                    }
                }
            }
            finally
            {
                sw.Close();
                sr.Close();
            }

            System.IO.File.Copy(PostlinkPath, PostlinkPath+".old");
            System.IO.File.Delete(PostlinkPath);
            System.IO.File.Copy(strDest,PostlinkPath);
            System.IO.File.Delete(strDest);
            MessageBox.Show("Done!");
            return(bRet);
        }

        private string RemoveQuotes(string strFile)
        {
            // Strips one quote from each end if present. It expects a non-empty string, because
            // indexing [0] throws on an empty or null string.
            if(strFile[0] == '"')
            {
                strFile=strFile.Substring(1);
            }
            if(strFile.EndsWith("\""))
            {
                strFile=strFile.Substring(0,strFile.Length-1);
            }
            return(strFile);
        }

        /// <summary>
        /// Mono's dialogs and Directory.GetFiles give paths with '/'. Every '/' after the first
        /// character becomes a backslash, so the code finds names after the last backslash; a
        /// leading '/' stays, so the path is still absolute. On Windows the path means the same.
        /// </summary>
        private string FixupPath(string strPath)
        {
            return(strPath.Substring(0,1)+strPath.Substring(1).Replace('/','\\'));
        }

        private string GetParentPath(string Path)
        {
            // Cuts at the last backslash, so C:\a\b.txt gives C:\a; with no backslash it returns
            // null.
            int nIndex=Path.LastIndexOf('\\');
            if(-1!=nIndex)
            {
                return(Path.Substring(0,nIndex));
            }
            return(null);
        }

        private void menuItem4_Click(object sender, System.EventArgs e)
        {
            // Like the standalone command, this replaces openFileDialog1, here with a .pbpxml
            // filter, and Add File(s) uses it afterwards.
            openFileDialog1=new OpenFileDialog();
            openFileDialog1.Title="Select Platform Builder Catalog File";
            openFileDialog1.Multiselect=false;
            openFileDialog1.Filter="PB Subproject File|*.pbpxml";

            if(System.Windows.Forms.DialogResult.OK==openFileDialog1.ShowDialog())
            {
                // The path is used as returned, without FixupPath.
                string strFilename=openFileDialog1.FileName;
                string strBack=System.IO.Path.GetDirectoryName(strFilename);
                System.IO.DirectoryInfo di = new System.IO.DirectoryInfo(strBack);

                // Takes only the files directly in the subproject folder, not its subfolders, and
                // names the component after the .pbpxml file without its extension.
                System.IO.FileInfo [] fi=di.GetFiles();
                strComponentName=System.IO.Path.GetFileNameWithoutExtension(strFilename);

                // Store Selected Platform Name
                strPlatformName=PBWorkspaces.SelectedItem.ToString();
                
                // Built from the selected list entry, which for 6.0 and 7.0 is the full 3rdParty
                // path. SelectedItem must not be null, so a parent folder has to be listed first.
                strShareFolder=strPlatformName+"\\"+strComponentName;
                
                if(false==System.IO.Directory.Exists(strShareFolder))
                {
                    System.IO.Directory.CreateDirectory(strShareFolder);
                }


                foreach(System.IO.FileInfo x in fi)
                {
                   string strSourceFile=System.IO.Path.Combine(strBack, x.Name);
                   string strDestFile=System.IO.Path.Combine(strShareFolder, x.Name);
                   // The overwrite flag is true, so a rerun replaces earlier copies.
                   System.IO.File.Copy(strSourceFile, strDestFile, true);
                }

                string strCatDir=System.IO.Path.Combine(strShareFolder, "Catalog");
                if(System.IO.Directory.Exists(strCatDir)==false)
                {
                    System.IO.Directory.CreateDirectory(strCatDir);
                }
                
                // CreatePBCXMLFile uses the strShareFolder and strComponentName set above. Its
                // Project element names a .pbpxml of the same stem, which the copy loop has just
                // placed in that folder.
                CreatePBCXMLFile();
                System.Windows.Forms.MessageBox.Show("Done!");
            }
        }
    }
}
