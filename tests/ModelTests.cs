/*
 * Checks that options persist to the temp folder and that the State rules for plugin updates read
 * Options and the last-update time as the asserts expect.
 */
using System;
using Xunit;

namespace LorlaDor.Tests
{
    public class ModelTests : AppModelTest
    {
        [Fact]
        public void OptionsAreSavedAndReadBack()
        {
            // The temp folder holds no saved options yet, so the model reports a first run.
            Assert.True(AppModel.Options.firstTime);

            AppModel.Options.Set("userLogin", "ann");
            AppModel.Options.Set("darkTheme", false);
            var options = new OptionsModel();

            Assert.False(options.firstTime);
            Assert.Equal("ann", options.userLogin);
            Assert.False(options.darkTheme);
            // minimizeOnClose was never set, so this checks its default.
            Assert.True(options.minimizeOnClose);
        }

        [Fact]
        public void NewPluginVersionNeedsAnInstallPathAndAnotherVersion()
        {
            AppModel.State.Set("currentVersionClassic", "1.1");
            AppModel.State.Set("newestVersionClassic", "1.2");
            // Differing versions alone are not enough while no Classic install path is set.
            Assert.False(AppModel.State.IsAvailableNewPluginVersionClassic);

            AppModel.Options.Set("installPathWoWClassic", temp);
            Assert.True(AppModel.State.IsAvailableNewPluginVersionClassic);

            // "v1.2 " must count as equal to "1.2", so the "v" and spaces are ignored in the
            // comparison.
            AppModel.State.Set("currentVersionClassic", "v1.2 ");
            Assert.False(AppModel.State.IsAvailableNewPluginVersionClassic);
        }

        [Fact]
        public void CanInstallPluginWaitsAfterAnUpdate()
        {
            StateModel.lastPluginUpdateTimeUTC = DateTime.UtcNow;
            Assert.False(StateModel.CanInstallPlugin);

            // MinValue puts the last update far in the past; the field is static, so it stays at
            // MinValue for later tests.
            StateModel.lastPluginUpdateTimeUTC = DateTime.MinValue;
            Assert.True(StateModel.CanInstallPlugin);
        }
    }
}
