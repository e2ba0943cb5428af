/*
 * Builds one shared view object for each cell look (header, write header, separator, register
 * label, button, value, bit, disabled) and hands these out through static getters, so every cell
 * of a kind is drawn by the same instance. Each view keeps the TargetCellType it was built with.
 * Before each cell is drawn, SourceGrid calls PrepareView, which reads the cell's WISCEValue and
 * rewrites the shared instance's colours and font to match the value's writability and pending
 * changes. Because the instance is shared, whatever PrepareView sets for one cell stays in place
 * until a later cell changes it. Properties that PrepareView does not touch keep the values they
 * were built with.
 */
using System;
using SourceGrid;
using System.Drawing;
using SourceGrid.Cells.Values;
using SourceGrid.Cells.Views;
using System.Diagnostics;
using SourceGrid.Cells.Models;
using Miratia.WISCE.Common.ICore;
using Miratia.WISCE.Common;

namespace SourceGrid.Cells.Views
{
	public class WISCEView : Cell
	{
        #region Constants ...
        /// <summary>
        /// These are grid sizes in pixels. WISCEValue.UpdateDrawingAreaWidth uses
        /// REGULAR_GRID_ROW_HEIGHT as the height of every drawing area it builds.
        /// </summary>
        public const int GRID_COLUMN_WIDTH = 60;
        public const int REGULAR_GRID_ROW_HEIGHT = 32;
        public const int LARGE_GRID_ROW_HEIGHT = 64;
        #endregion
        /// <summary>
        /// Selects the branch PrepareView runs. None of the views built here use Read, Write or
        /// TrackBar. WriteHeader and Disabled have no branch, so those views draw exactly as they
        /// were built.
        /// </summary>
        public enum TargetCellType
        {
            Header,
            WriteHeader,
            Fixed,
            Read,
            Write,
            Disabled,
            Value,
            Bit,
            Button,
            TrackBar
        }

		/// <summary>
		/// Each Lazy builds its view once, on the first request, and Lazy's default mode makes that
		/// creation thread-safe. After that every caller gets the same instance, so changing a
		/// property on a returned view changes it for every cell that uses it.
		/// </summary>
		private static readonly Lazy<WISCEView> lazyHeaderCandidate = new Lazy<WISCEView>(() =>
		{
			WISCEView defaultCellView = new WISCEView(TargetCellType.Header);
            defaultCellView.BackColor = Constants.COLOUR_HEADER_BACKGROUND;
			defaultCellView.ImageStretch = true;
			defaultCellView.ForeColor = Constants.COLOUR_HEADER_TEXT;
			defaultCellView.Alignment = System.Drawing.ContentAlignment.MiddleLeft;
			defaultCellView.WordWrap = true;
			defaultCellView.TrimmingMode = System.Drawing.StringTrimming.Word;
			defaultCellView.Border = new DevAge.Drawing.RectangleBorder(new DevAge.Drawing.BorderLine(Constants.COLOUR_HEADER_BORDER), new DevAge.Drawing.BorderLine(Constants.COLOUR_HEADER_BORDER));		
			return defaultCellView;
		});

        private static readonly Lazy<WISCEView> lazyWriteHeaderCandidate = new Lazy<WISCEView>(() =>
        {
            WISCEView defaultCellView = new WISCEView(TargetCellType.WriteHeader);
            defaultCellView.BackColor = Constants.COLOUR_WRITE_HEADER_BACKGROUND;
            defaultCellView.ImageStretch = true;
            defaultCellView.ForeColor = Constants.COLOUR_WRITE_HEADER_TEXT;
            defaultCellView.Alignment = System.Drawing.ContentAlignment.MiddleLeft;
            defaultCellView.WordWrap = true;
            defaultCellView.TrimmingMode = System.Drawing.StringTrimming.Word;
            defaultCellView.Border = new DevAge.Drawing.RectangleBorder(new DevAge.Drawing.BorderLine(Constants.COLOUR_WRITE_HEADER_BORDER), new DevAge.Drawing.BorderLine(Constants.COLOUR_WRITE_HEADER_BORDER));
            return defaultCellView;
        });
		
