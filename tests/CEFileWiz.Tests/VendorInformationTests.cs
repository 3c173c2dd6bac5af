/*
 * Checks that the Vendor Information dialog shown during Build sets the vendor name and the Id
 * prefix in the generated catalog.
 */
using System.IO;
using Xunit;

namespace CEFileWiz.Tests
{
    public class VendorInformationTests
    {
        static string Catalog(Ui ui)
        {
            return File.ReadAllText(Path.Combine(ui.ThirdParty, "Comp", "Catalog", "Comp.pbcxml"));
        }

        [Fact]
        public void TheTypedVendorNamesTheCatalog_CancelGivesTheDefault()
        {
            using(Ui ui = new Ui("6.00"))
            {
                // The two texts fill the boxes in tab order, and the Id uses the second one
                // uppercased, so acme becomes ACME.
                ui.Build("Comp", Ui.Press("Yes"), Ui.Type("OK", "Acme Devices", "acme"));
                Assert.Equal(new[] { "Do you want to create an empty project?", "Vendor Information", "Done!" }, ui.Shown);
                Assert.Contains("<Vendor>Acme Devices</Vendor>", Catalog(ui));
                Assert.Contains("Id=\"FileInformation:ACME:Comp\"", Catalog(ui));

                // The second build overwrites the same catalog, and cancelling the dialog gives
                // Vendor with the Id prefix VE.
                ui.Build("Comp", Ui.Press("Yes"), Ui.Press("Cancel"));
                Assert.Contains("<Vendor>Vendor</Vendor>", Catalog(ui));
                Assert.Contains("Id=\"FileInformation:VE:Comp\"", Catalog(ui));
            }
        }
    }
}
