using System;
using Miratia.WISCE.Common.ICore;
using Miratia.WISCE.Common;
using System.Drawing.Design;
using System.Windows.Forms;
using System.ServiceModel;
using System.ComponentModel;
using System.Xml.Serialization;
using System.Web.Services.Protocols;
using System.Web.Services;
namespace IntelliLock.Licensing
{
  using System;
  /// <summary>
  /// NotChecked is the first member and so has the value 0, which makes it the default for any
  /// LicenseStatus field that is never assigned.
  /// </summary>
  internal enum LicenseStatus
  {
    NotChecked, Licensed, EvaluationMode, EvaluationExpired, LicenseFileNotFound, HardwareNotMatched, InvalidSignature, ServerValidationFailed, Deactivated, Reactivated, FloatingLicenseUserExceeded, FloatingLicenseServerError, FullVersionExpired, FloatingLicenseServerTimeout
  }

  /// <summary>
  /// Inbuilt has the value 0 and is the default for an unassigned LicenseLocation.
  /// </summary>
  internal enum LicenseLocation
  {
    Inbuilt, ExternalAssembly, HDD
  }

}
namespace Miratia.WISCE.UIComponents
{
/// <summary>
/// The Description attributes hold readable text for each axis, which code can fetch through
/// reflection or TypeDescriptor instead of showing the raw member name.
/// </summary>
public enum AxisName
{
	[Description("The primary X axis")]
	X,
	[Description("The primary Y axis")]
	Y,
	[Description("The secondary X axis")]
	X2,
	[Description("The secondary Y axis")]
	Y2
}
/// <summary>
/// Every data source inherits IPoller, so it carries a polling interval and flags; PollingStatus is
/// read-only, unlike the settable Polling flag.
/// </summary>
public interface IBaseDataSource : IPoller
{
	WISCEPluginControl PluginControl {get ;set; }
	IDataRegion DataRegion {get ;set; }
	PollingState PollingStatus {get ;}
	void ReportError(string value);
	event ErrorHandler SetError;
}
/// <summary>
/// Adds a typed ValueChange event, with ValueChangeEnabled alongside it as a settable switch.
/// </summary>
public interface IBaseDataSourceHandler<T> : IBaseDataSource, IPoller
{
	bool ValueChangeEnabled {get ;set; }
	event ValueChangeEventHandler<T> ValueChange;
}
public interface IBaseFieldDataSource
{
	string Field {get ;set; }
}
public interface IBaseFieldsDataSource
{
	string[] Fields { get; }
}
public interface IDynamicValueConverter
{
	event EventHandler ConverterUpdated;
}
public interface IFieldConverter<T> : IValueConverter
{
	T Convert(object value);
	object ConvertBack(object value);
}
/// <summary>
/// Single-field source: GetValue/ReadValue and SetValue/WriteValue are separate pairs, and MinValue
/// and MaxValue are read-only.
/// </summary>
public interface IFieldDataSource<T> : IBaseDataSourceHandler<T>, IBaseDataSource, IPoller, IBaseFieldDataSource
{
	event ValidateFieldEventHandler<T> ValidateField;
	T MinValue { get; }
	T MaxValue { get; }
	DataElementValueCollection Values { get; }
	bool CanRead { get; }
	bool CanWrite { get; }
	bool HasUpdated { get; }
	bool ValidField { get; }
	string UserValue { get; }
	string GetDisplayValue(DisplayFormat format);
	T GetValue();
	T ReadValue();
	void SetValue( object caller, object value);
	void WriteValue();
	string GetPropertyValue(string propertyName);
}
public interface IMultiFieldConverter<T> : IValueConverter
{
	T[] Convert(object[] value);
	object[] ConvertBack(object[] value);
}
/// <summary>
/// Counterpart of IFieldDataSource for several fields, with arrays in place of single values.
/// </summary>
public interface IMultiFieldDataSource<T> : IBaseDataSourceHandler<T>, IBaseDataSource, IPoller, IBaseFieldsDataSource
{
	event ValidateMultiFieldEventHandler<T> ValidateMultiField;
	int FieldCount {get ;set; }
	/// <summary>
	/// The int is passed by ref, so the implementation can write a value back into the caller's
	/// variable.
	/// </summary>
	void AddWatch( string name, ref int fieldIndexORCount );
	T[] GetValues();
	T[] ReadValues();
	void SetValues( object[] value);
	void WriteValues();
	/// <summary>
	/// Unlike the single-field version, this takes an index to pick which field's property is read.
	/// </summary>
	string GetPropertyValue(string propertyName, int index);
}
public interface IPluginControl
{
	WISCEPluginControl PluginControl {get ;set; }
	void SetError(string value);
}
public interface IPluginFieldControl<T> : IPluginControl
{
	IFieldDataSource<T> DataSource {get ;set; }
	string Field {get ;set; }
	bool ValueChangeEnabled {get ;set; }
	/// <summary>
	/// Takes the caller and the data source that raised the change.
	/// </summary>
	void DataSource_ValueChange(object caller, IBaseDataSource datasource);
}
public interface IPoller
{
	int PollingInterval {get ;set; }
	bool Polling {get ;set; }
	bool PollNotifyUnchanged {get ;set; }
}
public interface IValueDisplayProvider
{
	event EventHandler DisplayFormatUpdated;
	DisplayFormat? ValueDisplayFormat {get ;set; }
}
public interface IValueValidator<T>
{
	event InvalidValue<T> Invalid;
	bool Validate(object caller, IBaseDataSource dataSource, T value);
}
/// <summary>
/// Same shape as IValueValidator&lt;T&gt;, but validates an array of values in one call.
/// </summary>
public interface IValuesValidator<T>
{
	event InvalidValues<T> Invalid;
	bool Validate(object caller, IBaseDataSource dataSource, T[] values);
}

public enum ConverterType
{
	FixedPoint,
	Double
}
public enum GridType
{
	None,
	Horizontal,
	Vertical,
	Both
}
public enum PlotDataType
{
	OneDimensional,
	TwoDimensional
}
/// <summary>
/// UNKNOWN has the value 0 and is the default for an unassigned PollingState.
/// </summary>
public enum PollingState
{
	UNKNOWN,
	PollingActive,
	PollingPaused,
	PollingDisabled
}

}
