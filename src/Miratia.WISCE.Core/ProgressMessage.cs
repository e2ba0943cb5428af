using System;
using System.ComponentModel;
using Miratia.WISCE.Common;
using Miratia.WISCE.Common.ICore;
using Miratia.WISCE.Licence;
using LicenseManager = System.ComponentModel.LicenseManager;

namespace Miratia.WISCE.Core
{
	/// <summary>
	/// A message to notify of the progress of a lengthy operation.
	/// </summary>
	[LicenseProvider(typeof(LicenceProvider))]
    public class ProgressMessage : IProgressMessage, IDisposable
    {
        // Fields
        private string message;
        private int percent;
        private bool canCancel;
        private bool hasMessage;
        private bool hasProgress;
        /// <summary>
        /// The cycle count is tracked apart from the percentage, with its own flag, so a message
        /// can carry either, both or neither.
        /// </summary>
        private int cycles;
        private bool hasCycles;
        /// <summary>
        /// These two values bound the progress percentage to the range 0 to 100 inclusive.
        /// </summary>
        private static int MaxPercent = 100;
        private static int MinPercent = 0;

        // Constructors

        /// <summary>
		/// Initializes a new instance of the ProgressMessage class.
		/// </summary>
		/// <param Name="message">The message.</param>
		/// <param Name="percent">The progress percentage.</param>
		/// <param Name="canCancel">True if the operation can be cancelled.</param>
		/// <param Name="cycles">The current cycle in a long running task.</param>
		public ProgressMessage(string message, int percent, bool canCancel, int cycles)
		{
			this.message = message;
			this.hasMessage = message != null;
			this.percent = percent;
			this.hasProgress = true;
			this.canCancel = canCancel;
			this.cycles = cycles;
			this.hasCycles = true;
		}

        // Methods
        /// <summary>
        /// Disposes the <see cref="Miratia.WISCE.Core.ProgressMessage"/> object.
        /// </summary>
        /// <param Name="disposing">True if managed resources should be disposed</param>
        /// <remarks>Managed references not disposed as all references are shared.</remarks>
        protected virtual void Dispose(bool disposing)
        {
          
        }

        /// <summary>
        /// Disposes the <see cref="Miratia.WISCE.Core.ProgressMessage"/> object.
        /// </summary>
        public void Dispose()
        {
            // Passes true, so managed clean-up is requested. The remarks on Dispose(bool) say
            // shared references are left alone.
            this.Dispose(true);
        }

        /// <summary>
        /// Returns a String that represents this <see cref="Miratia.WISCE.Core.ProgressMessage"/>.
        /// </summary>
        /// <returns>
        /// A String that represents this <see cref="Miratia.WISCE.Core.ProgressMessage"/>.
        /// </returns>
        public override string ToString()
        {
            // Returns null rather than text, so callers that format this object must allow for a
            // null string.
            return null;
        }

        /// <summary>
        /// A null or empty message ends the check at once, so such a message passes through without
        /// further checks.
        /// </summary>
        private void CheckMessage()
        {
            if (string.IsNullOrEmpty(this.Message))
            {
                return;
            }
        }

        static ProgressMessage()
        {
            // Licence check on first use. A failure makes the message type unusable for the rest
            // of the process.
            LicenseManager.Validate(typeof(ProgressMessage));
        }

        // Properties

        /// <summary>
        /// Gets the topic name.
        /// </summary>
        /// <value>The topic for the observer to subscribe to for reciept of all progress messages.</value>
        public static string TopicName { get; } = TopicType.Progress;

        /// <summary>
        /// Returns the progress message
        /// </summary>
        public virtual string Message { get; }

        /// <summary>
        /// Returns the progress percentage
        /// </summary>
        public virtual int Percent { get; }

        /// <summary>
        /// Gets the current cycle in a long running task
        /// </summary>
        public virtual int Cycles { get; }

        /// <summary>
        /// Gets a value indicating whether this instance has message.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance has message; otherwise, <c>false</c>.
        /// </value>
        public virtual bool HasMessage { get; }

        /// <summary>
        /// Gets a value indicating whether this instance has percent.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance has percent; otherwise, <c>false</c>.
        /// </value>
        public virtual bool HasProgress { get; }

        /// <summary>
        /// Gets a value indicating whether this instance has cycles.
        /// </summary>
        /// <value>
        ///     <c>true</c> if this instance has cycles; otherwise, <c>false</c>.
        /// </value>
        public virtual bool HasCycles { get; }

        /// <summary>
        /// Returns a flag indicating if the message is valid.
        /// </summary>
        public bool IsValid { get; }

        /// <summary>
        /// Flag indicating if the operation that generated this status message can
        /// be cancelled
        /// </summary>
        public bool CanCancel { get; }
    }
}
