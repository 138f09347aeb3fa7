/*
 * Address records for device reads and writes: five name parts select a parameter, and the result
 * is stored back into the same record.
 */
using System;

namespace DeviceWork
{
    public class ParamVal
    {
        public ParametrValue val;
        public string NameP1 = "";
        public string NameP2 = "";
        public string NameP3 = "";
        public string NameP4 = "";
        public string NameP5 = "";
    }
    public class ParamValArh
    {
        /// <summary>
        /// GetArhPars sets this to either a single ParametrValue (a quality marker) or an ArrayList
        /// of ParametrValue entries.
        /// </summary>
        public Object vals;
        public DateTime DateStart;
        public DateTime DateEnd;
        public string NameP1 = "";
        public string NameP2 = "";
        public string NameP3 = "";
        public string NameP4 = "";
        public string NameP5 = "";
    }
}
