/*
 * Keeps a case-insensitive map from INF file names to recorded paths. SetInf stores a path under
 * only the file-name part of its argument and replaces any earlier entry. GetInfPath looks up the
 * same part, so "C:\drv\a.inf" and "A.INF" find one entry. Unknown names come back unchanged.
 */
using System;
using System.Collections.Generic;
using IXVEVO.CommonTools.CSI;
using System.IO;

namespace IXVEVO.PDUObjects.CSI
{
    public class DriverManagement : IDriverManagement
    {
        Dictionary<string, string> m_infDictionary = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        private ILogger m_logger = null;

        public DriverManagement(ILogger logger)
        {
            m_logger = logger;
        }

        public string GetInfPath(string infFile)
        {
            string infFileName = Path.GetFileName(infFile);

            if (m_infDictionary.ContainsKey(infFileName))
                return m_infDictionary[infFileName];
            else
                return infFile;
        }
        public void SetInf(string infFile, string infFilePath)
        {
            string infFileName = Path.GetFileName(infFile);

            m_logger.LogInfo("setting inf: " + infFileName + " = " + infFilePath, LogCat.PduCommon);
            m_infDictionary[infFileName] = infFilePath;
        }
    }
}
