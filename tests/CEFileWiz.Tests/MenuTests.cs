/*
 * Drives Form1's menu handlers through Ui and checks the dialogs they show and the files they
 * write under the temp 3rdParty folder. Each test starts a fresh Ui with CE 6.0 registered,
 * invokes one handler with its dialog answers queued in order, then asserts on Ui.Shown and on
 * disk. The standalone-component test first runs Build, which produces the postlink.bat and
 * catalog that the handler reads.
 */
using System;
using System.IO;
using System.Linq;
using Xunit;

namespace CEFileWiz.Tests
{
    public class MenuTests
    {
        [Fact]
        public void CreateStandaloneComponentCopiesFromItsFilesFolder()
        {
            using(Ui ui = new Ui("6.00"))
            {
                string strExe = ui.Native("app.exe");
                // The file dialog is answered with two paths: a native image and a text file.
                ui.Click("AddFiles_Click", Ui.Open(strExe, ui.File("a.txt", "a")));
                ui.List.Items[0].Checked = true;
                // Build writes postlink.bat under 3rdParty/Comp, and its text is kept here to
                // compare with the .old backup.
                ui.Build("Comp");
                string strDir = Path.Combine(ui.ThirdParty, "Comp");
                string strOld = File.ReadAllText(Path.Combine(strDir, "postlink.bat"));

                ui.Click("CreateStandaloneComponent_Click", Ui.Open(Path.Combine(ui.ThirdParty, "Comp", "Catalog", "Comp.pbcxml")));
                // Only two dialogs appear: the catalog picker's title and the completion message.
                Assert.Equal(new[] { "Select Platform Builder Catalog File", "Done!" }, ui.Shown);
                Assert.Equal(strOld, File.ReadAllText(Path.Combine(strDir, "postlink.bat.old")));
                string[] copies = File.ReadAllLines(Path.Combine(strDir, "postlink.bat")).Where(l => l.StartsWith("copy")).ToArray();
                // Six copy lines are expected, each pointing into the component's Files folder
                // using the stored path form, with the leading '/' kept and later separators
                // turned into backslashes.
                Assert.Equal(6, copies.Length);
                Assert.All(copies, l => Assert.StartsWith("copy \"" + Ui.Stored(ui.ThirdParty) + @"\Comp/Files/", l));
                // The Files folder holds both added files plus app.lnk, and ordinal sorting keeps
                // the comparison independent of culture.
                Assert.Equal(new[] { "a.txt", "app.exe", "app.lnk" }, Directory.GetFiles(Path.Combine(strDir, "Files")).Select(Path.GetFileName).OrderBy(s => s, StringComparer.Ordinal));
                Assert.Equal("a", File.ReadAllText(Path.Combine(strDir, "Files", "a.txt")));
            }
        }

        [Fact]
        public void CreateStandaloneComponentWithoutPostlinkSaysSo()
        {
            using(Ui ui = new Ui("6.00"))
            {
                // Only the Catalog folder exists and no postlink.bat is written, so the handler
                // reports that it is missing.
                Directory.CreateDirectory(Path.Combine(ui.Root, "Comp", "Catalog"));
                ui.Click("CreateStandaloneComponent_Click", Ui.Open(ui.File(@"Comp/Catalog/Comp.pbcxml", "<x/>")));
                Assert.Equal(new[] { "Select Platform Builder Catalog File", "Can't find postlink.bat file" }, ui.Shown);
            }
        }

        [Fact]
        public void ConvertSubprojectCopiesItsFilesInto3rdPartyWithACatalog()
        {
            using(Ui ui = new Ui("6.00"))
            {
                Directory.CreateDirectory(Path.Combine(ui.Root, "sub"));
                ui.File("sub/a.txt", "a");
                ui.File("sub/b.txt", "b");
                // No answer is queued for the Vendor Information dialog, so Ui closes it with
                // Cancel.
                ui.Click("menuItem4_Click", Ui.Open(ui.File("sub/Sub.pbpxml", "<PBProject/>")));
                Assert.Equal(new[] { "Select Platform Builder Catalog File", "Vendor Information", "Done!" }, ui.Shown);
                // The destination folder takes the project file's name without its extension, so
                // Sub.pbpxml becomes Sub.
                string strDir = Path.Combine(ui.ThirdParty, "Sub");
                Assert.Equal(new[] { "Sub.pbpxml", "a.txt", "b.txt" }, Directory.GetFiles(strDir).Select(Path.GetFileName).OrderBy(s => s, StringComparer.Ordinal));
                Assert.Equal("b", File.ReadAllText(Path.Combine(strDir, "b.txt")));
                Assert.Contains("<Title>Sub</Title>", File.ReadAllText(Path.Combine(strDir, "Catalog", "Sub.pbcxml")));
            }
        }

        [Fact]
        public void AboutShowsTheVersion_ExitCloses()
        {
            using(Ui ui = new Ui("6.00"))
            {
                ui.Click("menuItem3_Click");
                Assert.StartsWith("CEFileWiz v3.4", Assert.Single(ui.Shown));
                // Exit is checked through the form's visibility.
                ui.Click("FileExit_Click");
                Assert.False(ui.Form.Visible);
            }
        }
    }
}
