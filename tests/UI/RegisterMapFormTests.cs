using System.Windows.Forms;
using Miratia.WISCE.Common.Transports;
using Miratia.WISCE.Core;
using Miratia.WISCE.Entities;
using Miratia.WISCE.Tests.Core;
using Miratia.WISCE.UI.Views;
using Miratia.WISCE.UI.Views.Registers;
using Miratia.WISCE.UI.WISCE.Commands;
using Xunit;
using static Miratia.WISCE.Tests.Program.MainWindowTests;

namespace Miratia.WISCE.Tests.UI
{
    public class RegisterMapFormTests
    {
        [Fact]
        public void TheMapHasTheDefinitionsBitWidthAndGotoAndFindNameABadInput()
        {
            ITransportDevice chip;
            DataRegion region = SystemTests.Region(out chip);
            // the device file's registers are 16 bits wide; the grid's address and register columns
            Assert.Equal(16, region.BitWidth);
            SourceGrid.Cells.Values.WISCEValue clock = new SourceGrid.Cells.Values.WISCEValue(region.GetElement(256u), new System.Drawing.Point(0, 1));
            Assert.Equal("100h", new SourceGrid.Cells.Editors.WISCEEditor(SourceGrid.Cells.Models.WISCEModel.ModelType.Address).ValueToDisplayString(clock));
            Assert.Equal("R256 Clock", new SourceGrid.Cells.Editors.WISCEEditor(SourceGrid.Cells.Models.WISCEModel.ModelType.Field).ValueToDisplayString(clock));

            AppEntity app = AppEntity.DefaultNoDetection;
            Entity previous = app.CurrentEntity;
            app.CurrentEntity = DeviceEntity.Create(null, region);
            try
            {
                using (RegisterMapGotoForm form = new RegisterMapGotoForm(app))
                {
                    form.Show();
                    TextBox address = Field<TextBox>(form, "tbAddress");
                    address.Text = "zz";
                    Field<Button>(form, "btnGoto").PerformClick();
                    Assert.Equal("No register at address \"zz\"", Field<ErrorProvider>(form, "errorProvider").GetError(address));
                    address.Text = "100h";
                    Field<Button>(form, "btnGoto").PerformClick();
                    Assert.Equal("", Field<ErrorProvider>(form, "errorProvider").GetError(address));
                    Assert.Equal("R256 Clock", app.CurrentDevice.ActiveMap.SelectedElement.Name);
                }

                // the command keeps one find form, which searches the current device
                ShowFindBitFieldFormCommand command = new ShowFindBitFieldFormCommand { Owner = new WISCEView() };
                command.Invoke();
                RegisterMapFindForm find = Field<RegisterMapFindForm>(command, "_form");
                command.Invoke();
                Assert.Same(find, Field<RegisterMapFindForm>(command, "_form"));
                TextBox text = Field<TextBox>(find, "tbSearchText");
                text.Text = "nosuch";
                Field<Button>(find, "btnFind").PerformClick();
                Assert.Equal("No register or bit field named \"nosuch\" found", Field<ErrorProvider>(find, "errorProvider").GetError(text));
                Assert.True(find.Visible);
                text.Text = "clk_src";
                Field<Button>(find, "btnFind").PerformClick();
                Assert.Equal("CLK_SRC", app.CurrentDevice.ActiveMap.SelectedElement.Name);
                Assert.False(find.Visible);
                find.Owner.Dispose();
            }
            finally
            {
                app.CurrentEntity = previous;
            }
        }
    }
}
