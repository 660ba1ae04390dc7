/*
 * Static text logger writing to logger.log, resolved against the current working directory.
 * CreateLoggerFile writes a header only when that file is absent.
 */
using System;
using System.IO;

namespace DataCotainerModule.Logger
{
    public static class Logger
    {
        private static readonly string FILE_NAME= "logger.log";
        public static void CreateLoggerFile()
        {
            if(!File.Exists(FILE_NAME))
            {
                var sw = new StreamWriter(FILE_NAME);
                sw.Write("{0:dd.MM.yyyy HH:mm:ss} - Create logger.log File", DateTime.Now);
                sw.Close();
            }
        }

        public static void Write(string message, string stackTrace, string name = "unkonwn")
        {
            // Append mode creates the file if needed. Each entry starts with two line breaks, then
            // the time, name, message and stack trace.
            var sw = new StreamWriter(FILE_NAME, true);
            sw.WriteLine("{3}{3}{0:dd.MM.yyyy HH:mm:ss} \tName: {4}; {3}\tMessage: {1}; {3}\tStackTrace: {2};", DateTime.Now, message,
                stackTrace, sw.NewLine, name);
            sw.Close();
        }

    }

}
