/*
 * Checks what loading Form1 does with the registered Platform Builder versions: which OS entry it
 * selects, what the workspace combo lists, and what happens when none are registered. Ui's
 * constructor runs the load, so each assertion reads state right after construction.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace CEFileWiz.Tests
{
    public class StartTests
    {
        [Fact]
        public void OnlyCE60SelectsIt_With3rdPartyAsParentFolder()
        {
            using(Ui ui = new Ui("6.00"))
            {
                Assert.Equal("Windows Embedded CE 6.0", ui.Get<ComboBox>("OSVersion").SelectedItem);
                // With CE 6.0 selected, the single workspace entry is the full 3rdParty path, and
                // the folder exists afterwards.
                Assert.Equal(new object[] { ui.ThirdParty }, ui.Get<ComboBox>("PBWorkspaces").Items.Cast<object>());
                Assert.True(Directory.Exists(ui.ThirdParty));
                Assert.Empty(ui.Shown);
            }
        }

        [Fact]
        public void ChoosingCE50ListsItsWorkspaces()
        {
            using(Ui ui = new Ui("6.00", "5.00"))
            {
                // The folder is created after the load, so it appears only because selecting CE
                // 5.0 lists workspaces again.
                Directory.CreateDirectory(Path.Combine(ui.Root, "WINCE500", "PBWorkspaces", "MyWorkspace"));
                ComboBox os = ui.Get<ComboBox>("OSVersion");
                os.SelectedItem = "Windows CE 5.0";
                Assert.Equal(new object[] { "MyWorkspace" }, ui.Get<ComboBox>("PBWorkspaces").Items.Cast<object>());
            }
        }

        [Fact]
        public void NothingRegisteredShowsCannotFindAndCloses()
        {
            // With no versions, the registry key stays deleted and the Platform Builder setup is
            // skipped.
            using(Ui ui = new Ui())
            {
                Assert.Equal(new[] { "CEFileWiz - Cannot find Windows CE 4.2, CE 5.0, CE 6.0, or CE 7" }, ui.Shown);
                Assert.False(ui.Form.Visible);
            }
        }
    }
}
