/*
 * Writes sample events through NLog: the command-line arguments, a file-opening context with a
 * key-value pair, a find-file handle with its raw value, and a wrapped exception that carries
 * data, then shuts logging down.
 */
using System;
using System.Collections.Generic;
using dnGREP.WPF;
using NLog;
using Windows.Win32.Storage.FileSystem;

// NLog.config, copied beside the program, loads the ${xml} renderer by its assembly name.
Logger logger = LogManager.GetLogger("Example");

logger.Info("Arguments", (object[])args);

var context = new OpenFileContext("notepad", "readme.txt");
logger.Info("Open file", new KeyValuePair<string, string>("editor", context.EditorName), context);

var handle = (FindFileHandle)42;
logger.Debug("Find handle", (nint)handle, handle.IsNull);

try
{
    try
    {
        throw new ArgumentException("inner failure");
    }
    catch (ArgumentException inner)
    {
        // Wrapping the caught exception gives the logged exception an inner chain.
        var outer = new InvalidOperationException("outer failure", inner);
        outer.Data["file"] = "readme.txt";
        throw outer;
    }
}
catch (InvalidOperationException ex)
{
    logger.Error(ex, "Could not open the file");
}

// Flushes the targets before exit so buffered events are not lost.
LogManager.Shutdown();
