using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using ChartDirector;
using Miratia.WISCE.Common;

namespace Miratia.WISCE.UIComponents
{
    /// <summary>Raised by a data source when its value has changed.</summary>
    public delegate void ValueChangeEventHandler<T>(object caller, IBaseDataSource dataSource);

    /// <summary>Asks listeners whether a value may be written to the field; false refuses it.</summary>
    public delegate bool ValidateFieldEventHandler<T>(object caller, IBaseDataSource dataSource, T value);

    /// <summary>Asks listeners whether values may be written to the fields; false refuses them.</summary>
    public delegate bool ValidateMultiFieldEventHandler<T>(object caller, IBaseDataSource dataSource, T[] values);

    /// <summary>Raised by a validator for a value it refuses.</summary>
    public delegate void InvalidValue<T>(object caller, IBaseDataSource dataSource, T value);

    /// <summary>Raised by a validator for values it refuses.</summary>
    public delegate void InvalidValues<T>(object caller, IBaseDataSource dataSource, T[] values);

    public delegate void ChainedEventHandler(object sender, ChainedEventArgs e);

    /// <summary>Common base of the field and multi-field value converters.</summary>
    public interface IValueConverter
    {
    }

    public interface IFormattedFieldDataSource<T> : IFieldDataSource<T>, IValueDisplayProvider
    {
    }

    public interface IFormattedMultiFieldDataSource<T> : IMultiFieldDataSource<T>, IValueDisplayProvider
    {
    }

    public class ControlLicenseProvider : AssemblyLicenseProvider { }
    public class WLicenseProvider : AssemblyLicenseProvider { }
    public class WisceLicenseProvider : AssemblyLicenseProvider { }
    public class WISCEUILicenseProvider : AssemblyLicenseProvider { }
    public class WisceDataSourceLicenseProvider : AssemblyLicenseProvider { }
    public class PWMCLicenseProvider : AssemblyLicenseProvider { }

    public static class LicenceSupport
    {
        public class PluginLicenceProvider : AssemblyLicenseProvider { }
    }

    /// <summary>
    /// Licence of the components the field controls depend on, validated on first read.
    /// </summary>
    [LicenseProvider(typeof(PWMCLicenseProvider))]
    internal sealed class Miratia_DependencyLicense
    {
        public static readonly License License = LicenseManager.Validate(typeof(Miratia_DependencyLicense), null);
    }

    /// <summary>Shows and edits the names of the signature fields.</summary>
    public class FieldCollectionConverter : ArrayConverter
    {
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            return destinationType == typeof(string);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            return String.Format("{0} field(s)", value == null ? 0 : ((string[])value).Length);
        }
    }

    public class FieldCollectionEditor : ArrayEditor
    {
        public FieldCollectionEditor() : base(typeof(string[])) { }
    }

    /// <summary>A 32-bit ID shown and typed as hexadecimal.</summary>
    public class HexIDConverter : UInt32Converter
    {
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string) && value is uint)
                return ((uint)value).ToString("X8");
            return base.ConvertTo(context, culture, value, destinationType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if (value is string)
                return UInt32.Parse(((string)value).Trim().Replace("0x", ""), NumberStyles.HexNumber);
            return base.ConvertFrom(context, culture, value);
        }
    }

    /// <summary>An array of 32-bit IDs shown and typed as comma-separated hexadecimal.</summary>
    public class HexIDArrayConverter : TypeConverter
    {
        private static readonly HexIDConverter hex = new HexIDConverter();

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string) && value is uint[])
                return String.Join(", ", ((uint[])value).Select(id => hex.ConvertToString(id)));
            return base.ConvertTo(context, culture, value, destinationType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if (value is string)
                return ((string)value).Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(s => (uint)hex.ConvertFromString(s)).ToArray();
            return base.ConvertFrom(context, culture, value);
        }
    }

    /// <summary>An axis of a zoomable chart: its limits, grid density and labels.</summary>
    public class Axis
    {
        public double MinLimit { get; set; }
        public double MaxLimit { get; set; }
        public int GridDensity { get; set; }
        public string[] Labels { get; private set; }

        public void setLabels(string[] labels)
        {
            Labels = labels;
        }
    }

    public class ZoomProperties
    {
    }

    public class CanvasProperties
    {
    }

    /// <summary>The chart canvas of a zoomable chart: a chart viewer and its zoom and selection settings.</summary>
    public class MultiFieldChartDisplay : UserControl
    {
        public MultiFieldChartDisplay()
        {
            ChartViewer = new WinChartViewer();
            ChartViewer.Dock = DockStyle.Fill;
            Controls.Add(ChartViewer);
        }

        public WinChartViewer ChartViewer { get; private set; }
        public Control ChartCanvas { get { return ChartViewer; } }
        public ZoomProperties ZoomProperties { get; set; }
        public CanvasProperties CanvasProperties { get; set; }
    }

    /// <summary>An item plotted on a chart, made from a chart data source.</summary>
    public abstract class PlotDataItem
    {
        public abstract void CreateFrom(ChartDataSourceInfo chartDataSourceInfo);
    }

    internal static class DocumentUtil
    {
        /// <summary>Repaints a control when the mouse enters or leaves it.</summary>
        public static void HoverChangedHandler(object sender, EventArgs e)
        {
            ((Control)sender).Invalidate();
        }
    }
}

namespace EHIAALNGFHFGCKPCKHLAPJEIOCAHPCACHJLP
{
    /// <summary>The thumbnail view of a chart.</summary>
    public class FACOFCNNNINCLCELMCLJNBAKCJICFJPGJHHP : Control
    {
    }
}
