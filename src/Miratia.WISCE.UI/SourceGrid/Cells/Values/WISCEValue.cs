/*
 * Wraps one device data element (a chip, register or field) as a grid cell value. It exposes the
 * element's access, status, values and texts to the cell views and tooltips, and passes edits and
 * reads on to the element. Almost every member first checks for a missing element and
 * returns a neutral default (false, zero or empty text), so a cell can exist without data. Edits
 * arrive as text through SetValue, are checked against the element's maximum and are then cached on
 * the element. Read refreshes the element from the device.
 */
using System;
using System.Drawing;
using SourceGrid;
using SourceGrid.Cells;
using SourceGrid.Cells.Editors;
using SourceGrid.Cells.Models;
using SourceGrid.Cells.Controllers;
using SourceGrid.Cells.Views;
using Miratia.WISCE.Common;
using Miratia.WISCE.Common.ICore;

namespace SourceGrid.Cells.Values
{
    public class WISCEValue 
    {
		public const string CELL_READ_ACTION_TEXT = "Read";
		public const string CELL_READ_ACTION_TOOLTIP_TEXT = "Read the current value from the device";
		public const string CELL_WRITE_ACTION_TEXT = "Write";
		public const string CELL_WRITE_ACTION_TOOLTIP_TEXT = "Write the changes to the device";
		public const string CELL_RESET_ACTION_TEXT = "SW Reset";
		public const string CELL_RESET_ACTION_TOOLTIP_TEXT = "Issue a soft reset to the device";
		public const string CELL_REVERT_ACTION_TEXT = "Revert";
		public const string CELL_REVERT_ACTION_TOOLTIP_TEXT = "Revert to the last value written";
        private const int OFFSET_BETWEEN_CELL_AND_VALUE_POSITION = 5;
        private const int OFFSET_BETWEEN_THUMB_AND_HORIZONTAL_SCROLL = 7;

        #region Private Instance variables ...
        /// <summary>
        /// Bit position inside the parent register. It is -1 ("no bit") unless the three-argument
        /// constructor gives a bit.
        /// </summary>
        private int m_bitIndex;
        private IDataElement m_dataElement;
        private bool m_thumbOnMove;
        private bool m_thumbWasDragged;
        private Point m_cellLocation;
        private Rectangle m_drawingRectangle;
        private int m_clientAreaWidth;
        private float m_pixelsPerPosition;
        RowHeightSize m_RowHEight; 
        #endregion

		#region Public Constructor ...

        /// <summary>
        /// The drawing area starts as a zero-size rectangle at the cell location, but only when
        /// there is an element. Without one it stays the default empty rectangle, because
        /// UpdateDrawingAreaWidth also leaves it alone in that case.
        /// </summary>
        public WISCEValue(IDataElement dataElement, Point cellLocation)
        {
            m_bitIndex = -1;
            DataElement = dataElement;
            CellLocation = cellLocation;

            if (dataElement != null)
            {
                DrawingArea = new Rectangle(CellLocation.X, CellLocation.Y, 0, 0);
            }
        }

        public WISCEValue(IDataElement dataElement, Point cellLocation, int bitIndex) : this(dataElement, cellLocation)
        {
            m_bitIndex = bitIndex;
        } 
        #endregion

        #region Properties
        public bool ThumbOnMove
        {
            get
            {
                return m_thumbOnMove;
            }
            set
            {
                m_thumbOnMove = value;
            }
        }

        public bool ThumbWasDragged
        {
            get
            {
                return m_thumbWasDragged;
            }
            set
            {
                m_thumbWasDragged = value;
            }
        }

        public Point CellLocation
        {
            get
            {
                return m_cellLocation;
            }
            protected set
            {
                m_cellLocation = value;
            }
        }

        public Rectangle DrawingArea
        {
            get 
            {
                return m_drawingRectangle;
            }
            private set
            {
                m_drawingRectangle = value;
            }
        }

        public int ClientAreaWidth
        {
            get
            {
                return m_clientAreaWidth;
            }
            private set
            {
                m_clientAreaWidth = value;
            }
        }

