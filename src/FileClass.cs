/*
 * Holds one file's details, including assembly name, path, key, version and locale, as public
 * fields that callers read and write directly with no checks.
 */
using System;

namespace CEFileWiz
{
    public class FileClass
    {
        public String strFilename;
        public bool bIsNet;
        public String strPublicKey;
        public String strInternalName;
        public String strInternalVersion;
        public String strLocale;
        public String strFullAssemblyName;
        public String strAssemblyPath;

        /// <summary>
        /// Every string starts as null and bIsNet as false, so callers must null-check any field
        /// not yet set.
        /// </summary>
        public FileClass()
        {
            bIsNet = false;
            strFilename = null;
            strPublicKey = null;
            strInternalName = null;
            strInternalVersion = null;
            strLocale = null;
            strFullAssemblyName = null;
            strAssemblyPath = null;
        }
    }
}
