using System;

namespace CEFileWiz
{
    // Simple class to create and modify Sysgens
    class csSysgens
    {
        // Colum[0]
        private String SYSGEN;

        /// Column[1]
        private String Value;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="strSysgen">Sysgen to create or modify</param>
        /// <param name="strValue">Value to set for Sysgen</param>
        public csSysgens(String strSysgen, String strValue)
        {
            SYSGEN = strSysgen;
            Value = strValue;
        }

        /// <summary>
        /// Pairs a Sysgen name (column 0) with its value (column 1); both are stored as given, with
        /// no checks.
        /// </summary>
        public void setSysgen(String Sysgen)
        {
            SYSGEN = Sysgen;
        }

        public void setValue(String sValue)
        {
            Value = sValue;
        }

        public String getSysgen()
        {
            return SYSGEN;
        }

        /// <summary>
        /// Take new Sysgen and Value and set instance vars
        /// </summary>
        /// <param name="Sysgen">Sysgen to create or modify</param>
        /// <param name="sValue">Value to set for Sysgen</param>
        public void SetValues(String Sysgen, String sValue)
        {
            SYSGEN = Sysgen;
            Value = sValue;
        }

        public String getValue()
        {
            return Value;
        }
    }
}
