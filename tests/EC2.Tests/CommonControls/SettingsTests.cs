using System;
using System.ComponentModel;
using System.IO;
using System.Xml.Linq;
using CommonComponentsEC2.Configuration;
using CommonControls.Configuration;
using CommunicationComponents.Configuration.CommonCommunicationSettings;
using CommunicationComponents.Configuration.CommonLicenseSettings;
using Xunit;

namespace EC2.Tests.CommonControls
{
    /// <summary>
    /// Settings of the program's AppSettings kind whose file lies in a test folder, and whose
    /// version text does not depend on the entry assembly (there is none under the test host).
    /// </summary>
    public class TestSettings : AppSettings, ICommonCommunicationSettings
    {
        /// <summary>
        /// Static and unique per run, so every instance in this run reads and writes the same file,
        /// and no other run shares it.
        /// </summary>
        public static readonly string Folder = Path.Combine(Path.GetTempPath(), "EC2.Tests." + Guid.NewGuid().ToString("N"));

        /// <summary>
        /// The settings file is looked for and written under Folder.
        /// </summary>
        public override string GetConfPath()
        {
            return Folder;
        }

        [DoNotSave]
        public new string VersionInfo { get { return "Version 1.2.3.4"; } set { } }

        [DoNotSave]
        [DefaultValue("contact/")]
        public string ContactAddress { get; set; }

        [DoNotSave]
        [DefaultValue("contact.mht")]
        public string OfflineContactFile { get; set; }

        [DoNotSave]
        [DefaultValue("")]
        public string UpdatesAddress { get; set; }

        [DefaultValue("")]
        public string ServerAddress { get; set; }

        [DefaultValue(ProtectionMode.Internal)]
        public ProtectionMode ProtMode { get; set; }

        /// <summary>
        /// The default text is converted to a DateTime, giving DateTime.MinValue.
        /// </summary>
        [DefaultValue(typeof(DateTime), "0001-01-01")]
        public DateTime UpdateLastTimeValue { get; set; }
    }

    /// <summary>
    /// All tests share the one file under Folder. xUnit runs tests of the same collection one after
    /// another, so they never touch it at the same time.
    /// </summary>
    [Collection("settings file")]
    public class SettingsTests : IDisposable
    {
        public SettingsTests()
        {
            // xUnit makes a new instance per test, so each test starts without a saved file.
            Dispose();
        }

        public void Dispose()
        {
            if (Directory.Exists(TestSettings.Folder))
                Directory.Delete(TestSettings.Folder, true);
        }

        [Fact]
        public void SavedSettingsLoadIntoANewInstance()
        {
            TestSettings settings = new TestSettings();
            Assert.Equal(ProtectionMode.Internal, settings.ProtMode);
            // With no file yet, the values come from the DefaultValue attributes.
            Assert.Equal(DateTime.MinValue, settings.UpdateLastTimeValue);

            DateTime checkedAt = new DateTime(2026, 12, 13, 10, 30, 0);
            settings.ProtMode = ProtectionMode.NetworkMode;
            settings.UpdateLastTimeValue = checkedAt;
            settings.ServerAddress = "127.0.0.1:27000";
            settings.UpdatesAddress = "http://127.0.0.1/updates/";
            settings.Save();

            TestSettings loaded = new TestSettings();
            Assert.Equal(ProtectionMode.NetworkMode, loaded.ProtMode);
            Assert.Equal(checkedAt, loaded.UpdateLastTimeValue);
            Assert.Equal("127.0.0.1:27000", loaded.ServerAddress);
            // DoNotSave: the program never writes it.
            Assert.Equal("", loaded.UpdatesAddress);

            // Only the named member is written.
            loaded.ServerAddress = "";
            // Changed but not saved: the file must keep NetworkMode.
            loaded.ProtMode = ProtectionMode.TrialMode;
            // The lambda names the one member to write.
            loaded.SaveMemberOnly(() => loaded.ServerAddress);
            TestSettings again = new TestSettings();
            Assert.Equal("", again.ServerAddress);
            Assert.Equal(ProtectionMode.NetworkMode, again.ProtMode);
        }

        [Fact]
        public void AnAddressEditedInTheFileIsReadAndKept()
        {
            TestSettings settings = new TestSettings();
            settings.Save();
            // The file is named after the settings class.
            string file = Path.Combine(TestSettings.Folder, "TestSettings.xml");
            XDocument document = XDocument.Load(file);
            document.Root.SetElementValue("UpdatesAddress", "http://127.0.0.1:8080/updates/");
            document.Save(file);

            // ReLoad reads the edited file, DoNotSave members included.
            settings.ReLoad();
            Assert.Equal("http://127.0.0.1:8080/updates/", settings.UpdatesAddress);
            settings.ServerAddress = "server";
            settings.Save();
            // Save leaves the DoNotSave element in the file as it was, so the edited address
            // survives.
            Assert.Equal("http://127.0.0.1:8080/updates/", new TestSettings().UpdatesAddress);
        }
    }
}
