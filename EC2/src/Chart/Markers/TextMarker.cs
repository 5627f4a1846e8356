/*
 * Wraps one TextBlock in a ViewportUIContainer so text can be placed on a chart viewport. The text
 * is centred in the container, and its text, foreground brush and margin are passed through to the
 * TextBlock.
 */
using System;

using Microsoft.Research.DynamicDataDisplay;
using Microsoft.Research.DynamicDataDisplay.Charts;

using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;

using BraveRex.Data;
using BraveRex.Converters;

namespace EC2.Chart.Markers
{
    public class TextMarker : ViewportUIContainer
    {
        TextBlock _textblock;

        public TextMarker() : base()
        {
            HorizontalContentAlignment = HorizontalAlignment.Center;
            VerticalContentAlignment = VerticalAlignment.Center;
            _textblock = new TextBlock();
            Content = _textblock;
        }

        public String Text
        {
            get { return _textblock.Text; }
            set { _textblock.Text = value; }
        }

        public Brush Brush
        {
            get { return _textblock.Foreground; }
            set { _textblock.Foreground = value; }
        }

        public Thickness TextMargin
        {
            get { return _textblock.Margin; }
            set { _textblock.Margin = value; }
        }

        /// <summary>
        /// Returns the same inner TextBlock instance, so callers can change any other TextBlock
        /// setting directly.
        /// </summary>
        public TextBlock TextBlock
        {
            get { return _textblock; }
        }
    }
}
