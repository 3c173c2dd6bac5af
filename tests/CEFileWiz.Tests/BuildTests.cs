/*
 * End-to-end tests of the component build for each supported Platform Builder version. Each test
 * constructs Ui with one or more version strings, adds files and calls Build with a component
 * name. It then reads back the generated files and the messages in ui.Shown, checking their exact
 * text. Every test works inside its own using block.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace CEFileWiz.Tests
{
    public class BuildTests
    {
        [Fact]
        public void CE60WritesTheComponent()
        {
            using(Ui ui = new Ui("6.00"))
            {
                string strExe = ui.Native("app.exe");
                string strText = ui.File("my notes.txt", "notes");
                string strDll = ui.Managed("BuildV2.dll", "v2.0.50727");
                ui.Click("AddFiles_Click", Ui.Open(strExe, strText, strDll));
                ui.List.Items[0].Checked = true;
                ui.List.Items[1].Checked = true;
                // The name "My Comp" becomes the folder and file stem My_Comp. The SYSGEN variable
                // checked below is that stem in upper case followed by _SYSGEN, giving
                // MY_COMP_SYSGEN.
                ui.Build("My Comp", Ui.Type("OK", "Acme", "ac"));
                Assert.Equal(new[] { "Vendor Information", "Done!" }, ui.Shown);

                string strDir = Path.Combine(ui.ThirdParty, "My_Comp");
                // The ordinal sort puts the upper-case My_Comp names before the lower-case ones.
                // Only the two checked items, app.exe and my notes.txt, get a .lnk file; the
                // unchecked dll gets none.
                Assert.Equal(new[] { "My_Comp.bib", "My_Comp.dat", "My_Comp.db", "My_Comp.pbpxml", "My_Comp.reg", "app.lnk", "makefile",
                                     "my notes.lnk", "postlink.bat", "prelink.bat", "projsysgen.bat", "readme.txt", "sources" },
                             Directory.GetFiles(strDir).Select(Path.GetFileName).OrderBy(s => s, StringComparer.Ordinal));
                Func<string, string> read = name => File.ReadAllText(Path.Combine(strDir, name));

                string strBib = read("My_Comp.bib");
                int nFiles = strBib.IndexOf("\nFILES");
                int nExe = strBib.IndexOf("\napp.exe    $(_FLATRELEASEDIR)\\app.exe            NK\n");
                // The exe must sit in the MODULES section, after the MODULES header and before
                // FILES. The text file, its .lnk and the dll must follow FILES.
                Assert.InRange(nExe, strBib.IndexOf("\nMODULES\n") + 1, nFiles);
                Assert.Contains("\n\"my notes.txt\"    \"$(_FLATRELEASEDIR)\\my notes.txt\"            NK\n" +
                                "\"my notes.lnk\"    \"$(_FLATRELEASEDIR)\\my notes.lnk\"            NK\n" +
                                "GAC_BuildV2_v1_2_3_4_cneutral_1.dll    $(_FLATRELEASEDIR)\\BuildV2.dll            NK\n", strBib.Substring(nFiles));

                Assert.Equal(@"16#\Windows\app.exe", read("app.lnk"));
                // Every item kept the default \Windows location here, and the .dat is expected to
                // be empty.
                Assert.Equal("", read("My_Comp.dat"));

                string strToken = Ui.Token(strDll);
                string strValue = "\"BuildV2, Version=1.2.3.4, Culture=neutral, PublicKeyToken=" + strToken +
                                  "\"=multi_sz:\"\\\\Windows\\\\GAC_BuildV2_v1_2_3_4_cneutral_1.dll\",\"BuildV2.dll\"\n";
                // The same assembly value line is expected under both the Global and the ROM
                // installer keys, with Global first.
                Assert.Contains("Assemblies\\Global]\n" + strValue + "[HKEY_LOCAL_MACHINE\\SOFTWARE\\Microsoft\\.NETCompactFramework\\Installer\\Assemblies\\ROM]\n" + strValue, read("My_Comp.reg"));

                string strPostlink = read("postlink.bat");
                // Each source file and both generated .lnk files must get a copy line into the
                // flat release folder.
                foreach(string strFile in new[] { Ui.Stored(strExe), Ui.Stored(strText), Ui.Stored(strDll), strDir + "\\app.lnk", strDir + "\\my notes.lnk" })
                    Assert.Contains("copy \"" + strFile + "\" \"%_FLATRELEASEDIR%\"", strPostlink);

                string strCatalog = File.ReadAllText(Path.Combine(strDir, "Catalog", "My_Comp.pbcxml"));
                Assert.Contains("<Title>My_Comp</Title>", strCatalog);
                // The catalog sets the variable under which projsysgen.bat applies the extra SYSGENs.
                Assert.Contains("<SysgenVariable>MY_COMP_SYSGEN</SysgenVariable>", strCatalog);
                // The v2.0 runtime of BuildV2.dll is what brings SYSGEN_DOTNETV2 into
                // projsysgen.bat. That setting is skipped when MY_COMP_SYSGEN is empty.
                Assert.Contains("if \"%MY_COMP_SYSGEN%\"==\"\" goto NoSettings\n  set SYSGEN_DOTNETV2=1\n", read("projsysgen.bat"));
            }
        }

        [Fact]
        public void CE70BuildsInItsOwn3rdParty()
        {
            using(Ui ui = new Ui("6.00", "7.00"))
            {
                ui.Form.ProcessFile(@"C:\data\a.txt");
                ui.Build("Comp");
                // With both 6.00 and 7.00 registered, the catalog must land under
                // WINCE700\3rdParty, not under the 6.00 install folder.
                Assert.True(File.Exists(Path.Combine(ui.Root, "WINCE700", "3rdParty", "Comp", "Catalog", "Comp.pbcxml")));
                Assert.Equal(new[] { "Vendor Information", "Done!" }, ui.Shown);
            }
        }

        /// <summary>Registers the version, makes workspace MyWs and refreshes, which selects it.</summary>
        static Ui WithWorkspace(string strVersion, string strInstallDir, out string strDir)
        {
            Ui ui = new Ui(strVersion);
            // The workspace folder is made after construction, so the refresh is what makes it
            // appear and get selected.
            Directory.CreateDirectory(Path.Combine(ui.Root, strInstallDir, "PBWorkspaces", "MyWs"));
            ui.Click("Platform_Refresh_Click");
            Assert.Equal("MyWs", ui.Get<ComboBox>("PBWorkspaces").SelectedItem);
            // Returns, through strDir, the folder that the build of component Comp is expected to
            // write.
            strDir = Path.Combine(ui.Root, strInstallDir, "PBWorkspaces", "MyWs", "Comp");
            return ui;
        }

        [Fact]
        public void CE50WritesACecAndItsPostlink()
        {
            string strDir;
            using(Ui ui = WithWorkspace("5.00", "WINCE500", out strDir))
            {
                string strText = Ui.Stored(ui.File("a.txt", "a"));
                ui.Form.ProcessFile(strText);
                ui.Build("Comp");
                // Only Done! is shown: the Vendor Information dialog of the 6.00 and 7.00 builds
                // does not appear for 5.00.
                Assert.Equal(new[] { "Done!" }, ui.Shown);
                Assert.Contains("\t\t\tFeatureVariable( \"COMP_SYSGEN\", \"1\" )", File.ReadAllText(Path.Combine(strDir, "Comp.cec")));
                // ReadAllLines makes this check exact. The postlink holds the header echo, then
                // one echo line and one copy line for the single file.
                Assert.Equal(new[] { "echo Executing Postlink.bat",
                                     "echo copying \"" + strText + "\" to \"%_FLATRELEASEDIR%\"",
                                     "copy \"" + strText + "\" \"%_FLATRELEASEDIR%\"" }, File.ReadAllLines(Path.Combine(strDir, "postlink.bat")));
            }
        }

        [Fact]
        public void CE42WritesACecWithSysgensAndCopiesAndItsBat()
        {
            string strDir;
            using(Ui ui = WithWorkspace("4.21", "WINCE421", out strDir))
            {
                string strDll = ui.Managed("Build42.dll", "v1.1.4322");
                ui.Click("AddFiles_Click", Ui.Open(strDll));
                ui.Build("Comp");
                Assert.Equal(new[] { "Done!" }, ui.Shown);
                string strCec = File.ReadAllText(Path.Combine(strDir, "Comp.cec"));
                // A v1.1 assembly adds these three SYSGENs, written as Variable lines in the .cec.
                Assert.Contains("            Variable( \"SYSGEN_DOTNET\", \"1\" )\n            Variable( \"SYSGEN_DOTNET_SUPPORT\", \"1\" )\n" +
                                "            Variable( \"SYSGEN_VS_SD_AUTH\", \"1\" )\n", strCec);
                // For 4.21 the file copy is expected as a #COPY action inside the .cec.
                Assert.Contains("Action ( '#COPY(\"" + Ui.Stored(strDll) + "\", \"$(_FLATRELEASEDIR)\")' )", strCec);
                // Comp.bat must append Comp.dat onto project.dat with a binary copy.
                Assert.Contains("copy /b project.dat+Comp.dat project.dat", File.ReadAllText(Path.Combine(strDir, "Comp.bat")));
            }
        }

        [Fact]
        public void AnEmptyListAsks_NoAnEmptyNameOrNoWorkspaceEndsInMakeSure()
        {
            using(Ui ui = new Ui("5.00", "6.00"))
            {
                string strMakeSure = "Make sure you have selected at least one file, you have an output folder and component name";
                ui.Build("Comp", Ui.Press("No"));
                // Answering No to the empty-project question falls through to the make-sure
                // message and writes nothing.
                Assert.Equal(new[] { "Do you want to create an empty project?", strMakeSure }, ui.Shown);
                Assert.Empty(Directory.GetFileSystemEntries(ui.ThirdParty));

                ui.Build("Comp", Ui.Press("Yes"));
                // Answering Yes builds with no items, which yields an empty .dat.
                Assert.Equal("", File.ReadAllText(Path.Combine(ui.ThirdParty, "Comp", "Comp.dat")));

                ui.Form.ProcessFile(@"C:\data\a.txt");
                // With a file listed, an empty name skips the empty-project question and goes
                // straight to the make-sure message.
                ui.Build("");
                Assert.Equal(new[] { strMakeSure }, ui.Shown);

                // CE 5.0 has no workspace yet, so there is no parent folder to pick.
                ui.Get<ComboBox>("OSVersion").SelectedItem = "Windows CE 5.0";
                ui.Build("Comp");
                Assert.Equal(new[] { strMakeSure }, ui.Shown);
            }
        }

        [Fact]
        public void SetLocationBuildsInTheChosenPbxmlsFolder()
        {
            using(Ui ui = new Ui("6.00"))
            {
                Directory.CreateDirectory(Path.Combine(ui.Root, "ws"));
                string strPbxml = ui.File(Path.Combine("ws", "My.pbxml"), "<x/>");
                ui.Click("SpecifyLoc_Click", Ui.Open(strPbxml));
                // Picking a .pbxml adds its folder to the workspace list, tagged (User Added), and
                // selects it.
                Assert.Equal("ws (User Added)", ui.Get<ComboBox>("PBWorkspaces").SelectedItem);

                ui.Form.ProcessFile(@"C:\data\a.txt");
                ui.Build("Comp");
                Assert.True(File.Exists(Path.Combine(ui.Root, "ws", "Comp", "Comp.bib")));

                // A second Build writes to the same folder again.
                File.Delete(Path.Combine(ui.Root, "ws", "Comp", "Comp.bib"));
                ui.Build("Comp");
                Assert.True(File.Exists(Path.Combine(ui.Root, "ws", "Comp", "Comp.bib")));
                // The second build must not nest a Comp folder inside Comp.
                Assert.False(Directory.Exists(Path.Combine(ui.Root, "ws", "Comp", "Comp")));
            }
        }
    }
}
