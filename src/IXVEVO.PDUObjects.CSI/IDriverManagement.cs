using System;

namespace IXVEVO.PDUObjects.CSI
{
    /// <summary>
    /// Does things like find .inf file for driver name.
    /// </summary>
    public interface IDriverManagement
    {
        /// <summary>
        /// Gets the inf file path.
        /// </summary>
        /// <param name="infFile">Inf file to find.</param>
        /// <returns>Path of the inf file, or String.Empty for failure.</returns>
        string GetInfPath(string infFile);

        /// <summary>
        /// Register a custom inf file.
        /// </summary>
        /// <param name="infFile">Simple name of inf file.</param>
        /// <param name="infFilePath">Full path to inf file.</param>
        void SetInf(string infFile, string infFilePath); 
    }
}
