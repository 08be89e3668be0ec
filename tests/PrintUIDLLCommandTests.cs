/*
 * Tests for PrintUIDLLCommand, which turns printer tasks into printui.dll command lines and
 * queries the system printer list to find printers to delete. One RecordingWindows object is
 * passed both as the printui.dll entry and as the printer list. Calls therefore shows in order how
 * queries, job cancels and command lines are interleaved. The shared DriverManagement lets a test
 * register an inf path before a command is built.
 */
using System;
using System.Collections.Generic;
using IXVEVO.CommonTypes.CSI;
using Xunit;

namespace IXVEVO.PDUObjects.CSI.Tests
{
    public class PrintUIDLLCommandTests
    {
        private readonly RecordingLogger m_logger = new RecordingLogger();
        private readonly RecordingWindows m_windows = new RecordingWindows();
        private readonly DriverManagement m_driverManagement;
        private readonly PrintUIDLLCommand m_command;

        public PrintUIDLLCommandTests()
        {
            m_driverManagement = new DriverManagement(m_logger);
            m_command = new PrintUIDLLCommand(m_logger, m_windows, m_driverManagement, m_windows);
        }

        [Fact]
        public void InstallPrinterToPort_PassesAnUnregisteredInfAsGiven()
        {
            var result = m_command.InstallPrinterToPort("Office", "HP Universal", "MAC_00-11-22-33-44-55", "hpcu255u.inf");

            Assert.Equal(ReturnStatusType.OK, result);
            Assert.Equal(new[] { @"/if /b ""Office"" /m ""HP Universal"" /r ""MAC_00-11-22-33-44-55"" /f ""hpcu255u.inf"" /q" }, m_windows.Calls);
        }

        /// <summary>
        /// SetInf registers an inf file name with a full path. The lookup must ignore case, since
        /// the upper-case name still resolves to the registered path.
        /// </summary>
        [Fact]
        public void InstallPrinterToPort_UsesTheFullPathOfAnInfRegisteredWithSetInf()
        {
            m_driverManagement.SetInf("hpcu255u.inf", "/drivers/hp/hpcu255u.inf");

            m_command.InstallPrinterToPort("Office", "HP Universal", "PORT", "HPCU255U.INF");

            Assert.Equal(new[] { @"/if /b ""Office"" /m ""HP Universal"" /r ""PORT"" /f ""/drivers/hp/hpcu255u.inf"" /q" }, m_windows.Calls);
        }

        /// <summary>
        /// Jobs are cancelled for each printer of the driver before any delete. A printer whose
        /// cancel fails (here Stuck) is skipped and gets no /dl line, yet the overall result stays
        /// OK.
        /// </summary>
        [Fact]
        public void DeletePrintDriverInstances_DeletesOnlyPrintersWhoseJobsWereCancelled()
        {
            m_windows.Printers.AddRange(new[] { "Stuck", "Office" });
            m_windows.Stuck.Add("Stuck");

            var result = m_command.DeletePrintDriverInstances("HP Universal");

            Assert.Equal(ReturnStatusType.OK, result);
            Assert.Equal(new[] { "printers of HP Universal", "cancel Stuck", "cancel Office", @"/dl /n ""Office"" /q" }, m_windows.Calls);
        }

        /// <summary>
        /// Both deletes query a narrower list, by port or by USB sub port, then run the same
        /// cancel-then-delete sequence for each printer found.
        /// </summary>
        public static IEnumerable<object[]> DeleteByPortJobs()
        {
            yield return new object[] { new Func<PrintUIDLLCommand, ReturnStatusType>(c => c.DeletePrintInstance("HP Universal", "IP_10.0.0.5")), "printers of HP Universal on port IP_10.0.0.5" };
            yield return new object[] { new Func<PrintUIDLLCommand, ReturnStatusType>(c => c.DeleteUSBPrintInstance("HP Universal", "USB001")), "printers of HP Universal on sub port USB001" };
        }

        [Theory]
        [MemberData(nameof(DeleteByPortJobs))]
        public void DeleteByPort_DeletesThePrintersOnThePort(Func<PrintUIDLLCommand, ReturnStatusType> job, string expectedQuery)
        {
            m_windows.Printers.Add("Office");

            Assert.Equal(ReturnStatusType.OK, job(m_command));
            Assert.Equal(new[] { expectedQuery, "cancel Office", @"/dl /n ""Office"" /q" }, m_windows.Calls);
        }

        /// <summary>
        /// RemovePrinterDriver returns printui.dll's raw integer code instead of a status, so 1
        /// comes back unchanged.
        /// </summary>
        [Fact]
        public void RemovePrinterDriver_ReturnsPrintUIsCode()
        {
            m_windows.PrintUIResult = 1;

            Assert.Equal(1, m_command.RemovePrinterDriver("HP Universal"));
            Assert.Equal(new[] { @"/dd /m ""HP Universal"" /q" }, m_windows.Calls);
        }

        /// <summary>
        /// Each row pairs a task with the exact command line it must send. Here /q comes before /n,
        /// while in the /dl delete command /n comes first.
        /// </summary>
        public static IEnumerable<object[]> PrinterJobs()
        {
            yield return new object[] { new Func<PrintUIDLLCommand, ReturnStatusType>(c => c.PrintWindowsTestPage("Office")), @"/k /q /n ""Office""" };
            yield return new object[] { new Func<PrintUIDLLCommand, ReturnStatusType>(c => c.SetDefaultPrinter("Office")), @"/y /q /n ""Office""" };
            yield return new object[] { new Func<PrintUIDLLCommand, ReturnStatusType>(c => c.SetPrinterComment("Office", "2nd floor")), @"/Xs /q /n ""Office"" comment ""2nd floor""" };
        }

        [Theory]
        [MemberData(nameof(PrinterJobs))]
        public void PrinterJob_SendsItsCommandToPrintUI(Func<PrintUIDLLCommand, ReturnStatusType> job, string expectedCommand)
        {
            Assert.Equal(ReturnStatusType.OK, job(m_command));
            Assert.Equal(new[] { expectedCommand }, m_windows.Calls);
        }

        /// <summary>
        /// A non-zero code gives FAIL. A thrown exception is caught, logged by its message and also
        /// gives FAIL instead of propagating.
        /// </summary>
        [Fact]
        public void RunCommand_FailsOnANonZeroCodeOrAnException()
        {
            m_windows.PrintUIResult = 5;
            Assert.Equal(ReturnStatusType.FAIL, m_command.RunCommand("/y /q /n \"Office\""));

            m_windows.PrintUIException = new DllNotFoundException("printui.dll");
            Assert.Equal(ReturnStatusType.FAIL, m_command.RunCommand("/y /q /n \"Office\""));
            Assert.Contains("printui.dll", m_logger.Errors);
        }

        /// <summary>
        /// A null or empty command counts as OK and never reaches printui.dll, even though
        /// PrintUIResult is set to a code that would otherwise give FAIL.
        /// </summary>
        [Theory]
        [InlineData(null)]
        [InlineData("")]
        public void RunCommand_IsOKWithoutCallingPrintUIWhenThereIsNothingToRun(string commandParams)
        {
            m_windows.PrintUIResult = 5;

            Assert.Equal(ReturnStatusType.OK, m_command.RunCommand(commandParams));
            Assert.Empty(m_windows.Calls);
        }
    }
}
