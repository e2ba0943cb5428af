namespace Miratia.WISCE.Common
{
    /// <summary>
    /// Enum to differentiate between control types for handling by the core library.
    /// </summary>
    public enum ControlTypeEnum
    {
        /// <summary>
        /// An anonymously typed control; will be used as Device Presenter decides is appropriate for
        /// the control's properties. This is the normal control type and has no additional
        /// functionality.
        /// </summary>
        /// <seealso cref="Library.ControlValueHandling"/>
        Unknown = -1,

        Default = 0,

        /// <summary>
        /// A control checking a DSP acknowledge bit; control write is acknowledged by DSP updating a
        /// host-accessible location. Some control parameters which are slow to write provide an
        /// acknowledge bit to overcome this rather than using a plain interface read to check the write has
        /// completed.
        /// </summary>
        /// <seealso cref="Library.ControlValueHandling"/>
        Acknowledged = 1,

        /// <summary>
        /// Control used exclusively for indicating when an event has occurred and no other data setting.
        /// </summary>
        EventControl = 2,

        /// <summary>
        /// A DSP-measured headphone impedance.
        /// </summary>
        /// <seealso cref="Library.ControlValueHandling"/>
        HeadphoneImpedance = 3,

        /// <summary>
        /// A control used for firmware event notifications.
        /// </summary>
        FwEventNotifier = 4,

        /// <summary>
        /// ControlType for filter IQ data
        /// </summary>
        IndirectBytes = 5,

        /// <summary>
        /// ControlType for doing host buffer IO
        /// </summary>
        HostBuffer = 6,

        // Control types an algorithm header's "controltype" annotation can give.
        AllowOverride = 7,
        ConstantOverride = 8,
        ConstantAlwaysWrite = 9,
        ConstantHideFromUser = 10,
        BypassRegister = 11,
        PressTest = 12,
        ReadOnly = 13
    }
}
