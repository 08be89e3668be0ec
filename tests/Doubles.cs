/*
 * Test doubles for the three interfaces the library takes from its caller. Each one keeps what it
 * receives in public fields that tests assert on, and returns values the test sets beforehand.
 * RecordingWindows serves both the printui.dll entry and the printer list, so one Calls list holds
 * those calls in the order the code under test makes them.
 */
using System;
using System.Collections.Generic;
using IXVEVO.CommonTools.CSI;
using IXVEVO.CommonTypes.CSI;

namespace IXVEVO.PDUObjects.CSI.Tests
{
    /// <summary>
    /// Records what the library logs.
    /// </summary>
    public class RecordingLogger : ILogger
    {
        /// <summary>
        /// Only error messages are kept; both LogInfo overloads drop their input. Tests can
        /// therefore check that something failed (Errors not empty) or that a given message was
        /// logged.
        /// </summary>
        public List<string> Errors = new List<string>();

        public void LogInfo(string message) { }

        public void LogInfo(string message, LogCat logCat) { }

        public void LogError(string message) { Errors.Add(message); }

        public void LogError(string message, LogCat logCat) { Errors.Add(message); }

        /// <summary>
        /// An exception is kept by its Message only, which is what
        /// RunCommand_FailsOnANonZeroCodeOrAnException looks for with Contains.
        /// </summary>
        public void LogError(Exception ex) { Errors.Add(ex.Message); }

        public void LogError(Exception ex, LogCat logCat) { Errors.Add(ex.Message); }
    }

    /// <summary>
    /// Records the process that the wrappers set up, and exits with ExitCode.
    /// </summary>
    public class RecordingProcessStart : IProcessStart
    {
        /// <summary>
        /// Path, Name and Command stay null until Setup runs, so a null Command shows that no
        /// process was set up.
        /// </summary>
        public string Path;
        public string Name;
        public string Command;
        public bool Started;
        /// <summary>
        /// GetReturnValue returns this as it is, so the test sets it before the code under test
        /// reads the exit code.
        /// </summary>
        public int ExitCode;

        public void Setup(string executablePath, string executableName, string command)
        {
            Path = executablePath;
            Name = executableName;
            Command = command;
        }

        public void Start() { Started = true; }

        /// <summary>
        /// Returns at once because no process runs; Start only sets Started.
        /// </summary>
        public void WaitForCompletion() { }

        public int GetReturnValue() { return ExitCode; }
    }

    /// <summary>
    /// Records, in order, the calls that reach printui.dll and the system's printer list.
    /// Every Get returns Printers; CancelAllPrintJobs fails for the printers in Stuck.
    /// </summary>
    public class RecordingWindows : IPrintUIAPI, ISystemPrinterProperties
    {
        /// <summary>
        /// Each entry is either a command line or a fixed-text record of a query or cancel
        /// ("printers of ...", "cancel ..."), and tests compare the whole list in order.
        /// </summary>
        public List<string> Calls = new List<string>();
        /// <summary>
        /// Every Get returns this same list instance, whatever driver or port is asked for.
        /// </summary>
        public List<string> Printers = new List<string>();
        public List<string> Stuck = new List<string>();
        public int PrintUIResult;
        /// <summary>
        /// When this is set, PrintUIEntry records the command line first and then throws, so the
        /// failed call still shows in Calls.
        /// </summary>
        public Exception PrintUIException;

        public int PrintUIEntry(string commandLine)
        {
            Calls.Add(commandLine);
            if (PrintUIException != null)
            {
                throw PrintUIException;
            }
            return PrintUIResult;
        }

        public List<string> GetPrinterInstances(string printDriverName)
        {
            Calls.Add("printers of " + printDriverName);
            return Printers;
        }

        public List<string> GetPrinterInstancesByPort(string printDriverModelName, string portName)
        {
            Calls.Add("printers of " + printDriverModelName + " on port " + portName);
            return Printers;
        }

        public List<string> GetPrinterInstancesBySubPort(string printDriverModelName, string portName)
        {
            Calls.Add("printers of " + printDriverModelName + " on sub port " + portName);
            return Printers;
        }

        public ReturnStatusType CancelAllPrintJobs(string printerName)
        {
            Calls.Add("cancel " + printerName);
            // A name listed in Stuck gives FAIL. Any other name gives OK, including one that is
            // not in Printers.
            return Stuck.Contains(printerName) ? ReturnStatusType.FAIL : ReturnStatusType.OK;
        }
    }
}
