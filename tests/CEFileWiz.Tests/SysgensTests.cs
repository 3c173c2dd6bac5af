/*
 * Tests the sysgen editor opened by button1_Click, which edits the form's arSysgen list of
 * csSysgens entries. WithRuntimeEntry seeds one entry directly and adds two through the dialogs,
 * so each test starts with three entries. Sysgens flattens the list to name=value strings for
 * comparison.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace CEFileWiz.Tests
{
    public class SysgensTests
    {
        /// <summary>
        /// Returns a dialog answer that ticks each named item in the picker's CheckedListBox and
        /// presses OK.
        /// </summary>
        static Action<Form> Tick(params string[] names)
        {
            return f =>
            {
                CheckedListBox list = Ui.Find<CheckedListBox>(f);
                foreach(string name in names)
                    list.SetItemChecked(list.Items.IndexOf(name), true);
                Ui.Press(f, "OK");
            };
        }

        static string[] Sysgens(Ui ui)
        {
            return ui.Get<ArrayList>("arSysgen").Cast<csSysgens>().Select(sg => sg.getSysgen() + "=" + sg.getValue()).ToArray();
        }

        static Ui WithRuntimeEntry()
        {
            Ui ui = new Ui("6.00");
            ui.Get<ArrayList>("arSysgen").Add(new csSysgens("SYSGEN_DOTNETV2", "1"));
            // The answers run in order: Add in the editor, ticks in the picker, then OK in the
            // editor.
            ui.Click("button1_Click", Ui.Press("Add"), Tick("SYSGEN_ATL", "SYSGEN_CMD"), Ui.Press("OK"));
            return ui;
        }

        [Fact]
        public void OkAddsTheTickedNames_AndBuildSetsThemInProjSysgen()
        {
            using(Ui ui = WithRuntimeEntry())
            {
                // Ticked names get the value 1 and are appended after the seeded entry.
                string[] expected = { "SYSGEN_DOTNETV2=1", "SYSGEN_ATL=1", "SYSGEN_CMD=1" };
                Assert.Equal(expected, Sysgens(ui));
                // Yes answers the empty-project question, and Build writes every entry as an
                // indented set line in list order.
                ui.Build("Comp", Ui.Press("Yes"));
                string[] lines = File.ReadAllLines(Path.Combine(ui.ThirdParty, "Comp", "projsysgen.bat"));
                Assert.Equal(expected.Select(s => "  set " + s), lines.Where(l => l.Contains(" set ")));
            }
        }

        [Fact]
        public void DeleteRemovesTheSelectedEntry_CancelKeepsTheList()
        {
            using(Ui ui = WithRuntimeEntry())
            {
                // Row 1 is SYSGEN_ATL, and OK commits its removal.
                ui.Click("button1_Click", f => { Ui.Find<ListView>(f).Items[1].Selected = true; Ui.Press(f, "Delete"); Ui.Press(f, "OK"); });
                Assert.Equal(new[] { "SYSGEN_DOTNETV2=1", "SYSGEN_CMD=1" }, Sysgens(ui));

                // A delete followed by an add, then Cancel, leaves the list as it was.
                ui.Click("button1_Click", f => { Ui.Find<ListView>(f).Items[0].Selected = true; Ui.Press(f, "Delete"); Ui.Press(f, "Add"); }, Tick("SYSGEN_ATL"), Ui.Press("Cancel"));
                Assert.Equal(new[] { "SYSGEN_DOTNETV2=1", "SYSGEN_CMD=1" }, Sysgens(ui));
            }
        }
    }
}
