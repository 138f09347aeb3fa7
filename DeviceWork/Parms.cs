/*
 * Declares a struct of four strings, two DateTimes and an object payload, plus a void delegate
 * taking two objects.
 */
using System;
using System.Data.SqlClient;
using SerialTepl;
using System.IO.Ports;
namespace DeviceWork
{
    public struct Parms
    {
        public string NameP2;
        public string NameP3;
        public string NameP4;
        public string NameP5;
        public DateTime Date1;
        public DateTime Date2;
        /// <summary>
        /// Typed as object, so readers must cast it back to the stored type.
        /// </summary>
        public object DATA;
    }
    public delegate void SendDataProc(object owner, object DATA);
}
