using EC2.Data;

namespace EC2.Viewers.SectionDrawViewer.Reinforcement
{
    /// <summary>
    /// The bars of a section outline. SectionDrawShape hands the reinforcement of the current
    /// section type its rods, its load style and the spans left inside the covers.
    /// </summary>
    public interface IReinforcementShape
    {
        RodsData Rods { get; set; }

        LoadsType LoadStyle { get; set; }

        /// <summary>
        /// Bending load styles: the spans of the bottom bars and both covers.
        /// </summary>
        void OnBottomDistanceToEdgeChanged(double newb1, double newh1, double newd1, double newd2);

        /// <summary>
        /// Bending load styles: the spans of the top bars and both covers.
        /// </summary>
        void OnTopDistanceToEdgeChanged(double newb2, double newh2, double newd1, double newd2);

        /// <summary>
        /// Every other load style: the spans of both bar lines and the single cover.
        /// </summary>
        void OnDistanceToEdgeChanged(double newb1, double newh1, double newb2, double newh2, double newd1);
    }
}
