using Xunit;

namespace HxData.Tests.Main
{
    public class OnOffChargeWindowTests
    {
        // The results window the main window opens beside the sizing form (MainForm2
        // HandleChildEvent hands it each new result): it names the result in its title and shows it
        // in its panel, and a null result clears both.
        [Fact]
        public void TheWindowShowsTheResultItIsGivenAndClearsOnNull()
        {
            using (var window = new TargetForm())
            {
                var result = new CalculationResult { Description = "Case 1" };

                window.ApplyTarget(null, result);
                Assert.Equal("On Off Charge - Case 1", window.Text);
                Assert.Same(result, window.hostPanel.Documents);

                window.ApplyTarget(null, null);
                Assert.Equal("On Off Charge", window.Text);
                Assert.Null(window.hostPanel.Documents);
            }
        }
    }
}
