using System.Windows.Forms;
using Xunit;

namespace HxData.Tests.Ui
{
    public class DropDownTests
    {
        // As FluidInputPanel opens its calculator below the concentration link.
        [Fact]
        public void ADropDownPanelOpensBelowItsLinkAtItsOwnSize()
        {
            using (var form = new Form())
            {
                var link = new LinkLabel { Text = "concentration", Left = 10, Top = 10 };
                form.Controls.Add(link);
                form.Show();
                var calculator = new ConversionPanel();
                calculator.ShowDropDown(link);
                Application.DoEvents();
                Assert.True(calculator.DropDown.Visible);
                // The panel keeps at least the size its designer gives it (269 by 244, scaled to the
                // font), and the drop-down takes the panel's size.
                Assert.True(calculator.Width >= 269 && calculator.Height >= 244, calculator.Size.ToString());
                Assert.Equal(calculator.Size, calculator.DropDown.Size);
                Assert.Equal(link.PointToScreen(new System.Drawing.Point(0, link.Height)), calculator.DropDown.Bounds.Location);
                calculator.DropDown.Close();
            }
        }
    }
}
