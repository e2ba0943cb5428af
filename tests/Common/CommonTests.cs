using System;
using System.ComponentModel;
using System.IO;
using Miratia;
using Miratia.WISCE;
using Miratia.WISCE.Common;
using Miratia.WISCE.Plugins;
using Xunit;

// the program keeps one log and one core per process: tests that touch them run one at a time
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace System.Runtime.CompilerServices
{
    [AttributeUsage(AttributeTargets.Method, Inherited = false)]
    sealed class ModuleInitializerAttribute : Attribute { }
}

namespace Miratia.WISCE.Tests
{
    static class CoreSetup
    {
        // As Program.Main does, the core is made on the forms thread before any control: its
        // notifications are then delivered on their own thread, in order. Under Mono every
        // WindowsFormsSynchronizationContext posts to one control, made on the thread that first
        // uses the type, so that thread is the one the tests run on.
        [System.Runtime.CompilerServices.ModuleInitializer]
        internal static void MakeCoreOnTheTestThread()
        {
            System.Threading.SynchronizationContext context = System.Threading.SynchronizationContext.Current;
            System.Threading.SynchronizationContext.SetSynchronizationContext(null);
            Miratia.WISCE.Core.WISCECore.Data.ToString();
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(System.Windows.Forms.WindowsFormsSynchronizationContext).TypeHandle);
            System.Threading.SynchronizationContext.SetSynchronizationContext(context);
        }
    }
}

namespace Miratia.WISCE.Tests.Common
{
    public class VersionTests
    {
        [Fact]
        public void VersionParsesPacksAndUnpacks()
        {
            WMVersion parsed = new WMVersion("3.12.7");
            Assert.Equal(WMVersion.MAKE_VERSION(3, 12, 7), parsed.GetVersion);
            WMVersion packed = new WMVersion(parsed.GetVersion);
            Assert.Equal("3.12.7", packed.ToString());
            // a 16-bit version holds only major and minor
            Assert.Equal("1.2.0", new WMVersion(0x0102, 16).ToString());
        }

        [Fact]
        public void RevisionConverterRoundTripsAndDefaultsMissingPatchLevel()
        {
            TypeConverter converter = TypeDescriptor.GetConverter(typeof(WMRevision));
            WMRevision revision = (WMRevision)converter.ConvertFrom("2.5");
            Assert.Equal(2, revision.Major);
            Assert.Equal(5, revision.Minor);
            Assert.Equal(0, revision.PatchLevel);
            Assert.Equal("2.5.0", converter.ConvertTo(revision, typeof(string)));
        }
    }

    public class ResultTests
    {
        [Fact]
        public void ResultStringNamesTheCodeAndSuccessIsNonNegative()
        {
            Assert.Equal("WMR_TIMEOUT", WMResult.WMResultString(WM_RESULT.WMR_TIMEOUT));
            Assert.True(WMResult.WM_SUCCEEDED(WM_RESULT.WMR_SUCCESS));
            Assert.False(WMResult.WM_SUCCEEDED(WM_RESULT.WMR_TIMEOUT));
            Assert.True(WMResult.WM_IS_COMM_ERR(WM_RESULT.WMR_TIMEOUT));
            Assert.False(WMResult.WM_IS_COMM_ERR(WM_RESULT.WMR_READ_ONLY));
        }
    }

    public class FileUtilsTests
    {
        [Fact]
        public void WriteDataReplacesALongerFile()
        {
            string file = Path.GetTempFileName();
            string error = null;
            Assert.True(FileUtils.WriteData(file, new byte[] { 1, 2, 3, 4, 5 }, ref error));
            Assert.True(FileUtils.WriteData(file, new byte[] { 9 }, ref error));
            Assert.Equal(new byte[] { 9 }, FileUtils.ReadData(file, ref error));
            File.Delete(file);
        }

        [Fact]
        public void ReadDataOfAMissingFileGivesAnError()
        {
            string error = null;
            Assert.Null(FileUtils.ReadData(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString()), ref error));
            Assert.False(string.IsNullOrEmpty(error));
        }
    }

    public class LoggingTests : Logging
    {
        [Fact]
        public void LogIsWrittenIntoItsFolderAndOldSessionsAreCleanedOldestFirst()
        {
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            CloseLog("test start");
            sm_appData = dir;
            sm_logFile = null;
            string logDir = Path.Combine(dir, WISCE_LOG_DIR);
            Directory.CreateDirectory(logDir);
            string prefix = Path.GetFileNameWithoutExtension(LogFileName);
            prefix = prefix.Substring(0, prefix.IndexOf('_') + 1);
            // seven older sessions, so the default limit of five deletes the two oldest
            for (int day = 1; day <= 7; day++)
                File.WriteAllText(Path.Combine(logDir, prefix + "2001-01-0" + day + "-00-00-00_0.log"), "old");

            InitLog("start", false);
            Log("hello log");
            CloseLog("end");

            Assert.True(File.Exists(LogFileName));
            Assert.Contains("hello log", File.ReadAllText(LogFileName));
            Assert.False(File.Exists(Path.Combine(logDir, prefix + "2001-01-01-00-00-00_0.log")));
            Assert.False(File.Exists(Path.Combine(logDir, prefix + "2001-01-02-00-00-00_0.log")));
            Assert.False(File.Exists(Path.Combine(logDir, prefix + "2001-01-03-00-00-00_0.log")));
            Assert.True(File.Exists(Path.Combine(logDir, prefix + "2001-01-07-00-00-00_0.log")));
            Directory.Delete(dir, true);
        }
    }
}