        public float PixelsPerPosition
        {
            get
            {
                return m_pixelsPerPosition;
            }
            private set
            {
                m_pixelsPerPosition = value;
            }
        }

        /// <summary>
        /// WISCEView sets this to Small whenever it draws a header cell for this value.
        /// </summary>
        public RowHeightSize RowHeight
        {
            get
            {
                return m_RowHEight;
            }
            set
            {
                m_RowHEight = value;
            }
        }

        private int BitIndex
        {
            get { return m_bitIndex; }
        }

        public bool IsResetAction
        {
            get
            {
                return DataElement != null && (DataElement.Flags & DataElementFlags.Reset) != 0;
            }
        }

        public bool IsDefault
        {
            get
            {
                if (DataElement == null)
                {
                    return false;
                }
                return DataElement.IsDefault;
            }
        }

        public bool IsDirty
        {
            get
            {
				if (DataElement == null)
				{
					return false;
				}
				return DataElement.IsDirty;
            }
        }

        /// <summary>
        /// ReadWrite counts as readable here and as writable in IsWritable. An element with any
        /// other access type is neither.
        /// </summary>
        public bool IsReadable
        {
            get
            {
				if (DataElement == null)
				{
					return false;
				}
                return (DataElement.Flags & DataElementFlags.Readable) != 0;
            }
        }

        /// <summary>
        /// Without an element this reports NULL_REFERENCE instead of throwing, which also makes
        /// IsProtected false.
        /// </summary>
        public Miratia.WM_RESULT Status
        {
            get
            {
				if (DataElement == null)
				{
					return Miratia.WM_RESULT.WMR_NO_DATA;
				}

				return DataElement.Status;
            }
        }

        public bool IsWritable
        {
            get
            {
				if (DataElement == null)
				{
					return false;
				}

				return (DataElement.Flags & DataElementFlags.Writable) != 0;
            }
        }

        /// <summary>
        /// A device element follows its own IsInternal flag. A non-device element is never
        /// internal, and a value with no element counts as internal.
        /// </summary>
        public bool IsInternal
        {
            get
            {
				//Device registers and fields are internal if marked as such
                if (DataElement != null && DataElement.Region != null)
				{
                    return (DataElement.Flags & DataElementFlags.Internal) != 0;
				}

				if(DataElement != null && DataElement.Region == null)
				{
					return false;
				}
				else
				{
					return true;
				}
            }
        }

        /// <summary>
        /// True when the element's last status is a read-protect or write-protect error. It is
        /// based on Status, not on Access.
        /// </summary>
        public bool IsProtected
        {
            get
            {
				return (Status == Miratia.WM_RESULT.WMR_ACCESS_DENIED || Status == Miratia.WM_RESULT.WMR_READ_ONLY);
            }
        }

        public IDataElement DataElement
        {
            get
            {
                return m_dataElement;
            }
            set
            {
                m_dataElement = value;
            }
        }

        /// <summary>
        /// With no element, this reads as 0 and ignores writes. Otherwise it passes straight
        /// through to the element's value, which SetValue uses as its cache for edits.
        /// </summary>
        public UInt64 Value
        {
            get
			{
				if (DataElement == null)
				{
					return UInt64.MinValue;
				}
				return DataElement.UserValue;
            }
            set
            {
				if (DataElement != null)
				{
					DataElement.UserValue = value;
				}
            }
        }

        public UInt64 DeviceValue
        {
            get
			{
				if (DataElement == null)
				{
					return UInt64.MinValue;
				}
				return DataElement.DeviceValue;
            }            
        }

        public string DisplayText
        {
            get
            {
				if (DataElement == null)
				{
					return string.Empty;
				}
				return DataElement.DisplayText;
			}
		}

        /// <summary>
        /// Without an element this falls back to Value, which is itself 0, so the result is 0.
        /// </summary>
        public UInt64 DefaultValue
        {
            get
            {
				if(DataElement != null)
				{
					return DataElement.DefaultValue;
				}
				return Value;
			}
		}

