/*
 * The audio filters the file and FRF commands load and process. A Filter holds a measured
 * frequency response (frequency, dB pairs), a processing configuration and the FIR coefficients
 * that Process designs from them by frequency sampling; an FIRFilter loads finished coefficients.
 * FilterSet is the shared state the commands add filters and signals to.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using Miratia.WISCE.Common.Filters;
using Miratia.Wisce.UI.Desktop;
using Miratia.WISCE.Sounds;

namespace Miratia.WISCE.Filters
{
    public class Filter
    {
        public struct FilterConfiguration
        {
            public double Epsilon;
            public bool UseGentleFilter;
            public bool ExtrapolationNormalised;
            public int ConvolutionLength;
            public float OutputAttenuationDB;
            public bool Equaliser;
            public bool DisableBandLimiting;
            public bool LowPassFrequencyIsSet;
            public bool HighPassFrequencyIsSet;
        }

        private readonly Dictionary<object, object> settings = new Dictionary<object, object>();

        public event ProgressChangedEventHandler ExecutionUpdated;

        public FilterConfiguration Configuration { get; set; }
        public FilterState ProcessingState { get; set; }
        public int FilterOrder { get; set; }
        public bool Visible { get; set; }
        public double Fs { get; set; } = 48000;
        public List<WMMeasurement> Response { get; } = new List<WMMeasurement>();
        public double[] Coefficients { get; protected set; } = new double[0];

        public T GetSetting<T>(Setting<T> setting)
        {
            object value;
            return settings.TryGetValue(setting, out value) ? (T)value : setting.Default;
        }

        public void SetSetting<T>(Setting<T> setting, T value)
        {
            settings[setting] = value;
        }

        /// <summary>
        /// Reads a response file: one "frequency response(dB)" pair a line, comma or space apart.
        /// </summary>
        public virtual void Load(string fileName)
        {
            Response.Clear();
            foreach (double[] pair in ReadNumbers(fileName).Where(x => x.Length >= 2))
                Response.Add(new WMMeasurement { Frequency = pair[0], Response = pair[1] });
            Response.Sort((a, b) => a.Frequency.CompareTo(b.Frequency));
            Report(100, "Loaded " + System.IO.Path.GetFileName(fileName));
        }

        /// <summary>
        /// Designs a linear-phase FIR of ConvolutionLength (or FilterOrder) taps whose magnitude
        /// follows the response, inverted when the configuration asks for an equaliser.
        /// </summary>
        public void Process(bool reprocess, bool preview, bool quiet)
        {
            FilterConfiguration config = Configuration;
            int taps = Math.Max(1, config.ConvolutionLength > 0 ? config.ConvolutionLength : FilterOrder);
            double[] gain = new double[taps / 2 + 1];
            for (int k = 0; k < gain.Length; k++)
            {
                double dB = ResponseAt(k * Fs / taps);
                gain[k] = Math.Pow(10, ((config.Equaliser ? -dB : dB) - config.OutputAttenuationDB) / 20);
                if (config.Equaliser && config.Epsilon > 0)
                    gain[k] = Math.Min(gain[k], 1 / config.Epsilon);
            }
            double[] h = new double[taps];
            double centre = (taps - 1) / 2.0;
            for (int n = 0; n < taps; n++)
            {
                double sum = gain[0];
                for (int k = 1; k < gain.Length; k++)
                    sum += 2 * gain[k] * Math.Cos(2 * Math.PI * k * (n - centre) / taps);
                double window = config.UseGentleFilter && taps > 1 ? 0.5 - 0.5 * Math.Cos(2 * Math.PI * n / (taps - 1)) : 1;
                h[n] = sum / taps * window;
                if (!quiet && n % Math.Max(1, taps / 10) == 0)
                    Report(10 + 60 * n / taps, "Generating filter functions... ");
            }
            Coefficients = h;
        }

        /// <summary>
        /// The response in dB at a frequency, interpolated between the loaded points (0 when none).
        /// </summary>
        public double ResponseAt(double frequency)
        {
            if (Response.Count == 0)
                return 0;
            int i = Response.FindIndex(m => m.Frequency >= frequency);
            if (i <= 0)
                return Response[i < 0 ? Response.Count - 1 : 0].Response;
            WMMeasurement a = Response[i - 1], b = Response[i];
            return a.Response + (b.Response - a.Response) * (frequency - a.Frequency) / (b.Frequency - a.Frequency);
        }

        protected void Report(int percentage, string message)
        {
            if (ExecutionUpdated != null)
                ExecutionUpdated(this, new ProgressChangedEventArgs(percentage, message));
        }

        protected static IEnumerable<double[]> ReadNumbers(string fileName)
        {
            foreach (string line in File.ReadAllLines(fileName))
            {
                double value;
                double[] numbers = line.Split(new[] { ',', ' ', '\t', ';' }, StringSplitOptions.RemoveEmptyEntries)
                    .Select(x => double.TryParse(x, NumberStyles.Float, CultureInfo.InvariantCulture, out value) ? value : double.NaN).ToArray();
                if (numbers.Length > 0 && !numbers.Any(double.IsNaN))
                    yield return numbers;
            }
        }
    }

    /// <summary>
    /// A filter given by its FIR coefficients (an .eqfir file: one coefficient a line).
    /// </summary>
    public class FIRFilter : Filter
    {
        private readonly bool normalise;

        public FIRFilter(double fs, bool normalise)
        {
            Fs = fs;
            this.normalise = normalise;
        }

        public override void Load(string fileName)
        {
            double[] taps = ReadNumbers(fileName).Select(x => x[0]).ToArray();
            double sum = taps.Sum();
            Coefficients = normalise && sum != 0 ? taps.Select(x => x / sum).ToArray() : taps;
            FilterOrder = taps.Length;
            Report(100, "Loaded " + System.IO.Path.GetFileName(fileName));
        }
    }

    /// <summary>
    /// A named setting of a filter, typed by its value.
    /// </summary>
    public class Setting<T>
    {
        public Setting(string name, T defaultValue)
        {
            Name = name;
            Default = defaultValue;
        }

        public string Name { get; private set; }
        public T Default { get; private set; }
    }

    /// <summary>
    /// The filters a DRC panel tunes, as the core hands them out: those of the device in use.
    /// </summary>
    public static class FilterProvider
    {
        public static IDRCFilter DRC
        {
            get
            {
                Entities.DeviceEntity device = Entities.AppEntity.Default.CurrentDevice;
                return device == null ? null : new DRCFilter(device.DataRegion);
            }
        }
    }

    public class Configuration
    {
        public int SystemSampleRate { get; set; } = 48000;
        public int FrequencyDomainMaximum { get; set; } = 24000;
    }

    public class DevicesConfiguration : Configuration
    {
    }

    /// <summary>
    /// The filters, signals and configurations loaded so far, shared by the commands.
    /// </summary>
    public class FilterSet
    {
        public static readonly FilterSet Default = new FilterSet();

        private readonly List<Filter> filters = new List<Filter>();
        private readonly List<ActiveSignal> signals = new List<ActiveSignal>();
        private readonly Dictionary<Type, Configuration> configurations = new Dictionary<Type, Configuration>();

        public IList<Filter> Filters { get { return filters; } }
        public IList<ActiveSignal> Signals { get { return signals; } }

        /// <summary>
        /// The filter a signal plays through: the last one loaded, or a default filter when none is.
        /// </summary>
        public Filter GetFilter(object signal)
        {
            return filters.LastOrDefault() ?? new Filter();
        }

        public void AddFilter(Filter filter)
        {
            lock (filters) filters.Add(filter);
        }

        public void AddSoundScript(ActiveSignal signal)
        {
            lock (signals) signals.Add(signal);
        }

        public T GetConfigurationFor<T>() where T : Configuration, new()
        {
            Configuration configuration;
            if (!configurations.TryGetValue(typeof(T), out configuration))
                configurations[typeof(T)] = configuration = new T();
            return (T)configuration;
        }
    }
}

namespace Miratia.WISCE.Sounds
{
    /// <summary>
    /// A test signal: the samples of a .wav file (16-bit PCM, channels interleaved) or of a text
    /// file holding one sample a line.
    /// </summary>
    public class ActiveSignal
    {
        public event ProgressChangedEventHandler ExecutionUpdated;

        public double[] Samples { get; private set; } = new double[0];
        public int Channels { get; private set; } = 1;
        public int SampleRate { get; private set; } = 48000;

        public void Load(string fileName)
        {
            byte[] data = File.ReadAllBytes(fileName);
            if (data.Length > 44 && System.Text.Encoding.ASCII.GetString(data, 0, 4) == "RIFF")
            {
                int pos = 12;
                while (pos + 8 <= data.Length)
                {
                    string id = System.Text.Encoding.ASCII.GetString(data, pos, 4);
                    int size = BitConverter.ToInt32(data, pos + 4);
                    if (id == "fmt ")
                    {
                        Channels = BitConverter.ToInt16(data, pos + 10);
                        SampleRate = BitConverter.ToInt32(data, pos + 12);
                    }
                    else if (id == "data")
                    {
                        int count = Math.Min(size, data.Length - pos - 8) / 2;
                        Samples = Enumerable.Range(0, count).Select(i => BitConverter.ToInt16(data, pos + 8 + 2 * i) / 32768.0).ToArray();
                    }
                    pos += 8 + size + (size & 1);
                }
            }
            else
            {
                double value;
                Samples = File.ReadAllLines(fileName).Where(x => double.TryParse(x.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out value))
                    .Select(x => double.Parse(x.Trim(), CultureInfo.InvariantCulture)).ToArray();
            }
            if (ExecutionUpdated != null)
                ExecutionUpdated(this, new ProgressChangedEventArgs(100, "Loaded " + System.IO.Path.GetFileName(fileName)));
        }
    }
}
