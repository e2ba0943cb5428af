using System.Collections;
using System.Collections.Generic;
using System.Threading;

namespace Miratia.WISCE.Common.ICore
{
	/// <summary>
	/// Signature of the message handling method that clients should implement to receive messages from SubscribeTopic.
	/// </summary>
	/// <param name="sender">An object that indicates the sender of the message.</param>
	/// <param name="topicMessage">An object that contains the topic message sent by the source of the notification.</param>
	public delegate void MessageHandler(object sender, ITopicMessage topicMessage);

	/// <summary>
	/// Types of message that can be displayed to the user
	/// </summary>
	public enum MessageType
	{
		Informational,
		Warning,
		Error,
		InternalError
	}

	/// <summary>
	/// Types of systems that can be found
	/// </summary>
	public enum SystemType
	{
		WISCEBridge,
		Simulated,
		WISCE
	};

	public interface IWISCECore
	{
		IWMSystemList Systems { get; }
		IWMSystem CurrentSystem { get; set; }
		INotificationManager Notifications { get; }

		SynchronizationContext GetSynchronizationContext();

		void DisplayMessage(string message, MessageType type);
		void DisplayMessage(string title, string message, MessageType type);

		string GetRootFolder();
		string GetStandardFolder(FolderType type);
		string GetCurrentFolder(FolderType type);
		string[] GetStandardFolders(FolderType type);

		IWMSystem ConnectToSystem(SystemType typeOfSystem, string name, string address);

		IElementWatcher Watcher { get; set; }
		IUserPreferences Preferences { get; }
	}

	public interface IWMStaticList : IEnumerable
	{
		int Count { get; }
		object this[int index] { get; }

		bool Contains(object value);
	}

	#region IWMSystemList specific

	public interface IWMSystemList : IEnumerable
	{
		int Count { get; }
		IWMSystem this[int index] { get; }

		bool Contains(object value);

		IWMSystem FindSystem(WM_TRANSPORT_TYPE transportType);
		IWMSystem FindSystem(WM_TRANSPORT_TYPE transportType, string address);
		IWMSystem FindSystem(string systemName);

		IWMSystem ConnectToSystem(SystemType typeOfSystem, string name, string address);

		void DetectSystems();
	}

	/// <summary>
	/// Implements a connection to a system of devices
	/// </summary>
	public interface IWMSystem
	{
		string Name { get; set; }
		WM_TRANSPORT_TYPE TransportType { get; }

		IDataRegionCollection Devices { get; }
		IDataRegion CheckDeviceAt(CONTROL_INTERFACE controlInterface, int deviceAddress);
		IDataRegion AddDeviceAt(CONTROL_INTERFACE controlInterface, int deviceAddress, int deviceID, int revision);
		IDataRegion AddDeviceAt(CONTROL_INTERFACE controlInterface, int deviceAddress, string fileName);
		IDataRegion DeviceAt(CONTROL_INTERFACE controlInterface, int deviceAddress);
		IDataRegion CurrentDevice { get; set; }

		void DetectDevices();
		void RemoveDevice(IDataRegion region);

        void LoadProfile(string fileName);
		WM_RESULT LoadFile(string fileName);

		int GetUID { get; }
	}

	#endregion
}
