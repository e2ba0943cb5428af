/*
 * WelrotecOperation is a settable object that names an operation type, its string identifiers and a
 * RemoveWISCELicense flag, and it carries the outcome back in Successful and ErrorMessage.
 * WelrotecOperationCommand is an asynchronous UI command that also implements ISubscriber. It holds
 * one such operation together with completion, progress and step-count fields, a MessageHandler
 * and a fixed preparation message; Execute activates or deactivates the operation's identifiers
 * through the licence manager. It can be constructed with or without an operation.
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
            get { return _operation; }
            set { _operation = value; }
        }

        private string[] _identifiers;
        public string[] Identifiers
        {
            get { return _identifiers; }
            set { _identifiers = value; }
        }

        private bool _removeWISCELicense;
        public bool RemoveWISCELicense
        {
            get { return _removeWISCELicense; }
            set { _removeWISCELicense = value; }
        }

        private bool _successful;
        public bool Successful
        {
            get { return _successful; }
            set { _successful = value; }
        }

        private string _errorMessage;
        public string ErrorMessage
        {
            get { return _errorMessage; }
            set { _errorMessage = value; }
        }
    }



    [LicenseProvider(typeof(Miratia.WISCE.Licence.LicenseProvider))]
	public class WelrotecOperationCommand : UIAsyncCommand, ISubscriber
	{
		#region Properties

		private WelrotecOperation GetOperation()
		{
			return _operation;
		}
		private void SetOperation(WelrotecOperation value)
		{
			_operation = value;
		}

		private bool GetCompleted()
		{
			return _completed;
		}
		private void SetCompleted(bool value)
		{
			_completed = value;
		}

		private int _currentStep;

		private int GetProgress()
		{
			return _progress;
		}
		private void SetProgress(int value)
		{
			_progress = value;
			RaiseExecutionPosition(value);
		}

		private int _totalSteps;

		public object Owner
		{
			get { return this; }
		}

		private WelrotecOperation _operation;

		private bool _completed;

		private int _progress;

		private const string PREPARING_MESSAGE = "Preparing for license operation...";

		private MessageHandler _onMessage;
		public MessageHandler OnMessage
		{
			get { return _onMessage; }
			set { _onMessage = value; }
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
			SetOperation(operation);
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

		/// <summary>
		/// Runs the operation through the licence manager; its outcome is left in the operation.
		/// </summary>
		protected override void Execute()
		{
			SetCompleted(false);
			_currentStep = 0;
			_totalSteps = 2;
			RaiseExecutionPosition(PREPARING_MESSAGE, 0);
			try
			{
				_currentStep++;
				PerformOperation();
				_currentStep++;
				SetProgress(100 * _currentStep / _totalSteps);
			}
			finally
			{
				SetCompleted(true);
			}
		}

		private bool PerformOperation()
		{
			WelrotecOperation operation = GetOperation();
			string errorMessage = string.Empty;
			bool successful = operation.Operation == WelrotecOperationType.Activate
				? Miratia.WISCE.Licence.LicenseManager.ActivateFeatures(operation.Identifiers, ref errorMessage)
				: Miratia.WISCE.Licence.LicenseManager.DeactivateFeatures(operation.Identifiers, operation.RemoveWISCELicense, ref errorMessage);
			operation.Successful = successful;
			operation.ErrorMessage = errorMessage;
			return successful;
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
