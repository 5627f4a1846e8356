/*
 * Makes invalid rods blink. On each animation frame it redraws its content. On odd frames it fills
 * a translucent red circle over every RodDV in ValidatedItems whose IsValid is false. Even frames
 * draw nothing. The constructor gives the base animation two frames per step and 100 ms between
 * frames.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using BraveRex.ViewerDV2.Base.Item;
using BraveRex.ViewerDV2.Interfaces;
using BraveRex.ViewerDV2.Utils;

namespace BraveRex.ViewerDV2.LayersItems
{
    public class ValidationDV : LayerItemAnimatable
    {
        #region - Public constants -

        /// <summary> Skips time between two frames in milliseconds </summary>
        protected const int SpeedInMilliseconds = 100;

        /// <summary> Frame's count per one animation step </summary>
        protected const int FramesCount = 2;

        #endregion // Public constants

        #region - Private fields -

        protected IEnumerable<LayerItem> validatedItems;

        protected Brush brush;

        #endregion // Private fields

        public ValidationDV()
        {
            isVisibleForMouse = false;
            frames = FramesCount;
            speedInMilliseconds = SpeedInMilliseconds;
            // The alpha of 160 out of 255 keeps the rod underneath visible through the red fill.
            Brush = new SolidColorBrush(Color.FromArgb(160, 255, 0, 0));
        }

        #region - Properties - 

        #region - Properties - Public -

        public IEnumerable<LayerItem> ValidatedItems
        {
            get { return validatedItems; }
            set { validatedItems = value; }
        }

        #endregion // Properties - Public

        #region - Properties - Public - Bindable -

        public Brush Brush
        {
            get { return brush; }
            set { brush = value; brush.TryFreeze(); }
        }

        #endregion // Properties - Public - Bindable
        #endregion // Properties

        #region - Methods -
        #region - Methods - Protected - 

        protected override void RenderFrame(Int32 frame)
        {
            // The drawing is reopened on every frame, including frames that draw nothing, and that
            // is what makes the markers alternate.
            using (DrawingContext dc = RenderOpen())
            {
                // Nothing is drawn when the list is null or the item is not interactive.
                if (ValidatedItems != null && IsInteractive)
                {
                    foreach (LayerItem item in ValidatedItems)
                    {
                        if (!(item is RodDV)) { continue; }
                        if (!(item is IValidatable)) { continue; }
                        RodDV roddv = item as RodDV;
                        // With FramesCount of 2, only odd frames draw. Frame 1 shows the markers,
                        // while frames 0 and 2 leave the item empty.
                        if (frame % FramesCount != 1 || roddv.IsValid) { continue; }
                        // The radius is half the converted rod diameter on both axes, so the
                        // circle covers the rod's full width.
                        dc.DrawEllipse(Brush, null, ConvertCoord(roddv.GetCoord()),
                            ConvertS(roddv.Rod.Diameter) / 2.0, ConvertS(roddv.Rod.Diameter) / 2);

                    }
                }
            }
        }

        #endregion // Methods - Protected - 
        #endregion // Methods
    }
}
