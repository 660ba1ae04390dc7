/*
 * Appends timestamped error entries to logger.log in the current working directory. If the file is
 * missing, it is first created with a one-line header.
 */
using System;
using System.IO;

namespace UpgradeModule.Logger
{
    public static class Logger
    {
        private readonly static string FILE_NAME = "logger.log";
        public static void CreateLoggerFile()
        {

            if (!File.Exists(FILE_NAME))
            {
                var stream = new StreamWriter(FILE_NAME);
                stream.Write("{0:dd.MM.yyyy HH:mm:ss} - Create logger.log File", DateTime.Now);
                stream.Close();
            }
        }

        public static void Write(string message, string stackTrace, string name="unkonwn")
        {
            var stream = new StreamWriter(FILE_NAME, true);
            // Placeholder {3} is the writer's newline, so each entry starts after a blank line and
            // puts its message and stack trace on their own tab-indented lines.
            stream.WriteLine("{3}{3}{0:dd.MM.yyyy HH:mm:ss} \tName: {4}; {3}\tMessage: {1}; {3}\tStackTrace: {2};",
                DateTime.Now, message, stackTrace, stream.NewLine, name);
            stream.Close();
        }
    }
}
