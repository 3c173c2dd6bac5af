/*
 * Tests of how files get into the main list, through AddFiles_Click, AddFolder_Click and
 * ProcessFile, and how DeleteFile_Click takes them out. Rows are compared through Row. Managed
 * files are checked through the FileClass in each item's Tag and through the arSysgen list they
 * add to.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace CEFileWiz.Tests
{
    public class ListTests
    {
        static string[] Row(ListViewItem lvi)
        {
            // Drops the first column and returns the stored path, section and location, in that
            // order.
            return lvi.SubItems.Cast<ListViewItem.ListViewSubItem>().Skip(1).Select(s => s.Text).ToArray();
        }

        [Fact]
        public void AddFilesSortsModulesFromFiles_NamesStrongNamedDlls_AndAddsEachRuntimesSysgensOnce()
        {
            using(Ui ui = new Ui("6.00"))
            {
                string strExe = ui.Native("app.exe");
                string strText = ui.File("notes.txt", "notes");
                string strV2a = ui.Managed("AddV2a.dll", "v2.0.50727");
                string strV2b = ui.Managed("AddV2b.dll", "v2.0.50727");
                string strV1 = ui.Managed("AddV1.dll", "v1.1.4322");
                ui.Click("AddFiles_Click", Ui.Open(strExe, strText, strV2a, strV2b, strV1));

                // Only the exe goes to MODULES; the text file and all three dlls go to FILES.
                // Every item starts at \Windows.
                Assert.Equal(new[] {
                    new[] { Ui.Stored(strExe), "MODULES", @"\Windows" },
                    new[] { Ui.Stored(strText), "FILES", @"\Windows" },
                    new[] { Ui.Stored(strV2a), "FILES", @"\Windows" },
                    new[] { Ui.Stored(strV2b), "FILES", @"\Windows" },
                    new[] { Ui.Stored(strV1), "FILES", @"\Windows" } }, ui.List.Items.Cast<ListViewItem>().Select(Row));

                FileClass fc = (FileClass)ui.List.Items[2].Tag;
                Assert.Equal("GAC_AddV2a_v1_2_3_4_cneutral_1.dll", fc.strFullAssemblyName);
                Assert.Equal(Ui.Token(strV2a), fc.strPublicKey);
                // A native exe gets no assembly name, unlike the strong-named dll at index 2.
                Assert.Null(((FileClass)ui.List.Items[0].Tag).strFullAssemblyName);

                // The two v2.0 dlls add the v2 pair once, not twice. The v1.1 dll adds its three
                // after them, in order of first appearance.
                Assert.Equal(new[] { "SYSGEN_DOTNETV2", "SYSGEN_DOTNETV2_SUPPORT", "SYSGEN_DOTNET", "SYSGEN_DOTNET_SUPPORT", "SYSGEN_VS_SD_AUTH" },
                             ui.Get<ArrayList>("arSysgen").Cast<csSysgens>().Select(sg => sg.getSysgen()));
            }
        }

        [Fact]
        public void AddFolderPlacesEachFileUnderItsFolders_ThumbsDbIsSkipped()
        {
            using(Ui ui = new Ui("6.00"))
            {
                Directory.CreateDirectory(Path.Combine(ui.Root, "tree", "sub"));
                string strA = ui.File("tree/a.txt", "a");
                ui.File("tree/Thumbs.db", "t");
                string strB = ui.File("tree/sub/b.txt", "b");
                string strTree = Path.Combine(ui.Root, "tree");
                ui.Get<FolderBrowserDialog>("SelectFolderPath").SelectedPath = strTree;
                // The folder browser is answered OK and then the confirmation is answered Yes; the
                // confirmation's text is the second message in ui.Shown.
                ui.Click("AddFolder_Click", Ui.Press("OK"), Ui.Press("Yes"));
                Assert.Equal("Add all files/folders from " + strTree + " to Windows CE ?", ui.Shown[1]);

                // The first folder stands where Windows has the drive: C:\data\a.txt goes to \data.
                strTree = Ui.Stored(strTree);
                strTree = strTree.Substring(strTree.IndexOf('\\'));
                // Thumbs.db is absent from the expected rows, and b.txt gets its sub-folder
                // appended to the tree's location.
                Assert.Equal(new[] { new[] { Ui.Stored(strA), "FILES", strTree }, new[] { Ui.Stored(strB), "FILES", strTree + @"\sub" } },
                             ui.List.Items.Cast<ListViewItem>().Select(Row));
            }
        }

        [Fact]
        public void DeleteRemovesOnlyASingleSelectedItem()
        {
            using(Ui ui = new Ui("6.00"))
            {
                ui.Form.ProcessFile(@"C:\data\a.txt");
                ui.Form.ProcessFile(@"C:\data\b.txt");
                ui.Form.ProcessFile(@"C:\data\c.txt");
                ui.List.Items[0].Selected = true;
                ui.List.Items[1].Selected = true;
                ui.Click("DeleteFile_Click");
                // With two items selected, Delete removes nothing.
                Assert.Equal(3, ui.List.Items.Count);

                ui.List.Items[0].Selected = false;
                ui.Click("DeleteFile_Click");
                // With only b.txt selected, Delete removes it and keeps a and c in order.
                Assert.Equal(new[] { @"C:\data\a.txt", @"C:\data\c.txt" }, ui.List.Items.Cast<ListViewItem>().Select(i => i.SubItems[1].Text));
            }
        }
    }
}