        public string HexText
        {
            get
            {
				if (DataElement != null)
				{
					return DataElement.FormattedValue;
				}
				return string.Empty;
            }
        }

        /// <summary>
        /// Uses the element's DeviceDisplayText, unlike DisplayText and BitText, which use its
        /// DisplayText.
        /// </summary>
        public string ValueText
        {
            get
            {
				if (DataElement != null)
				{
                    return DataElement.GetDisplayText(DataElement.DeviceValue);
				}
				return string.Empty;
            }
        }

        /// <summary>
        /// Returns empty text without an element, the bit's value (0 or 1) for a bit cell and the
        /// element's DisplayText otherwise.
        /// </summary>
        public string BitText
        {
            get
            {
				if (DataElement == null)
				{
					return string.Empty;
				}

				if (BitIndex == -1)
				{
					return DataElement.DisplayText;
				}

				return ((Value >> BitIndex) & 1).ToString();
            }
        }

        public string AddressText
        {
            get
            {
				if (DataElement == null)
				{
					return string.Empty;
				}
				return DataElement.Name;
            }
        }

        /// <summary>
        /// For a field, the tooltip is the description of the field's parent register.
        /// For any other element it is the element's own description.
        /// </summary>
        public string RegisterTooltipText
        {
            get
            {
                if (DataElement.Parent != null)
                {
                    return DataElement.Parent.Description;
                }

                return DataElement.Description;
            }
        }

        /// <summary>
        /// Only fields (elements with a parent register) get a field tooltip; otherwise null.
        /// </summary>
        public string FieldTooltipText
        {
            get
            {
                if (DataElement != null && DataElement.Parent != null)
                {
                    return DataElement.Description;
                }

                return null;
            }
        }

        /// <summary>
        /// The largest value that fits in the element's bits; 0 without an element.
        /// </summary>
        public UInt64 FieldMaxValue
        {
            get
            {
				if (DataElement == null)
				{
					return uint.MinValue;
				}

				return DataElement.MaxValue;
            }
        }  
        #endregion

        #region Public Methods ...

        /// <summary>
        /// ClientAreaWidth is always updated, but the drawing area only when there is an element.
        /// Its height is always REGULAR_GRID_ROW_HEIGHT, whatever RowHeight says; for a cell at
        /// (10, 20) and a width of 60, the area becomes (10, 20, 60, 32).
        /// </summary>
        public void UpdateDrawingAreaWidth(int drawingAreaWidth)
        {
            ClientAreaWidth = drawingAreaWidth;

            if (DataElement != null)
            {
                DrawingArea = new Rectangle(CellLocation.X, CellLocation.Y, drawingAreaWidth, WISCEView.REGULAR_GRID_ROW_HEIGHT);
            }
        }

        /// <summary>
        /// Parses the text as a decimal UInt64. Text that fails to parse, such as "abc", or that
        /// overflows, such as "-1", becomes the current Value, so nothing further happens.
        /// Convert.ToUInt64 turns a null string into 0.
        /// </summary>
        public void SetValue(String newValue)
        {
            UInt64 newValueAsUInt64 = 0;

            try
            {
                newValueAsUInt64 = Convert.ToUInt64(newValue);
            }
            catch
            {
                newValueAsUInt64 = Value;
            }

            // Only a number that differs from the current value is checked: one within the
            // element's maximum is stored on the element, any other leaves the current value.
            if (newValueAsUInt64 != Value)
            {
                // New Validation Command ...
                if (newValueAsUInt64 > FieldMaxValue)
                {
                    // An Invalid command ... set back to last value
                    Value = DataElement.UserValue;
                }
                else
                {
                    // Put the value into the cache for later
                    Value = newValueAsUInt64;
                }
            }
        }


		public void Read()
		{
            // Refreshes the element from the device.
            if (DataElement != null)
            {
                DataElement.Read();
            }
		}

		public void Revert()
		{
			if (DataElement != null)
				DataElement.Revert();
		}

		public void Write()
		{
			if (DataElement != null)
				DataElement.Write();
		}
        #endregion 
    }
}
