/*
 * Wraps one device data element (a chip, register or field) as a grid cell value. It exposes the
 * element's access, status, values and texts to the cell views and tooltips, and passes edits and
 * reads on to the element's controller. Almost every member first checks for a missing element and
 * returns a neutral default (false, zero or empty text), so a cell can exist without data. Edits
 * arrive as text through SetValue, are checked by the controller's Validate and are then cached on
 * the element. Read asks the controller to refresh the element from the device.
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
using Miratia.WISCE.Common.Contracts;
using Miratia.WISCE.Common.ICore;
using Miratia.WISCE.Common.Extensions;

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
        /// Bit position inside the parent register. It stays 0 unless the three-argument
        /// constructor gives another value; BitText treats -1 as "no bit".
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
                return DataElement != null && DataElement.IsResetAction;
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
                return DataElement.Access == DataAccessType.Read || DataElement.Access == DataAccessType.ReadWrite;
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
					return Miratia.WM_RESULT.NULL_REFERENCE;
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

				return DataElement.Access == DataAccessType.Write || DataElement.Access == DataAccessType.ReadWrite;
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
                if (DataElement != null && (DataElement.IsDevice == true))
				{
                    return DataElement.IsInternal == true;
				}

				if(DataElement != null && DataElement.IsDevice == false)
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
				return (Status == Miratia.WM_RESULT.E104_REG_READ_PROTECTED || Status == Miratia.WM_RESULT.E106_REG_WRITE_PROTECTED);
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
				return DataElement.Value;
            }
            set
            {
				if (DataElement != null)
				{
					DataElement.Value = value;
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
					return DataElement.StringValue;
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
                    return DataElement.DeviceDisplayText;
				}
				return string.Empty;
            }
        }

        /// <summary>
        /// Returns empty text without an element and the element's DisplayText otherwise, whatever
        /// the bit index.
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

				Miratia.WISCE.Common.WLibRegister register = DataElement.Parent as Miratia.WISCE.Common.WLibRegister;
				
				if(register != null)
				{
					register.BitValue(BitIndex);
				}
				
				return DataElement.DisplayText;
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
        /// For a field, the tooltip is the description of the field's parent, cast to WLibRegister.
        /// For any other element it is the element's own description.
        /// </summary>
        public string RegisterTooltipText
        {
            get
            {
                if (DataElement is WLibField)
                {
                    return (DataElement.Parent as WLibRegister).Description;
                }

                return DataElement.Description;
            }
        }

        /// <summary>
        /// Only fields get a field tooltip. Registers, chips and a missing element all give null.
        /// </summary>
        public string FieldTooltipText
        {
            get
            {
                if (DataElement is WLibField)
                {
                    return (DataElement as WLibField).Description;
                }

                return null;
            }
        }

        /// <summary>
        /// The largest value that fits in the element's bits. A register with HighestBitPosition 15
        /// gives 2^16 - 1 = 65535, and a field with SizeInBits 3 gives 2^3 - 1 = 7. The power is
        /// computed as a double and cast to UInt64 before the subtraction. Without an element, or
        /// for other element types, the result is 0.
        /// </summary>
        public UInt64 FieldMaxValue
        {
            get
            {
				if (DataElement == null)
				{
					return uint.MinValue;
				}

                if (DataElement is WLibRegister)
                {
					WLibRegister register = (WLibRegister)DataElement;
					return (UInt64)Math.Pow(2, register.HighestBitPosition + 1) - 1;
				}

				if (DataElement is WLibField)
				{
					WLibField field = (WLibField)DataElement;
					return (UInt64)Math.Pow(2, field.SizeInBits) - 1;
				}

				return UInt64.MinValue;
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

            // Only a number that differs from the current value is sent to the controller's
            // Validate, keyed by the element's name. For example, with Value 10 and input "12", a
            // SUCCESS result stores 12 on the element, while any other result reassigns the
            // element's current value and leaves 10.
            if (newValueAsUInt64 != Value)
            {
                // New Validation Command ...
                Miratia.WM_RESULT result = DataElement.Controller.Validate(DataElement.Name, newValueAsUInt64);

                if (result != Miratia.WM_RESULT.SUCCESS)
                {
                    // An Invalid command ... set back to last value
                    Value = DataElement.Value;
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
            // Picks the controller's read call from the element's runtime type, checking field
            // first, then register, then chip. Any other element is not read, and nothing is
            // returned here.
            if (DataElement is WLibField)
            {
                DataElement.Controller.ReadField(DataElement as WLibField);
            }
            else if (DataElement is WLibRegister)
            {
                DataElement.Controller.ReadRegister(DataElement as WLibRegister);
            }
            else if (DataElement is WLibChip)
            {
                DataElement.Controller.ReadChip(DataElement as WLibChip);	
            }
		}

		public void Revert()
		{
		}

		public void Write()
		{
		}
        #endregion 
    }
}
