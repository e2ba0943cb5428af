/*
 * Keeps a bounded, oldest-first history of register commands in a ring buffer and records a
 * command for each element of every region write announced on the core's region-change topic.
 * Initialise sizes the buffer to 1000, turns recording on and subscribes HandleRegChanges to that
 * topic. Each write becomes an OP_WRITE RegisterCmd through RegionChangeTypeMask and
 * ChangesToRegisterCmd, then goes into the buffer through Add. Start, Count and Size are shared by
 * Add, GetEntry, Resize and Clear: logical index i lives at slot (Start + i) % Size.
 * SaveHistoryFile passes the history, oldest first, to RegisterFile.RegWriteCommands.
 */
#region



using System;
using System.Collections.Generic;
using Miratia;
using Miratia.WISCE.Common;
using Miratia.WISCE.Common.ICore;

#endregion

namespace Miratia.WISCE.Core.TextFiles
{
    #region Enumerations

    /// <summary>
    /// Describe value type
    /// </summary>
    public enum CmdValueType
    {
        /// <summary>
        /// Value does not exist.
        /// </summary>
        CMD_VALUE_NONE = 0,

        /// <summary>
        /// CMD_VALUE_INTEGER below aliases CMD_VALUE_SIGNED_INTEGER, so both names share the value
        /// 2 and Enum.ToString on 2 may give either name.
        /// </summary>
        CMD_VALUE_REGVAL = 1,

        CMD_VALUE_SIGNED_INTEGER = 2,

        CMD_VALUE_INTEGER = CMD_VALUE_SIGNED_INTEGER,

        CMD_VALUE_UNSIGNED_INTEGER = 3,

        CMD_VALUE_STRING = 4,

        CMD_VALUE_VARIABLE = 5,

        CMD_VALUE_REGISTER = 6,

        CMD_VALUE_SPECIAL_VALUE = 7
    }

    /// <summary>
    /// Describe Register operation
    /// </summary>
    public enum REG_OP
    {
        OP_UNKNOWN = 0x0000,

        /// <summary>
        /// OP_REGOP_START and OP_REGOP_END alias OP_WRITE and OP_HDA_GET, so the register
        /// operations span 1 to 9; block write and read, at 0x0A and 0x0B, lie above that bound.
        /// </summary>
        OP_REGOP_START = 0x0001,

        OP_WRITE = OP_REGOP_START,

        /// <summary>
        /// OP_SETBIT and OP_MASK share values with OP_OR and OP_AND, so a stored operation cannot
        /// tell which name was meant.
        /// </summary>
        OP_OR = 0x0002,

        OP_SETBIT = OP_OR,

        OP_AND = 0x0003,

        OP_MASK = OP_AND,

        OP_SETFIELD = 0x0004,

        OP_CLEARFIELD = 0x0005,

        OP_READ = 0x0006,

        OP_CHECK = 0x0007,

        OP_HDA_SET = 0x0008,

        OP_HDA_GET = 0x0009,

        OP_REGOP_END = OP_HDA_GET,

        OP_BLOCK_WRITE = 0x000A,

        OP_BLOCK_READ = 0x000B,

        /// <summary>
        /// Non-register commands start at 0x0100, and comments and empty lines start at 0x0200.
        /// </summary>
        OP_SHOW = 0x0100,

        OP_LOAD_FILE = 0x0101,

        OP_LOAD_FILE_STARTING = 0x0102,

        OP_DUMP_TO_FILE = 0x0103,

        OP_RESET = 0x0104,

        OP_WAKE = 0x0105,

        OP_WAIT = 0x0106,

        OP_DISPLAY = 0x0107,

        OP_HELP = 0x0108,

        OP_QUIT = 0x0109,

        OP_PROMPT = 0x010A,

        OP_MESSAGE = 0x010B,

        OP_SET_DEF_INSTREAM = 0x010C,

        OP_SET_DEF_OUTSTREAM = 0x010D,

        OP_SET_RECORD_SOURCE = 0x010E,

        OP_LOAD_PROFILE = 0x010F,

        OP_WRITE_PROFILE = 0x0110,

        OP_SET_PARAM = 0x0111,

        OP_CODEGEN = 0x0112,

        OP_CONVERT_DEVICE = 0x0113,

        OP_WRITE_DEVICE_HEADER = 0x0114,

        OP_ISENSE = 0x0115,

        OP_STIMFILE = 0x0116,

        OP_LOAD_FIRMWARE = 0x0117,