		/// <summary>
		/// PrepareView's Fixed branch sets this same background again before every draw.
		/// </summary>
		private static readonly Lazy<WISCEView> lazyFixedCellCandidate = new Lazy<WISCEView>(() =>
		{
			WISCEView defaultCellView = new WISCEView(TargetCellType.Fixed);
            defaultCellView.BackColor = Constants.COLOUR_SEPARATOR_BACKGROUND;
			defaultCellView.ImageStretch = true;
		    defaultCellView.ElementAction = new SourceGrid.Cells.Views.TextBox();
            defaultCellView.ForeColor = Constants.COLOUR_SEPARATOR_TEXT;
		    defaultCellView.Alignment = System.Drawing.ContentAlignment.MiddleLeft;
		    defaultCellView.WordWrap = true;
		    defaultCellView.TrimmingMode = System.Drawing.StringTrimming.Word;
            defaultCellView.Border = new DevAge.Drawing.RectangleBorder(new DevAge.Drawing.BorderLine(Constants.COLOUR_SEPARATOR_BORDER), new DevAge.Drawing.BorderLine(Constants.COLOUR_SEPARATOR_BORDER));
		    return defaultCellView;
		});

		private static readonly Lazy<WISCEView> lazyButtonCandidate = new Lazy<WISCEView>(() =>
		{
			WISCEView defaultCellView = new WISCEView(TargetCellType.Button);
		    defaultCellView.BackColor = Constants.COLOUR_SERV_ROW_ENABLED;
		    defaultCellView.ImageStretch = true;
            defaultCellView.ElementAction = new SourceGrid.Cells.Views.Button();
		    defaultCellView.ForeColor = Constants.COLOUR_SERV_ROW_TEXT;
		    defaultCellView.Alignment = System.Drawing.ContentAlignment.MiddleCenter;
		    defaultCellView.WordWrap = true;
		    defaultCellView.TrimmingMode = System.Drawing.StringTrimming.Word;
            defaultCellView.Border = new DevAge.Drawing.RectangleBorder(new DevAge.Drawing.BorderLine(Constants.COLOUR_SEPARATOR_BORDER), new DevAge.Drawing.BorderLine(Constants.COLOUR_SEPARATOR_BORDER));
		    return defaultCellView;
		});

		private static readonly Lazy<WISCEView> lazyPartstCandidate = new Lazy<WISCEView>(() =>
		{
			WISCEView defaultCellView = new WISCEView(TargetCellType.Value);
			defaultCellView.BackColor = Constants.COLOUR_PARTS_ROW_ENABLED;
			defaultCellView.ImageStretch = true;
			defaultCellView.ForeColor = Constants.COLOUR_PARTS_ROW_TEXT;
			defaultCellView.Alignment = System.Drawing.ContentAlignment.MiddleCenter;
			defaultCellView.WordWrap = true;
			defaultCellView.TrimmingMode = System.Drawing.StringTrimming.Word;
            defaultCellView.Border = new DevAge.Drawing.RectangleBorder(new DevAge.Drawing.BorderLine(Constants.COLOUR_SEPARATOR_BORDER), new DevAge.Drawing.BorderLine(Constants.COLOUR_SEPARATOR_BORDER));
			return defaultCellView;
		});

		/// <summary>
		/// This view is built with the Fixed type, so PrepareView's Fixed branch replaces the
		/// register-header background with the separator background before each draw. The
		/// register-header text colour, the centring and the border remain.
		/// </summary>
		private static readonly Lazy<WISCEView> lazyRegLabelCandidate = new Lazy<WISCEView>(() =>
		{
			WISCEView defaultCellView = new WISCEView(TargetCellType.Fixed);
			defaultCellView.BackColor = Constants.COLOUR_REG_HEADER;
			defaultCellView.ImageStretch = true;
			defaultCellView.ForeColor = Constants.COLOUR_REG_HEADER_TEXT;
            defaultCellView.ElementAction = new SourceGrid.Cells.Views.TextBox();
			defaultCellView.Alignment = System.Drawing.ContentAlignment.MiddleCenter;
			defaultCellView.WordWrap = true;
			defaultCellView.TrimmingMode = System.Drawing.StringTrimming.Word;
            defaultCellView.Border = new DevAge.Drawing.RectangleBorder(new DevAge.Drawing.BorderLine(Constants.COLOUR_REG_HEADER_BORDER), new DevAge.Drawing.BorderLine(Constants.COLOUR_REG_HEADER_BORDER));
			return defaultCellView;
		});

