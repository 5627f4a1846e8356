/*
 * Accepts an offset DataCell only when it lies strictly between a margin from zero and the same
 * margin short of the Length cell's value. Values that are not DataCells, and an unset Length,
 * pass validation.
 */
using System;
using System.Windows.Controls;
using System.Windows.Data;
using System.Globalization;
using BraveRex.Data;
using BraveRex.Converters;

namespace EC2.Pages.Rules
{
    public class OffsetToLengthRule : ValidationRule
    {
        public DataCell Length { get; set; }

        public override ValidationResult Validate(Object value, CultureInfo cultureInfo)
        {
            DataCell offset = value as DataCell;
            if (offset == null)
                return ValidationResult.ValidResult;
            if (Length == null)
                return ValidationResult.ValidResult;

            double delta = Units.MilliToValue(1);
            // Both bounds are exclusive, so an offset exactly equal to the margin, or to
            // Length.Value minus the margin, fails.
            if (offset.Value > delta && offset.Value < Length.Value - delta)
                return ValidationResult.ValidResult;
            return new ValidationResult(false, null);
        }

        public bool UpdateTarget(ValidationErrorEventArgs e)
        {
            // Only a newly added error refreshes the target from its source, and the method
            // returns whether that refresh happened.
            if (e.Action != ValidationErrorEventAction.Added)
                return false;
            BindingExpression bindingExpression = e.Error.BindingInError as BindingExpression;
            if (bindingExpression == null)
                return false;
            bindingExpression.UpdateTarget();
            return true;
        }
    }
}
