namespace LanraNia.Core.Helpers
{
    /// <summary>
    /// Value helper.
    /// </summary>
    public static class ValueHelper
    {
        /// <summary>
        /// Maps the value.
        /// </summary>
        /// <returns>The value.</returns>
        /// <param name="value">Value.</param>
        /// <param name="fromSource">From source.</param>
        /// <param name="toSource">To source.</param>
        /// <param name="fromTarget">From target.</param>
        /// <param name="toTarget">To target.</param>
        public static decimal MapValue(decimal value, decimal fromSource, decimal toSource, decimal fromTarget, decimal toTarget)
        {
            // Linear map, e.g. 5 in 0..10 onto 100..200 gives 150. Values outside the source range
            // extrapolate. Equal source bounds throw DivideByZeroException.
            return (value - fromSource) / (toSource - fromSource) * (toTarget - fromTarget) + fromTarget;
        }
    }
}
