using System;
using System.IO;
using System.Web;

namespace FT.GenericBL
{
    public class ErrorLog
    {
        private static readonly Object objLock = new Object();

        // Appends one line (date and time, page, method, message) to ErrorLog.txt in the application's folder.
        public static void WriteLog(String strPage, String strMethod, String strMessage)
        {
            lock (objLock)
            {
                File.AppendAllText(Path.Combine(HttpRuntime.AppDomainAppPath, "ErrorLog.txt"),
                    DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " | " + strPage + " | " + strMethod + " | " + strMessage + Environment.NewLine);
            }
        }
    }
}