		/// <summary>
		/// Alignment is not set here, so the view keeps the base default. It has no PrepareView
		/// branch, so these colours are the ones drawn.
		/// </summary>
		private static readonly Lazy<WISCEView> lazyDisabledCandidate = new Lazy<WISCEView>(() =>
		{
			WISCEView defaultCellView = new WISCEView(TargetCellType.Disabled);
			defaultCellView.BackColor = Constants.COLOUR_DISABLED;
			defaultCellView.ImageStretch = true;
			defaultCellView.ForeColor = Constants.COLOUR_DISABLED_TEXT;
            defaultCellView.ElementAction = new SourceGrid.Cells.Views.TextBox();
			defaultCellView.WordWrap = true;
			defaultCellView.TrimmingMode = System.Drawing.StringTrimming.Word;
            defaultCellView.Border = new DevAge.Drawing.RectangleBorder(new DevAge.Drawing.BorderLine(Constants.COLOUR_SEPARATOR_BORDER), new DevAge.Drawing.BorderLine(Constants.COLOUR_SEPARATOR_BORDER));
			return defaultCellView;
		});
		
		/// <summary>
		/// GetBitCellView and GetEditorCellView both return this instance. The check-box element
		/// and field colours are only the starting look, which PrepareView's Bit branch recolours
		/// for each cell.
		/// </summary>
		private static readonly Lazy<WISCEView> lazyBitCandidate = new Lazy<WISCEView>(() =>
		{
			WISCEView defaultCellView = new WISCEView(TargetCellType.Bit);
            defaultCellView.BackColor = Constants.COLOUR_FIELD_ENABLED;
			defaultCellView.ImageStretch = true;
            defaultCellView.ElementAction = new SourceGrid.Cells.Views.CheckBox();
            defaultCellView.ForeColor = Constants.COLOUR_FIELD_TEXT;
            defaultCellView.WordWrap = true;
			defaultCellView.TrimmingMode = System.Drawing.StringTrimming.Word;
            defaultCellView.Border = new DevAge.Drawing.RectangleBorder(new DevAge.Drawing.BorderLine(Constants.COLOUR_SEPARATOR_BORDER), new DevAge.Drawing.BorderLine(Constants.COLOUR_SEPARATOR_BORDER));
			return defaultCellView;
		});
        #region Protected instance variables ...

        /// <summary>
        /// Set once in the constructor. PrepareView switches on it for every draw.
        /// </summary>
        protected TargetCellType m_cellType;

        #endregion

        #region Public Instance creation ...
		public static WISCEView GetHeaderCellView()
		{
		    return lazyHeaderCandidate.Value;
		}

        public static WISCEView GetWriteHeaderCellView()
        {
            return lazyWriteHeaderCandidate.Value;
        }

		/// <summary>
		/// true gives the centred register-label look, and false gives the left-aligned separator
		/// look.
		/// </summary>
		public static WISCEView GetFixedCellView(bool isInternal)
		{
			return isInternal ? lazyRegLabelCandidate.Value : lazyFixedCellCandidate.Value;
		}
		
		/// <summary>
		/// The type argument does not change the result; every call returns the single button view.
		/// </summary>
		public static WISCEView GetButtonCellView(TargetCellType type)
        {
            return lazyButtonCandidate.Value;
		}

		public static WISCEView GetValueCellView()
		{
			return lazyPartstCandidate.Value;
		}

		/// <summary>
		/// Whatever the type argument, this returns the same bit view that GetBitCellView returns.
		/// </summary>
		public static WISCEView GetEditorCellView(TargetCellType type)
		{
			return lazyBitCandidate.Value;
		}

		public static WISCEView GetDisabledCellView()
		{
			return lazyDisabledCandidate.Value;
		}

		public static WISCEView GetBitCellView()
		{
			return lazyBitCandidate.Value;
		} 
        #endregion 

        #region Instance Construction ...

        /// <summary>
        /// The constructor is private, so views come only from the static getters, which keeps one
        /// instance per look.
        /// </summary>
        private WISCEView(WISCEView.TargetCellType cellType)
		{
			m_cellType = cellType;
		} 


		#endregion

