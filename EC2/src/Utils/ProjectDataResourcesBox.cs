/*
 * A Freezable that holds a ProjectData and an untyped CodeBehind object as dependency properties,
 * so it can be declared as a resource and referenced from data templates. Deriving from Freezable
 * lets bindings on these properties work while the box sits in a resource dictionary rather than
 * in the visual tree.
 */
using System.Windows;

using EC2.Data;

namespace EC2.Utils
{
    /// <summary>
    /// ProjectData Datasource for DataTemplate
    /// </summary>
    public class ProjectDataResourcesBox : Freezable
    {
        #region ~ctor

        /// <summary>
        /// Both readonly fields have no initializers, so they must be assigned here, before any
        /// instance is created. Both properties default to null.
        /// </summary>
        static ProjectDataResourcesBox()
        {
            // Register a System.Windows.DependencyProperty as the backing store for ProjectData de type ProjectData
            ProjectDataProperty = DependencyProperty.Register("ProjectData", typeof(ProjectData), 
                                                                             typeof(ProjectDataResourcesBox), new UIPropertyMetadata(null));

            CodeBehindProperty = DependencyProperty.Register("CodeBehind",typeof(object),
                                                                            typeof(ProjectDataResourcesBox),new UIPropertyMetadata(null));
        }

        /// <summary>
        /// Initializes a new instance of the ProjectDataResourcesBox class
        /// </summary>
        public ProjectDataResourcesBox()
        { }
        #endregion

        /// <summary>
        /// Freezable requires this override. WPF calls it when cloning the box, and the returned
        /// empty instance then receives the copied property values.
        /// </summary>
        protected override Freezable CreateInstanceCore()
        {
            return new ProjectDataResourcesBox();
        }

        #region ObjectProject property

        /// <summary>
        /// Identifies the ProjectData dependency property
        /// </summary>
        public static readonly DependencyProperty ProjectDataProperty;

        public ProjectData ProjectData
        {
            get
            {
                return (ProjectData)this.GetValue(ProjectDataResourcesBox.ProjectDataProperty);
            }

            set
            {      
                this.SetValue(ProjectDataResourcesBox.ProjectDataProperty, value);
            }
        }
        #endregion

        #region CodeBehind
        public static readonly DependencyProperty CodeBehindProperty;
        /// <summary>
        /// Any object can be stored here, so readers must cast it to the type they expect.
        /// </summary>
        public object CodeBehind
        {
            get { return this.GetValue(ProjectDataResourcesBox.CodeBehindProperty); }
            set { SetValue(ProjectDataResourcesBox.CodeBehindProperty, value); }
        }
        #endregion
    }
}
