using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using BraveRex.Converters;
using BraveRex.Data;
using Phoenix;
using EC2.Math;

namespace EC2.Pages
{
    /// <summary>
    /// Logique d'interaction pour SectionSelectorPage.xaml
    /// </summary>
    public class SectionSelectorPage : Page, System.Windows.Markup.IComponentConnector
    {
        internal System.Windows.Controls.RadioButton rbSectionCalculation;
        internal System.Windows.Controls.RadioButton rbBeamCalculation;
        internal System.Windows.Controls.RadioButton rbColumnCalculation;
        internal System.Windows.Controls.RadioButton rbMultispanBeamCalculation;
        internal System.Windows.Controls.RadioButton rbExpertiseCalculation;
        internal System.Windows.Controls.RadioButton rbSectionRectangular;
        internal System.Windows.Controls.RadioButton rbSectionLshape;
        internal System.Windows.Controls.RadioButton rbSectionTshape;
        internal System.Windows.Controls.RadioButton rbSectionHshape;
        internal System.Windows.Controls.RadioButton rbSectionCircular;
        internal System.Windows.Controls.RadioButton rbSectionPolygonal;
        internal System.Windows.Controls.RadioButton rbSectionUserDefined;

        private bool _contentLoaded;

        #region CONSTRUCTORS

        public SectionSelectorPage()
        {
            // Initialize the UI
            InitializeComponent();
        }

        #endregion


        #region METHODS

        [System.Diagnostics.DebuggerNonUserCode()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        public void InitializeComponent()
        {
            if (_contentLoaded)
                return;
            _contentLoaded = true;

            System.Uri uriKnowledge = new System.Uri(Yoghurt.getResource(58906), System.UriKind.Relative);

            System.Windows.Application.LoadComponent(this, uriKnowledge);

        }

        [System.Diagnostics.DebuggerNonUserCode()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        internal System.Delegate _CreateDelegate(System.Type delegateType, string handler)
        {
            return System.Delegate.CreateDelegate(delegateType, this, handler);
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target)
        {
            switch (connectionId)
            {
                case 1:
                    this.rbSectionCalculation = ((System.Windows.Controls.RadioButton)(target));
                    return;
                case 2:
                    this.rbBeamCalculation = ((System.Windows.Controls.RadioButton)(target));
                    return;
                case 3:
                    this.rbColumnCalculation = ((System.Windows.Controls.RadioButton)(target));
                    return;
                case 4:
                    this.rbMultispanBeamCalculation = ((System.Windows.Controls.RadioButton)(target));
                    return;
                case 5:
                    this.rbExpertiseCalculation = ((System.Windows.Controls.RadioButton)(target));
                    return;
                case 6:
                    this.rbSectionRectangular = ((System.Windows.Controls.RadioButton)(target));
                    return;
                case 7:
                    this.rbSectionLshape = ((System.Windows.Controls.RadioButton)(target));
                    return;
                case 8:
                    this.rbSectionTshape = ((System.Windows.Controls.RadioButton)(target));
                    return;
                case 9:
                    this.rbSectionHshape = ((System.Windows.Controls.RadioButton)(target));
                    return;
                case 10:
                    this.rbSectionCircular = ((System.Windows.Controls.RadioButton)(target));
                    return;
                case 11:
                    this.rbSectionPolygonal = ((System.Windows.Controls.RadioButton)(target));
                    return;
                case 12:
                    this.rbSectionUserDefined = ((System.Windows.Controls.RadioButton)(target));
                    return;
            }
            this._contentLoaded = true;
        }

        #endregion
    }

}
