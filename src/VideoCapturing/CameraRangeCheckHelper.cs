using System;
using torneTec.PlatformObjects.Common.Resources;

namespace torneTec.PlatformObjects.VideoCapturing
{
    /// <summary>
    /// When not automated, out-of-range input is silently coerced to a valid value. Automated
    /// clients get ArgumentException instead.
    /// </summary>
    public static class CameraRangeCheckHelper
    {
        /// <summary>
        /// Helper function that converts the current value to an integer variable and makes a range check
        /// relative to the given lower and upper limit.
        /// </summary>
        /// <param name="currentValue">Property value that should be checked</param>
        /// <param name="lowerLimit">Value used for lower limit</param>
        /// <param name="upperLimit">Value used for upper limit</param>
        /// <param name="basePlatform">BasePlatform that became attribute and can be used to exception handling.</param>
        /// <returns></returns>
        static public Int32 DoIntRangeCheck(object currentValue, int lowerLimit, int upperLimit, 
                                            DeviceExtensionBase basePlatform)
        {
            int theCurrentValue = 0;
            try
            {
                // Only InvalidCastException is mapped; a FormatException or OverflowException from
                // the conversion propagates as is.
                theCurrentValue = (Int32)Convert.ChangeType(currentValue, typeof(Int32));
            }
            catch (InvalidCastException)
            {
                throw new ArgumentException();
            }

            // Both limits are inclusive.
            if (lowerLimit > theCurrentValue)
            {
                if (basePlatform.IsAutomated)
                {
                    throw new ArgumentException();
                }
                theCurrentValue = lowerLimit;
            }
            else
                if (upperLimit < theCurrentValue)
                {
                    if (basePlatform.IsAutomated)
                    {
                        throw new ArgumentException();
                    }
                    theCurrentValue = upperLimit;
                }
            return (theCurrentValue);
        }

        /// <summary>
        /// Helper function that converts the current value to an integer variable and checks if it's a
        /// power of 2.
        /// </summary>
        /// <param name="currentValue">Property value that should be checked</param>
        /// <param name="basePlatform">BasePlatform that became attribute and can be used to exception handling.</param>
        /// <returns></returns>
        static public Int32 DoPow2RangeCheck(object currentValue, DeviceExtensionBase basePlatform)
        {
            int theCurrentValue = 0;
            try
            {
                theCurrentValue = (Int32)Convert.ChangeType(currentValue, typeof(Int32));
            }
            catch (InvalidCastException)
            {
                throw new ArgumentException();
            }

            // Values below 1 become 1. Other values are rounded up to the next power of two, for
            // example 5 becomes 8 and 64 stays 64.
            int n = 1;
            if (theCurrentValue < n)
            {
                if (basePlatform.IsAutomated)
                {
                    throw new ArgumentException();
                }
                theCurrentValue = n;
            }
            else
            {
                // The loop only reaches 2^30, so inputs above 2^30 come back unchanged even if
                // they are not a power of two.
                for (int aLoop = 1; aLoop < 32; aLoop++)
                {
                    if (theCurrentValue == n)
                    {
                        break;
                    }
                    if (theCurrentValue < n)
                    {
                        if (basePlatform.IsAutomated)
                        {
                            throw new ArgumentException();
                        }
                        theCurrentValue = n;
                        break;
                    }
                    n = n * 2;
                }
            }
            return (theCurrentValue);
        }

        /// <summary>
        /// Helper function that converts the current value to an integer variable and checks if the value is
        /// even.
        /// </summary>
        /// <param name="currentValue">Property value that should be checked</param>
        /// <param name="OldValue">Old property value for closest value determination.</param>
        /// <param name="basePlatform">BasePlatform that became attribute and can be used to exception handling.</param>
        /// <returns></returns>
        static public Int32 DoModulo2RangeCheck(object currentValue, int OldValue, DeviceExtensionBase basePlatform)
        {
            int theCurrentValue = 0;

            try
            {
                theCurrentValue = (Int32)Convert.ChangeType(currentValue, typeof(Int32));
            }
            catch (InvalidCastException)
            {
                throw new ArgumentException();
            }

            // An odd value moves one step away from OldValue, keeping the direction of the edit.
            // For example, with an old value of 4, 5 becomes 6; with an old value of 8, 7 becomes
            // 6. Negative odd values also count as odd here.
            if (theCurrentValue % 2 != 0)
            {
                if (basePlatform.IsAutomated)
                {
                    throw new ArgumentException();
                }
                // If OldValue equals the odd value, it rounds down.
                if (OldValue < theCurrentValue)
                    theCurrentValue++;
                else
                    theCurrentValue--;
            }
            return (theCurrentValue);
        }

	}
}