        #region SourceGrid methods ...
		/// <summary>
		/// Rewrites this shared instance from the cell's value just before that cell is drawn. The
		/// assert exists only in debug builds.
		/// </summary>
		protected override void PrepareView(CellContext context)
		{
			WISCEValue simpleValue = context.Value as WISCEValue;

            Debug.Assert(simpleValue != null, "Value should not be null");

            switch (m_cellType)
            {
                // Only the background is reset here. Text colour, font and border stay as they
                // were built.
                case TargetCellType.Fixed:
                {
                    BackColor = Constants.COLOUR_SEPARATOR_BACKGROUND;
                    break;
                }
                case TargetCellType.Header:
                {
                    // For headers, sets a 7-point bold font and, as a side effect of drawing, sets
                    // the value's RowHeight to Small.
                    values(simpleValue);
                    break;
                }
                case TargetCellType.Bit:
                {
                    // A writable field gets the enabled colour and bold text, and a read-only
                    // field gets the disabled colour and regular weight. Both colours go through
                    // ApplyColours, so neither is applied while an error colour is showing.
                    if (simpleValue.IsWritable)
                    {
                        ApplyColours(Constants.COLOUR_FIELD_ENABLED, Constants.COLOUR_FIELD_TEXT, simpleValue);
                        FontBold = true;
                    }
                    else
                    {
                        ApplyColours(Constants.COLOUR_FIELD_DISABLED, Constants.COLOUR_FIELD_TEXT, simpleValue);
                        FontBold = false;
                    }

                    // This check runs after ApplyColours and sets the colours directly, so a
                    // pending change always shows in the dirty colours, even over error colours.
                    // For example, a writable field with an unwritten edit draws in COLOUR_DIRTY,
                    // not COLOUR_FIELD_ENABLED.
                    if (simpleValue.IsDirty)
                    {
						this.BackColor = Constants.COLOUR_DIRTY;
						this.ForeColor = Constants.COLOUR_DIRTY_TEXT;
                    }

                    break;
                }
                case TargetCellType.Value:
                {
                    // Follows the same rules as the Bit branch, using the parts-row colours
                    // instead.
                    if (simpleValue.IsWritable)
                    {
                        ApplyColours(Constants.COLOUR_PARTS_ROW_ENABLED, Constants.COLOUR_PARTS_ROW_TEXT, simpleValue);
                        FontBold = true;
                    }
                    else
                    {
                        ApplyColours(Constants.COLOUR_PARTS_ROW_DISABLED, Constants.COLOUR_PARTS_ROW_TEXT, simpleValue);
                        FontBold = false;
                    }

                    if (simpleValue.IsDirty)
                    {
						this.BackColor = Constants.COLOUR_DIRTY;
						this.ForeColor = Constants.COLOUR_DIRTY_TEXT;
                    }
					
					break;
                }
                case TargetCellType.Button:
                {
                    // Both branches set the same colours, so writability changes only the font
                    // weight. Dirty state is not shown. The colours are assigned directly, without
                    // the ApplyColours check.
                    if (simpleValue.IsWritable)
                    {
						this.BackColor = Constants.COLOUR_SERV_ROW_ENABLED;
						this.ForeColor = Constants.COLOUR_SERV_ROW_TEXT;
                        this.FontBold = true;
                    }
                    else
                    {
						this.BackColor = Constants.COLOUR_SERV_ROW_ENABLED; 
                        this.ForeColor = Constants.COLOUR_SERV_ROW_TEXT;
                        FontBold = false;
                    }
					
					break;
                }
            }

            PrepareVisualElementImage(context);
		}

		/// <summary>
		/// Applies the given colours only when the current back colour and fore colour both differ
		/// from the error colours. If either one matches, both are left unchanged, so an error look
		/// is not replaced by the writable or read-only colours.
		/// </summary>
		private void ApplyColours(Color backColour, Color foreColour, WISCEValue values)
		{
			if ((BackColor != Constants.COLOUR_ERROR_BACKGROUND) && (ForeColor != Constants.COLOUR_ERROR_TEXT))
			{
				BackColor = backColour;
				ForeColor = foreColour;
			}		
		}

		/// <summary>
		/// Header look for one cell: sets a 7-point bold font and records Small as the value's
		/// RowHeight.
		/// </summary>
		private void values(WISCEValue e)
		{
			FontSize = 7;
			FontStyle = System.Drawing.FontStyle.Bold;
			e.RowHeight = Miratia.WISCE.Common.RowHeightSize.Small;
		}

        #endregion

        /// <summary>
        /// This override is empty, so the base class's image preparation never runs for these
        /// views.
        /// </summary>
        protected override void PrepareVisualElementImage(CellContext context)
		{
		}
	}
}
