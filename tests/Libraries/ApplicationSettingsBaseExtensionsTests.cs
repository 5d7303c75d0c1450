/*
 * These tests check the settings start-up helpers on a throwaway ApplicationSettingsBase subclass.
 * An upgrade runs once and clears its flag. Forced save and encryption report through their return
 * values instead of throwing. Saving the Excel add-in's settings keeps the defaults of values left
 * unchanged.
 */
using System.Configuration;
using DraveNix.Utilities.Configuration;
using Xunit;

namespace Tests.Libraries
{
    public class ApplicationSettingsBaseExtensionsTests
    {
        private class StartSettings : ApplicationSettingsBase
        {
            [UserScopedSetting, DefaultSettingValue("True")]
            public bool NeedUpgrade
            {
                get { return (bool)this[nameof(NeedUpgrade)]; }
                set { this[nameof(NeedUpgrade)] = value; }
            }

            [UserScopedSetting, DefaultSettingValue("")]
            public string UserName
            {
                get { return (string)this[nameof(UserName)]; }
                set { this[nameof(UserName)] = value; }
            }
        }

        [Fact]
        public void StartUpUpgradesOnceAndEncryptsWithoutThrowing()
        {
            var settings = new StartSettings();
            settings.NeedUpgrade = true;
            settings.Save();

            // The first call upgrades and sets NeedUpgrade to false, so the second call finds
            // nothing to do and returns false.
            Assert.True(settings.TryUpgradeUserSettings(nameof(StartSettings.NeedUpgrade)));
            Assert.False(settings.NeedUpgrade);
            Assert.False(settings.TryUpgradeUserSettings(nameof(StartSettings.NeedUpgrade)));

            settings.UserName = "user";
            Assert.False(settings.SaveForce());
            // Encryption is done or refused (false) but never throws; the values stay readable.
            settings.TryEncryptUserSettings();
            // A new instance reads the stored value, so this checks what was saved after
            // encryption, not the in-memory copy.
            Assert.Equal("user", new StartSettings().UserName);

            // A save keeps the defaults of the settings it did not change (Excel's login path).
            var excel = new SCRG.Properties.Settings();
            excel.SFDC_USER_NAME = "user";
            excel.Save();
            excel.Reload();
            // The SOAP path was never assigned, so it must still read as its declared default
            // after the save and reload.
            Assert.Equal("/services/Soap/u/{VERSION}", excel.SFDC_LOGIN_SOAP_PATH);
        }
    }
}
