/*
 * Tests of the Edit Location dialog as reached through ModifyItems_Click. They check the list's
 * location column and the .dat that the build writes from it.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace CEFileWiz.Tests
{
    public class EditLocationTests
    {
        static string Location(Ui ui, int x)
        {
            // Sub-item 3 is the location column: after the name come the stored path, the section
            // and the location.
            return ui.List.Items[x].SubItems[3].Text;
        }

        [Fact]
        public void OneItemGetsTheTypedLocation_AndTheDatPlacesIt()
        {
            using(Ui ui = new Ui("6.00"))
            {
                ui.Click("AddFiles_Click", Ui.Open(ui.File("a.txt", "a")));
                ui.List.Items[0].Selected = true;
                ui.Click("ModifyItems_Click", Ui.Type("OK", @"\Program Files\App"));
                Assert.Equal(@"\Program Files\App", Location(ui, 0));

                ui.Build("Comp");
                // Each level of \Program Files\App gets its own Directory line, parent first,
                // followed by the file line with its \windows source. The final empty string comes
                // from the trailing newline.
                Assert.Equal(new[] {
                    @"root:-Directory(""\""):-Directory(""Program Files"")",
                    @"Directory(""\Program Files""):-Directory(""App"")",
                    @"Directory(""\Program Files\App""):-File(""a.txt"",""\windows\a.txt"")",
                    "" }, File.ReadAllLines(Path.Combine(ui.ThirdParty, "Comp", "Comp.dat")));
            }
        }

        [Fact]
        public void SeveralItemsWithDifferentLocationsStartEmpty_AndAllGetTheNewOne_CancelChangesNothing()
        {
            using(Ui ui = new Ui("6.00"))
            {
                ui.Form.ProcessFile(@"C:\data\a.txt");
                ui.Form.ProcessFile(@"C:\other\b.txt");
                ui.List.Items[0].Selected = true;
                ui.List.Items[1].Selected = true;

                ui.Click("ModifyItems_Click", Ui.Type("Cancel", @"\Nowhere"));
                // Files from C:\data and C:\other start at \data and \other, and Cancel keeps them
                // there.
                Assert.Equal(new[] { @"\data", @"\other" }, new[] { Location(ui, 0), Location(ui, 1) });

                string strStart = null;
                ui.Click("ModifyItems_Click", f => { strStart = Ui.Find<TextBox>(f).Text; Ui.Type("OK", @"\Apps")(f); });
                // Differing locations leave the box empty, and OK then gives both items the typed
                // \Apps.
                Assert.Equal("", strStart);
                Assert.Equal(new[] { @"\Apps", @"\Apps" }, new[] { Location(ui, 0), Location(ui, 1) });
            }
        }
    }
}
