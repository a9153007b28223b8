/*
 * Starts the plugin twice, once with a one-overlay map and once with none, and checks the ribbon
 * group's title, its two buttons in order, and that they are enabled only when a map exists.
 */
using System.Linq;
using Cadcorp.SIS.GisLink.Library;
using Xunit;

namespace RoutesToSchool.Tests
{
    public class StartTests
    {
        [Fact]
        public void LoadingThePluginGivesItsRibbonGroupEnabledOnlyWithAMapOpen()
        {
            var withMap = Host.Start(Host.Map("[Overlay] Roads\nLink 0 0 100 0\n"));
            Assert.Equal("Routes to School", withMap.RibbonGroup.Text);
            Assert.Equal(new[] { "Single Measurement", "Batch Measurement" }, withMap.RibbonGroup.Controls.Select(c => c.Text));
            Assert.All(withMap.RibbonGroup.Controls, c => Assert.True(c.Enabled));

            // Passing null starts the host with no map open.
            var noMap = Host.Start(null);
            Assert.All(noMap.RibbonGroup.Controls, c => Assert.False(c.Enabled));
        }
    }
}
