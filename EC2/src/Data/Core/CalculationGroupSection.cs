/*
 * Maps each calculation type of the section group (design, analysis or deflection) to its display
 * name from the string resources, its icon style from the application resources and its page held
 * on App. Name, Icon and Page each switch on the same three values, so a new CalculationType
 * member needs a case in each of them.
 */
using EC2.Data;
using EC2.Properties;
using System;
using System.Windows;
using System.Windows.Controls;

namespace EC2.Data.Core
{
  public partial class CalculationGroupSection : CalculationGroupBase<CalculationType>
  {
    public override string Name(CalculationType designType)
    {
      switch (designType)
      {
        case CalculationType.Design:
          return Resources.Design;
        case CalculationType.Analysis:
          return Resources.Analysis;
        case CalculationType.Deflection:
          return Resources.Deflection;
        default:
          // Any value other than the three handled ones throws here, and so do the matching
          // defaults in Icon and Page.
          throw new NotImplementedException();
      }
    }

    public override string IssueName(CalculationType designType)
    {
      throw new NotImplementedException();
    }

    public override Style Icon(CalculationType designType)
    {
      switch (designType)
      {
        case CalculationType.Design:
          // The "as" cast gives null instead of throwing when the stored resource is not a Style.
          return Application.Current.Resources["SectionDesignPage"] as Style;
        case CalculationType.Analysis:
          return Application.Current.Resources["SectionAnalysisPage"] as Style;
        case CalculationType.Deflection:
          return Application.Current.Resources["SectionDeflectionPage"] as Style;
        default:
          throw new NotImplementedException();
      }
    }

    public override Page Page(CalculationType designType)
    {
      switch (designType)
      {
        case CalculationType.Design:
          // The same page instance held by App is returned on every call, so callers share it
          // rather than getting a new page.
          return App.sectionDesignPage;
        case CalculationType.Analysis:
          return App.sectionAnalysisPage;
        case CalculationType.Deflection:
          return App.sectionDeflectionPage;
        default:
          throw new NotImplementedException();
      }
    }

    public CalculationGroupSection()
    {
      this.Initialize();
    }
  }
}
