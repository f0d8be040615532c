/*
 * Appends timestamped lines to syslog.txt in the Doozy folder when enableSyslog is set, one writer
 * at a time.
 */
using System;
using System.IO;
using System.Text;

namespace Doozy
{
    class syslog
    {

        static Object locker = new Object();
        static public bool enableSyslog = false;

        static public void WriteToFile(string text)
        {
            if (enableSyslog)
            {


                // Concurrent callers append whole lines one after another; the file is opened and
                // closed on each call, and FileShare.Read lets others read it meanwhile.
                lock (locker)
                {

                    System.IO.Directory.CreateDirectory(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "Doozy"));

                    FileStream aFile = new FileStream(Environment.GetFolderPath(Environment.SpecialFolder.Personal) + @"\Doozy\syslog.txt", FileMode.Append, FileAccess.Write, FileShare.Read);
                    using (StreamWriter sw = new StreamWriter(aFile, System.Text.Encoding.Unicode))
                    {
                        sw.WriteLine(DateTime.Now.ToString() + " : " + text.ToString());
                    }
                }
            }
        }
    }
}
