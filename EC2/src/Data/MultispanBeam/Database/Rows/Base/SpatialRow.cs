using System.Xml.Serialization;
using EC2.Data.MultispanBeam.Database.Rows.Base;
using System.Windows;

namespace EC2.Data.MultispanBeam.Database.Rows.Base {
    /// <summary>
    /// Base class for spatial row. With values for left and right point.
    /// </summary>
    public abstract class SpatialRow : StructureDatabaseRow {
        /// <summary>
        /// Both points are set from outside, for example by CalculateLeftAndRightPoint, and each
        /// setter notifies on its own.
        /// </summary>
        private Point _leftPoint;
        private Point _rightPoint;

        /// <summary>
        /// Calculates the left and right point of the row
        /// </summary>
        public abstract void CalculateLeftAndRightPoint();

        /// <summary>
        /// Left point is the starting point of the line of CAD editor
        /// </summary>
        public Point LeftPoint {
            get { return _leftPoint; }
            set {
                // Point equality compares X and Y exactly, so setting the same coordinates raises
                // no change notification.
                if (value != _leftPoint) {
                    _leftPoint = value;

                    OnPropertyChanged("LeftPoint");
                }
            }
        }

        /// <summary>
        /// Right point is the ending point of the line of CAD editor
        /// </summary>
        public Point RightPoint {
            get { return _rightPoint; }
            set {
                // Unchanged values are skipped so listeners only hear about real moves of the end
                // point.
                if (value != _rightPoint) {
                    _rightPoint = value;

                    OnPropertyChanged("RightPoint");
                }
            }
        }


    }

}
