/*
 * Names channel states as ushort values, leaving gaps before Canceled and Aborted.
 */
namespace Resources {
    internal enum ChannelState : ushort { Unspecified = 0, Ready = 1, Active = 2, Paused = 3, Finished = 4, Failed = 5, Canceled = 20, Aborted = 30, }
}
