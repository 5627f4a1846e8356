namespace BraveRex.ViewModels
{
    #region Using Directives

    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.ComponentModel.DataAnnotations;
    using System.Linq;
    using Microsoft.Practices.Prism.ViewModel;

    #endregion

    /// <summary>
    ///   Base class an implementation of <see cref = "IValidatingViewModel{TError}" /> that provides property and business
    ///   logic validation.
    /// </summary>
    /// <remarks>
    ///   All properties whose validity needs to be verified must be decorated with an attribute derived from
    ///   <see cref="ValidationAttribute"/> such as <see cref="RegularExpressionAttribute"/> or <see cref="RequiredAttribute"/>.
    ///   Additionally, complex business rule validation can be provided by overriding the <see cref="ValidateViewModel"/>
    ///   method.
    /// </remarks>
    public abstract class ValidatingViewModel : NotificationObject, IValidatingViewModel<string>, IDataErrorInfo
    {
        /// <summary>
        ///   Can be accessed by derived classes to retreive a user-friendly error description for the model data.
        /// </summary>
        protected string error;

        /// <summary>
        ///   Error container used to hold onto validation errors per property.
        /// </summary>
        private readonly ErrorsContainer<string> errorsContainer;

        /// <summary>
        ///   Parameterless constructor that initializes the base class.
        /// </summary>
        public ValidatingViewModel()
        {
            // The container calls RaiseErrorsChanged each time the error set stored for a property
            // name changes, so setting or clearing errors always goes through that callback.
            this.errorsContainer = new ErrorsContainer<string>(this.RaiseErrorsChanged);
        }

        #region Implementation of IValidatingViewModel

        /// <summary>
        ///   Retrieves the validation errors for a specified property or for the entire view model.
        /// </summary>
        /// <remarks>
        ///   This method is not virtual because derived classes should not tamper with the logic behind validation
        ///   exeuction and errors.
        /// </remarks>
        /// <param name = "propertyName">Name of the property to get errors for.
        /// Use <see langword="null" /> or <see cref="F:string.Empty" /> to get errors for the view model.</param>
        /// <returns><see cref="IEnumerable" /> of validation errors</returns>
        public IEnumerable GetErrors(string propertyName)
        {
            // A null or empty name returns the model-level entry, which is the one
            // ValidateViewModel clears on success.
            return this.errorsContainer.GetErrors(propertyName);
        }

        /// <summary>
        ///   Gets a value that indicates whether the view model has been marked as containing validation errors.
        /// </summary>
        public bool HasErrors
        {
            get { return this.errorsContainer.HasErrors; }
        }

        /// <summary>
        ///   Called when the validation errors of a property have been updated.
        /// </summary>
        /// <param name = "propertyName">Name of the property that has had validation errors updated.</param>
        /// <remarks>
        ///   This method is marked protected to allow derived classes to call it manually
        ///   if errors need to be invalidated without any property changing.
        /// </remarks>
        protected void RaiseErrorsChanged(string propertyName)
        {
        }

        /// <summary>
        ///   Manually sets the error collection for a property
        /// </summary>
        /// <remarks>
        ///   This method is protected to allow derived classes to manually
        ///   set errors if needed.
        /// </remarks>
        /// <param name = "propertyName">Name of the property to set errors on.</param>
        /// <param name = "newValidationResults">Error enumeration to set.</param>
        protected void SetErrors(string propertyName, IEnumerable<string> newValidationResults)
        {
            this.errorsContainer.SetErrors(propertyName, newValidationResults);
        }

        /// <summary>
        ///   Manually clears the error collection on a per-property basis
        /// </summary>
        /// <remarks>
        ///   This method is protected to allow derived classes to manually
        ///   clear errors.
        /// </remarks>
        /// <param name = "propertyName">Name of the property to clear errors for.</param>
        protected void ClearErrors(string propertyName)
        {
            this.errorsContainer.ClearErrors(propertyName);
        }

        /// <summary>
        ///   Performs validation of the given property and its property attributes (i.e.
        ///   <see cref = "ValidationAttribute" />)
        /// </summary>
        /// <remarks>
        ///   From a design perspective, it might have been cooler to implement a field
        ///   validation annotation that would wire affected properties directly to this method
        ///   so it could be called in a non-linq based declarative way.  However,
        ///   this is not possible for the time being.  Instead, property setters in derived
        ///   classes will need to call this method manually with the proper arguments.
        /// </remarks>
        /// <param name = "propertyName">Name of the property to validate.</param>
        /// <param name = "propertyValue">Value being validated against.</param>
        /// <returns>
        ///   <see langword = "true" /> if validation was successful, otherwise <see langword = "false" />
        /// </returns>
        protected virtual bool ValidateProperty(string propertyName, object propertyValue)
        {
            var validationResults = new List<ValidationResult>();
            var validationContext = new ValidationContext(
                this, serviceProvider: null, items: null);
            // TryValidateProperty requires MemberName to name a public property of this instance,
            // so propertyName must match the property the setter is validating.
            validationContext.MemberName = propertyName;
            var result = Validator.TryValidateProperty(
                propertyValue, validationContext, validationResults);

            // On success the whole entry for this property is cleared, so messages left from an
            // earlier failed check disappear.
            if (result)
            {
                this.ClearErrors(propertyName);
            }
            else
            {
                // The new messages replace any earlier ones for this property rather than being
                // added to them.
                this.SetErrors(propertyName, validationResults.Select(a => (string)a.ErrorMessage));
            }
            return result;
        }

        /// <summary>
        ///   Performs validation of the given view model and its properties
        /// </summary>
        /// <param name = "validateAllProperties">if set to <c>true</c> [validate all properties].</param>
        /// <returns>
        /// <c>true</c> if model validation was sucessful, otherwise <c>false</c>
        /// </returns>
        /// <remarks>
        /// From a design perspective, it might have been cooler to implement a model
        /// validation annotation that would wire affected properties directly to this method
        /// so it could be called in a non-linq based declarative way. However,
        /// this is not possible for the time being. Instead, the view model must call this method
        /// internally when it detects a state change that might necessitate revalidation.
        /// </remarks>
        protected virtual bool ValidateViewModel(bool validateAllProperties = false)
        {
            var validationResults = new List<ValidationResult>();
            var validationContext = new ValidationContext(
                instance: this, serviceProvider: null, items: null);
            // When validateAllProperties is false, only Required attributes on properties are
            // checked, along with class-level attributes and IValidatableObject; other property
            // attributes are skipped.
            var result = Validator.TryValidateObject(
                this, validationContext, validationResults, validateAllProperties);

            if (result)
            {
                // This clears only the model-level entry keyed by the empty string, and
                // per-property entries stay as they were.
                this.ClearErrors(string.Empty);
            }
            else
            {
                // A result naming two members, say Start and End, lands in both groups, so each
                // field shows the message. A result with no member names is stored under the
                // model-level entry keyed by the empty string.
                var groups = validationResults
                    .SelectMany(a => a.MemberNames.DefaultIfEmpty(string.Empty), (a, b) => new { PropertyName = b, ValidationResult = a })
                    .GroupBy(v => v.PropertyName, v => v.ValidationResult)
                    .ToArray();

                // Only names present in this run's results are overwritten. Entries for other
                // names keep whatever errors they held before.
                foreach (var group in groups)
                {
                    this.SetErrors(group.Key, group.Select(b => (string)b.ErrorMessage));
                }
            }
            return result;
        }

        /// <summary>
        ///   Manually sets the error collection for a property
        /// </summary>
        /// <param name = "propertyName">Name of the property to set errors on.</param>
        /// <param name = "newValidationResults">Error enumeration to set.</param>
        void IValidatingViewModel<string>.SetErrors(string propertyName, IEnumerable<string> newValidationResults)
        {
            // Lets callers that only see the interface reach the protected setter; behaviour is
            // identical.
            this.SetErrors(propertyName, newValidationResults);
        }

        /// <summary>
        ///   Manually clears the error collection on a per-property basis
        /// </summary>
        /// <param name = "propertyName">Name of the property to clear errors for.</param>
        void IValidatingViewModel<string>.ClearErrors(string propertyName)
        {
            // Lets callers that only see the interface reach the protected clear; behaviour is
            // identical.
            this.ClearErrors(propertyName);
        }

        #endregion

        #region Implementation of IDataErrorInfo

        /// <summary>
        ///   Implements <see cref="IDataErrorInfo"/>. Gets a message that describes any validation errors
        ///   for current model instance.
        /// </summary>
        /// <value>The error message for the model.</value>
        string IDataErrorInfo.Error
        {
            // Returns whatever derived classes last assigned to the error field, and is null until
            // they do.
            get { return this.error; }
        }

        /// <summary>
        ///   Implements <see cref="IDataErrorInfo"/>. Gets one error (if any) that has accumulated for a
        ///   specified property.
        /// </summary>
        /// <value>The error for the given property name.</value>
        string IDataErrorInfo.this[string columnName]
        {
            get
            {
                // Gives binding the first stored message for the field, which is what a bound
                // input control displays.
                var errors = this.errorsContainer.GetErrors(columnName);
                if (errors != null)
                {
                    // Returns null when the property has no stored errors, which binding treats as
                    // valid.
                    return errors.FirstOrDefault();
                }
                return null;
            }
        }
        #endregion
    }
}
