using System;
using Xunit;

namespace HxData.Tests.Sequencing
{
    public class CalculatorFormTests
    {
        // The main window's sequencing screen opens as the main window sets it up, with every
        // model among its candidates and the two lookup kinds.
        [Fact]
        public void TheScreenOpensWithItsCandidates()
        {
            using (CalculatorForm form = new CalculatorForm())
            {
                form.ControlsEnabled = true;
                form.UseAltEndpoint = false;
                form.IsLocked = false;
                form.IsDirty = false;
                form.IncludeAllModels = true;
                Assert.Equal(Enum.GetValues(typeof(SEQ_GUI.HxModels)).Length, form.CandidateCombo.Items.Count);
                Assert.Equal(2, form.KindComboBox.Items.Count);
            }
        }
    }
}
