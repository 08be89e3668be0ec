namespace IXVEVO.CommonTools.CSI
{
    public static class ObjectExtensions
    {
        /// <summary>
        /// Tells whether an object is null.
        /// </summary>
        /// <param name="obj">Object to test.</param>
        /// <returns>True when obj is null.</returns>
        public static bool IsNull(this object obj)
        {
            return obj == null;
        }
    }
}
