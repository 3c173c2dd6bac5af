using System;

namespace CEFileWiz
{
    /// <summary>
    /// One file to place in the image with its target location. The shortcut flag starts false
    /// unless the three-argument constructor sets it.
    /// </summary>
    public class csFile
    {
        private String sFile; //csFile class returns this string
        private String sLocation; //csFile class returns this string
        private bool bShortcut; //csFile class returns this bool

        /// <summary>
        /// Constructor for csFile
        /// </summary>
        /// <param name="strFile">File to copy</param>
        /// <param name="strLocation">Location to copy to</param>
        public csFile(String strFile, String strLocation)
        {
            sFile = strFile;
            sLocation = strLocation;
            // A shortcut is opt-in: without the flag, callers reading GetShortcut see false.
            bShortcut = false;
        }
        /// <summary>
        /// Constructor for csFile with shortcut
        /// </summary>
        /// <param name="strFile">File to copy</param>
        /// <param name="strLocation">Location to copy to</param>
        /// <param name="bSetShortcut">Create shortcut, strLocation\strFile</param>
        public csFile(String strFile, String strLocation, bool bSetShortcut)
        {
            sFile = strFile;
            sLocation = strLocation;
            bShortcut = bSetShortcut;
        }

        public String GetFile()
        {
            return sFile;
        }

        /// <summary>
        /// The flag can change after construction, so GetShortcut reflects the last call here
        /// rather than the constructor argument.
        /// </summary>
        public void SetShortcut(bool bEnableShortcut)
        {
            bShortcut = bEnableShortcut;
        }
        
        public bool GetShortcut()
        {
            return bShortcut;
        }

        public String GetLocation()
        {
            return sLocation;
        }
        
        /// <summary>
        /// The setters store the value as given with no checks, so null or empty names and
        /// locations are kept and returned unchanged.
        /// </summary>
        public void SetFile(String strFile)
        {
            sFile = strFile;
        }

        public void SetLocation(String strLocation)
        {
            sLocation = strLocation;
        }
    }
}
