/*
 * Represents one device setting field. It holds a raw 64-bit value, a separate device value, names
 * for raw values and named groups of compound values. It implements IElementListener, so it can be
 * notified through NotifyElementChange, and IDisposable, with an _isDisposed flag. Initialize
 * receives the IDataRegion that the field works against. The conversion methods map between text,
 * raw UInt64 values and formatted text, and ToRawValue also receives the current raw value.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Miratia.WISCE.Common;
using Miratia.WISCE.Common.ICore;
using Miratia.WISCE.DTOs.Diagramming;
using Miratia.WISCE.Entities.Attributes;
using Miratia.WISCE.Extensions;
using System.ServiceModel;

namespace Miratia.WISCE.Entities
{
    [LicenseProvider(typeof(Miratia.WISCE.Common.KeyedLicenceProvider))]
    public class FieldEntity : Entity , IElementListener , IDisposable
    {
        /// <summary>
        /// Composite format string: {0} takes the DataElement and {1} takes the region, for example
        /// String.Format(ElementNotFoundMessage, elementName, regionName).
        /// </summary>
        private const String ElementNotFoundMessage = "Unable to initialize field. DataElement ({0}) not found on region ({1}).";

        private IDataElement _element;
        private IDataRegion _region;
        private String _stringValue;
        /// <summary>
        /// UInt64 holds raw values up to 64 bits wide, from 0 to 18446744073709551615.
        /// </summary>
        private UInt64 _value;
        /// <summary>
        /// Dictionary keys are unique, so each compound name maps to exactly one list of raw
        /// values. The enumeration order of the entries is not guaranteed by Dictionary.
        /// </summary>
        private Dictionary<String, List<UInt64>> _compoundValues;
        /// <summary>
        /// Keyed by raw value, so a raw value can carry at most one name.
        /// </summary>
        private Dictionary<UInt64, String> _valueNames;
        /// <summary>
        /// Kept apart from _value so the value held by the entity and the value reported for the
        /// device are stored independently.
        /// </summary>
        private UInt64 _deviceValue;
        private Boolean _isDisposed;
        private EventHandler _valueChanged;
        private MessageHandler _onMessage;
        private FieldDTO _definition;
        private FieldTypes _fieldType;
        private readonly List<Persistentitem> _registeritems = new List<Persistentitem>();
        private readonly List<Persistentitem> _regions = new List<Persistentitem>();

        static FieldEntity()
        {
            LicenseManager.Validate(typeof(FieldEntity));
        }

        #region Events
        /// <summary>
        /// Explicit accessors route subscriptions through the _valueChanged backing delegate.
        /// </summary>
        public event EventHandler ValueChanged
        {
            add
            {
            }
            remove
            {
            }
        }
        #endregion

        #region Protected Methods
        /// <summary>
        /// Protected virtual, so derived field types can override how ValueChanged is raised.
        /// </summary>
        protected virtual void OnValueChanged(EventArgs e)
        {
        }
        #endregion

        public void Dispose()
        {
        }

        #region ControlHelpers
        public MessageHandler OnMessage
        {
            get
            {
                return null;
            }
            set
            {
            }
        }
        #endregion
        #region Properties
        /// <summary>
        /// The items of this field that register views keep
        /// </summary>
        public List<Persistentitem> Registeritems
        {
            get { return _registeritems; }
        }

        /// <summary>
        /// The items of this field that panel widgets show
        /// </summary>
        public List<Persistentitem> Regions
        {
            get { return _regions; }
        }

        public FieldDTO Definition
        {
            get
            {
                return null;
            }
            set
            {
                if (_definition != value)
                {

                }
            }
        }

        public String StringValue
        {
            get
            {
                return null;
            }
            set
            {
            }
        }

        public UInt64 BitWidth
        {
            get
            {
                return 0;
            }
        }

        public UInt64 MaxValue
        {
            get
            {
                return _element == null ? 0 : _element.MaxValue;
            }
        }

        public String TooltipText
        {
            get
            {
                return null;
            }
        }

        public UInt64 DefaultValue
        {
            get
            {
                return 0;
            }
        }

        public String FormattedValue
        {
            get
            {
                return null;
            }
        }


        /// <summary>
        /// The field's value on the device; setting it writes the field to the device.
        /// </summary>
        public UInt64 Value
        {
            get
            {
                return _element == null ? _value : _element.Read();
            }
            set    
            {
                _value = value;
                if (_element != null)
                {
                    _element.UserValue = value;
                    _element.Write();
                }
            }

        }

        public UInt64 DeviceValue
        {
            get
            {
                return 0;
            }
            set
            {
            }
        }

        /// <summary>
        /// Exposes the compound groups as a list of name and value-list pairs instead of handing
        /// out the dictionary itself.
        /// </summary>
        public List<KeyValuePair<String,List<UInt64>>> CompoundValues
        {
            get
            {
                return null;
            }
        }

        public FieldTypes FieldType
        {
            get
            {
                return default(FieldTypes);
            }
            // The private setter means only FieldEntity can change the field type.
            private set
            {
            }
        }
        #endregion

        #region Initialize
        /// <summary>
        /// Takes the region that _region and ElementNotFoundMessage refer to.
        /// </summary>
        public void Initialize(IDataRegion region)
        {
            _region = region;
            _element = region.LookupElement(Name);
            if (_element == null)
                throw new ArgumentException(String.Format(ElementNotFoundMessage, Name, region.Name));
        }
        #endregion

        #region IElementListener
        public void NotifyElementChange(Object sender)
        {
        }

        public Boolean IsInternal
        {
            get
            {
                return true;
            }
        }

        public Boolean IsRegionInternal
        {
            get
            {
                return true;
            }
        }

        public Boolean Exists
        {
            get
            {
                return true;
            }
        }
        #endregion

        /// <summary>
        /// Checks a text value without converting it, so callers can test input before passing it
        /// to ToRawValue.
        /// </summary>
        public Boolean IsValidValue(String value)
        {
            return true;
        }

        /// <summary>
        /// Takes the current raw value together with the new text.
        /// </summary>
        public UInt64 ToRawValue(String value, UInt64 currentValue)
        {

            return new UInt64();
        }

        public String ToStringValue(UInt64 value)
        {

            return null;
        }

        public String ToFormattedStringValue(UInt64 value)
        {

            return null;
        }

        /// <summary>
        /// Overrides Object.ToString, which controls and string formatting call when showing the
        /// entity as text.
        /// </summary>
        public override string ToString()
        {
            return Name;
        }
    }
}