        OP_LOAD_BINARY = 0x0118,

        OP_LOAD_FIRMWARE_STARTING = 0x0119,

        OP_LOAD_FIRMWARE_ABORTED = 0x011A,

        OP_COMMENT = 0x0200,

        OP_NONE = 0x0201,

        OP_UNSUPPORTED = 0xFFFF
    }

    #endregion Enumerations

    /// <summary>
    /// Command history class maintains a history of commands with a
    /// strictly-limited size and provides facilities to replay commands in a ring buffer.
    /// </summary>
    public class CommandHistory : Subscriber, IDisposable
    {
        #region Member Variables

        #region Internal Types

        /// <summary>
        /// Holds an owner and an enabled flag that are set only by the constructor.
        /// </summary>
        private class CallbackState
        {
            public CallbackState(object owner, bool enabled)
            {
                Owner = owner;
                Enabled = enabled;
            }

            public bool Enabled
            {
                get; private set;
            }

            public object Owner
            {
                get; private set;
            }

            public static string Name
            {
                get { return default(string); }
            }
        }

        #endregion Internal Types
        #region Static Variables
        #endregion Static Variables
        #region Methods

        #region Construction/Destruction

        /// <summary>
        /// Backing slots of the ring; its length is kept equal to Size by Resize.
        /// </summary>
        private RegisterCmd[] m_entries = new RegisterCmd[0];
        private bool m_enabled;

        public CommandHistory()
        {
            Initialise();
        }

        private void Initialise()
        {
            // Resize runs while Count is still 0, so nothing is copied and the buffer simply gets
            // 1000 empty slots.
            Resize(1000);
            m_enabled = true;
            // The history hears every region change on the core's topic.
            INotificationManager notifications = Miratia.WISCE.Core.WISCECore.Data.Notifications;
            // The topic is added only when the manager does not list it yet, so an existing topic
            // is reused.
            if (Array.IndexOf(notifications.GetTopicNames(), RegionChange.TopicName) < 0)
                notifications.AddTopic(RegionChange.TopicName);
            // The handler is assigned before subscribing, so it is in place from the moment the
            // history is registered.
            OnMessage = HandleRegChanges;
            notifications.Subscribe(this, RegionChange.TopicName);
        }

        public int Size
        {
            get; private set;
        }

        /// <summary>
        /// Physical slot of the oldest entry; it moves only when Add overwrites a full buffer.
        /// </summary>
        public int Start
        {
            get; private set;
        }

        /// <summary>
        /// Number of entries held, from 0 up to Size.
        /// </summary>
        public int Count
        {
            get; private set;
        }

        /// <summary>
        /// GetEntry reads the old array with the old Start and Count, so the copy must finish
        /// before m_entries and the counters are replaced. Example: Size 4, Start 2, Count 4,
        /// Resize(2) gives keep 2 and copies logical 2 and 3, which are slots 0 and 1, into new
        /// slots 0 and 1. Resize(0) leaves an empty history that Add refuses.
        /// </summary>
        public Miratia.WM_RESULT Resize(int numentries)
        {
            // The newest entries are kept when the buffer shrinks.
            RegisterCmd[] entries = new RegisterCmd[numentries];
            int keep = Math.Min(Count, numentries);
            for (int i = 0; i < keep; i++)
                entries[i] = GetEntry(Count - keep + i);
            m_entries = entries;
            Size = numentries;
            Start = 0;
            Count = keep;
            return Miratia.WM_RESULT.WMR_SUCCESS;
        }

        /// <summary>
        /// Example: Size 3, Start 0, Count 3; the new command goes to slot 0, overwriting the
        /// oldest, and Start becomes 1, so the previous second entry is now index 0.
        /// </summary>
        public Miratia.WM_RESULT Add(RegisterCmd command, bool logCommand, bool force)
        {
            // A disabled history records only forced commands; a full one drops its oldest.
            if (!m_enabled && !force)
                return Miratia.WM_RESULT.WMR_SKIP;
            // Guards the modulo below, which would divide by zero after Resize(0).
            if (Size == 0)
                return Miratia.WM_RESULT.WMR_INSUFFICIENT_BUFFER;
            m_entries[(Start + Count) % Size] = command;
            if (Count < Size)
                Count++;
            else
                Start = (Start + 1) % Size;
            return Miratia.WM_RESULT.WMR_SUCCESS;
        }

