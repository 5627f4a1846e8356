/*
 * Holds the data every project type shares: a personalization object linked back to this project
 * and to the current report factory, loaded from and saved to an application settings store under
 * the "Personalization" key. Whichever of Personalization and ReportFactory is assigned second
 * hands the personalization to the factory, so they can be set in either order.
 * ApplicationSettings must be assigned before LoadSettings or SaveSettings, and both do nothing
 * while it is null.
 */
using System.Configuration;

using BraveRex.Data.Personalization;
using BraveRex.Reporting;
using System.Xml.Serialization;

namespace BraveRex.Data
{
   public abstract class CommonData : BaseData
   {
      /// <summary>
      /// Key for the personalization in the settings store, and the name raised on property change.
      /// </summary>
      protected static readonly string PersonalizationName;

      private PersonalizationData _Personalization;
      private ReportFactory _reportFactory;
      private ApplicationSettingsBase _ApplicationSettings;

      static CommonData()
      {
         PersonalizationName = "Personalization";
      }

      /// <summary>
      /// A project starts with an empty personalization, which the stored settings or the project
      /// file replace.
      /// </summary>
      protected CommonData()
      {
         Personalization = new PersonalizationData();
      }

      #region Methods
      /// <summary>
      /// Issue lookup, editing and calculation are left to each derived project; Calculate returns
      /// a flag and passes out a warning count.
      /// </summary>
      public abstract bool IsIssueExist(string issueName);
      public abstract bool IsIssueExistExceptCurrent(string issueName);

      public abstract string GetDefaultIssueDescription();

      public abstract bool AddIssue(string issueName);
      public abstract bool UpdateIssue(string newName);
      public abstract bool RemoveIssue(UnitBase issue);
      #endregion

      #region Properties
      [XmlIgnore]
      abstract public UnitBase CurrentIssue { get; }

      public abstract bool Calculate(out int warnings);

      abstract public string ElementName { get; }

      abstract public string IssueName { get; }

      [XmlIgnore]
      abstract public bool IsCalculated { get; set; }
      #endregion

      #region ApplicationSettings
      /// <summary>
      /// Excluded from XML like ReportFactory, so a project file keeps the personalization but not
      /// the settings store or the factory.
      /// </summary>
      [XmlIgnore]
      public ApplicationSettingsBase ApplicationSettings
      {
         get { return _ApplicationSettings; }
         set { _ApplicationSettings = value; }
      }

      public void LoadSettings()
      {
         ApplicationSettingsBase setting;

         setting = ApplicationSettings;

         if (setting != null)
         {
            // Reload drops in-memory values so the personalization is read from storage; a missing
            // or differently typed entry leaves the current personalization unchanged.
            setting.Reload();

            PersonalizationData pd = setting[PersonalizationName] as PersonalizationData;

            if (pd == null)
               return;

            ApplicationSettings = setting;

            pd.IsChanged = true;

            this.Personalization = pd;

            // As in the Personalization setter, this is skipped when ReportFactory is null; a
            // factory assigned later picks up the personalization through its own setter.
            if (ReportFactory != null)
               ReportFactory.Personalization = pd;
         }
      }

      public void SaveSettings()
      {
         if (ApplicationSettings != null)
         {
            ApplicationSettings[PersonalizationName] = Personalization;

            ApplicationSettings.Save();
         }
      }
      #endregion

      #region Personalization
      public PersonalizationData Personalization
      {
         get { return _Personalization; }

         // A null value is ignored, so after construction the project always has a
         // personalization.
         set
         {
            if (value != null)
            {
               // The old object is detached first so it no longer refers to this project.
               if (_Personalization != null)
                  _Personalization.Project = null;

               _Personalization = value;

               _Personalization.Project = this;

               _Personalization.RefreshTexts();

               if (ReportFactory != null)
                  ReportFactory.Personalization = _Personalization;

               OnPropertyChanged(PersonalizationName);
            }
         }
      }
      #endregion

      #region ReportFactory
      [XmlIgnore]
      public ReportFactory ReportFactory
      {
         get { return _reportFactory; }

         set
         {
            // Assigning the same factory again does nothing; a factory that is replaced has its
            // personalization cleared, so it keeps no link into this project.
            if (_reportFactory != value)
            {
               if (_reportFactory != null)
                  _reportFactory.Personalization = null;


               _reportFactory = value;

               if (_reportFactory != null)
                  _reportFactory.Personalization = Personalization;
            }
         }
      }
      #endregion
   }
}
