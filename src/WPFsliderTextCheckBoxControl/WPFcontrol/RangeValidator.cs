/*
 * Validates text input against the limits of a RangeContainer and reports ErrorMessage only when
 * the text parses as an integer outside the inclusive range.
 */
using System;
using System.Windows.Controls;
using torneTec.PlatformObjects.Common;
using torneTec.PlatformObjects.Common.Resources;

namespace torneTec.PlatformObjects.WPFsliderTextCheckBoxControl.WPFcontrol
{
    public class RangeValidator : ValidationRule
    {
		private string _errorMessage;
		private RangeContainer rangeContainer;

        public RangeContainer Range
        {
            get { return rangeContainer; }
            set { rangeContainer = value; }
        }

        public string ErrorMessage
        {
            get { return _errorMessage; }
            set { _errorMessage = value; }
        }

        public override ValidationResult Validate(Object value, System.Globalization.CultureInfo cultureInfo)
        {
			ValidationResult result = new ValidationResult(true, null);

			// The direct cast throws InvalidCastException for a non-string value; null passes as
			// an empty string.
			string strValue = (string)value;

			if (!string.IsNullOrEmpty(strValue))
			{
				int intValue;
				// Text that does not parse, such as "abc", is treated as valid.
				bool parsingOK = Int32.TryParse(strValue, out intValue);

				if (parsingOK)
				{
					// Both limits are inclusive: with a range of 1 to 100, "0" fails and "100"
					// passes; a null Range throws here.
					if ((intValue < Range.MinimumRange) || (intValue > Range.MaximumRange))
						result = new ValidationResult(false, ErrorMessage);
				}
			}
			return result;
        }
    }
}