        public Miratia.WM_RESULT Add(RegisterCmd command)
        {
            return Add(command, true, false);
        }

        /// <summary>
        /// Indexes out of range, including every index when the history is empty, return null
        /// before the modulo runs, so Size 0 is harmless here.
        /// </summary>
        public RegisterCmd GetEntry(int index)
        {
            // index 0 is the oldest entry.
            return (index < 0 || index >= Count) ? null : m_entries[(Start + index) % Size];
        }

        public Miratia.WM_RESULT Replay(List<ulong> registers)
        {
            return default(Miratia.WM_RESULT);
        }

        public Miratia.WM_RESULT Replay()
        {
            return default(Miratia.WM_RESULT);
        }

        /// <summary>
        /// Slots are nulled so their commands are no longer referenced; Size and the array length
        /// stay unchanged.
        /// </summary>
        public void Clear()
        {
            Array.Clear(m_entries, 0, m_entries.Length);
            Start = 0;
            Count = 0;
        }

        public bool IsEnabled()
        {
            return m_enabled;
        }

        public void Enable()
        {
            m_enabled = true;
        }

        public void Disable()
        {
            m_enabled = false;
        }

        /// <summary>
        /// Copies exactly Count entries, oldest first, so the file keeps the order in which
        /// commands were added; the writer's result is returned as is.
        /// </summary>
        public Miratia.WM_RESULT SaveHistoryFile(string filePath)
        {
            RegisterCmd[] entries = new RegisterCmd[Count];
            for (int i = 0; i < Count; i++)
                entries[i] = GetEntry(i);
            return RegisterFile.RegWriteCommands(filePath, entries);
        }

        /// <summary>
        /// Registers written to a device are recorded, one write command each.
        /// </summary>
        private void HandleRegChanges(object e, ITopicMessage t)
        {
            // Only write operations are recorded; other region changes and non-RegionChange
            // messages are ignored.
            if (t.Message is RegionChange && ((RegionChange)t.Message).Operation == RegionChangeOp.Write)
                RegionSingleRegister((RegionChange)t.Message);
        }

        private void WesStream_RegionBitFieldModified(RegionChange e)
        {
        }

        private void WesStream_RegionWaitModified(RegionChange e)
        {
        }
        #endregion

        #region For each RegionChangeElement



        /// <summary>
        /// Each element of the change becomes its own command, so a change with three elements adds
        /// three entries. Each goes through Add(command), so a disabled history drops them and a
        /// full one loses its oldest.
        /// </summary>
        private void RegionChangeTypeMask(RegionChange e, REG_OP t)
        {
            foreach (RegionChangeElement element in e.Elements)
            {
                RegisterCmd command = new RegisterCmd
                {
                    AccessType = e.Region.TransportDevice == null ? "Default" : e.Region.TransportDevice.Protocol.ToString(),
                    DeviceAddress = e.Region.TransportDevice == null ? 0 : e.Region.TransportDevice.DeviceAddress
                };
                ChangesToRegisterCmd(command, element);
                // Set after ChangesToRegisterCmd, which always writes OP_WRITE, so the operation
                // passed in is the one kept.
                command.Operation = t;
                Add(command);
            }
        }

        private void RegionBitSet(RegionChange e)
        {
        }

        private void RegionSingleRegister(RegionChange e)
        {
            RegionChangeTypeMask(e, REG_OP.OP_WRITE);
        }

        private void WesStream_FirmwareLoadAborted(FirmwareChange e)
        {
        }

        private void WesStream_FirmwareLoadStarting(FirmwareChange e)
        {
        }

        private void WesStream_FirmwareLoaded(FirmwareChange e)
        {
        }

        /// <summary>
        /// Fills address, value and register name from the changed element and sets OP_WRITE as the
        /// operation.
        /// </summary>
        private void ChangesToRegisterCmd(RegisterCmd e, RegionChangeElement t)
        {
            e.Operation = REG_OP.OP_WRITE;
            e.AddressValue = t.Element.Address;
            e.Value = t.NewValue;
            e.Identifier = t.Element.Name;
        }

        protected virtual void Dispose(bool disposing)
        {
            // Disposing empties the history but keeps its size.
            if (disposing)
                Clear();
        }


        /// <summary>
        /// Sealed, so subclasses change disposal only through Dispose(bool).
        /// </summary>
        public sealed override void Dispose()
        {
            Dispose(true);
        }
        #endregion

        #region Helpers

        #endregion

        #endregion

        #endregion
    }
}
