/*
 * WelrotecOperation is a settable object that names an operation type, its string identifiers and a
 * RemoveWISCELicense flag, and it carries the outcome back in Successful and ErrorMessage.
 * WelrotecOperationCommand is an asynchronous UI command that also implements ISubscriber. It holds
 * one such operation together with completion, progress and step-count fields, a MessageHandler
 * and a fixed preparation message. It can be constructed with or without an operation.
 */
using Miratia.WISCE.Entities.Contracts;
using Miratia.WISCE.Entities;
using System.ComponentModel;

using Miratia.WISCE.Common.ICore;

namespace Miratia.WISCE.UI.Views.Commands.Implementation
{
    [LicenseProvider(typeof(Miratia.WISCE.Licence.LicenseProvider))]
    public class WelrotecOperation
    {
        static WelrotecOperation()
        {
            // As with the other licensed types, a failed check here leaves the type unusable for
            // the rest of the AppDomain.
            LicenseManager.Validate(typeof(WelrotecOperation));
        }

        private WelrotecOperationType _operation;
        public WelrotecOperationType Operation
        {
            get{return default(WelrotecOperationType);}
            set{}
        }

        private string[] _identifiers;
        public string[] Identifiers
        {
            get { return null; }
            set { }
        }

        private bool _removeWISCELicense;
        public bool RemoveWISCELicense
        {
            get { return true; }
            set { }
        }

        private bool _successful;
        public bool Successful
        {
            get { return true; }
            set { }
        }

        private string _errorMessage;
        public string ErrorMessage
        {
            get { return null; }
            set { }
        }
    }



    [LicenseProvider(typeof(Miratia.WISCE.Licence.LicenseProvider))]
	public class WelrotecOperationCommand : UIAsyncCommand, ISubscriber
	{
		#region Properties

		private WelrotecOperation GetOperation()
		{
			return default(WelrotecOperation);
		}
		private void SetOperation(WelrotecOperation value)
		{
		}

		private bool GetCompleted()
		{
			return true;
		}
		private void SetCompleted(bool value)
		{
		}

		private int _currentStep;

		private int GetProgress()
		{
			return default(int);
		}
		private void SetProgress(int value)
		{
		}

		private int _totalSteps;

		public object Owner
		{
			get { return null; }
		}

		private WelrotecOperation _operation;

		private bool _completed;

		private int _progress;

		private const string PREPARING_MESSAGE = "Preparing for license operation...";

		private MessageHandler _onMessage;
		public MessageHandler OnMessage
		{
			get{return default(MessageHandler);}
			set{}
		}
		#endregion

		#region Constructors

		static WelrotecOperationCommand()
		{
			LicenseManager.Validate(typeof(WelrotecOperationCommand));
		}

		public WelrotecOperationCommand()
		{
		}

		public WelrotecOperationCommand(WelrotecOperation operation)
		{
		}
		#endregion

		#region Private Methods

		/// <summary>
		/// Declared as protected void without override, so it is a separate method from any
		/// Dispose(bool) higher in the base chain, not an override of it.
		/// </summary>
		protected void Dispose(bool disposing)
		{
		}

		private void Subscribe()
		{
		}

		private void Unsubscribe()
		{
		}

		protected override void Execute()
		{
		}

		private bool PerformOperation()
		{
			return true;
		}

		/// <summary>
		/// Has the (object, ITopicMessage) handler shape, which pairs with Subscribe and
		/// Unsubscribe above.
		/// </summary>
		private void OnTopicMessage(object sender, ITopicMessage message)
		{
		}
		#endregion
	}
}
