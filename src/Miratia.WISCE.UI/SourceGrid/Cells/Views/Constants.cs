/*
 * Colours of the register grid's cell views (WISCEView), taken from the program's palette in
 * Miratia.WISCE.UI.Colours.
 */
using System.Drawing;
using Miratia.WISCE.UI;

namespace SourceGrid.Cells.Views
{
    public static class Constants
    {
        public static readonly Color COLOUR_HEADER_BACKGROUND = Colours.COLOUR_MIRATIA_DARK_BLUE;
        public static readonly Color COLOUR_HEADER_TEXT = Color.White;
        public static readonly Color COLOUR_HEADER_BORDER = Colours.COLOUR_MIRATIA_BLUE;
        public static readonly Color COLOUR_WRITE_HEADER_BACKGROUND = Colours.COLOUR_MIRATIA_DARK_GREEN;
        public static readonly Color COLOUR_WRITE_HEADER_TEXT = Color.White;
        public static readonly Color COLOUR_WRITE_HEADER_BORDER = Colours.COLOUR_MIRATIA_GREEN;
        public static readonly Color COLOUR_SEPARATOR_BACKGROUND = Colours.COLOUR_MIRATIA_GENERAL_GRAY10;
        public static readonly Color COLOUR_SEPARATOR_TEXT = Color.Black;
        public static readonly Color COLOUR_SEPARATOR_BORDER = Colours.COLOUR_MIRATIA_GENERAL_GRAY20;
        public static readonly Color COLOUR_REG_HEADER = Colours.COLOUR_MIRATIA_BLUE;
        public static readonly Color COLOUR_REG_HEADER_TEXT = Color.Black;
        public static readonly Color COLOUR_REG_HEADER_BORDER = Colours.COLOUR_MIRATIA_DARK_BLUE;
        public static readonly Color COLOUR_SERV_ROW_ENABLED = Colours.COLOUR_MIRATIA_GRAY;
        public static readonly Color COLOUR_SERV_ROW_TEXT = Color.Black;
        public static readonly Color COLOUR_PARTS_ROW_ENABLED = Color.White;
        public static readonly Color COLOUR_PARTS_ROW_DISABLED = Colours.COLOUR_MIRATIA_GENERAL_GRAY30;
        public static readonly Color COLOUR_PARTS_ROW_TEXT = Color.Black;
        public static readonly Color COLOUR_FIELD_ENABLED = Color.White;
        public static readonly Color COLOUR_FIELD_DISABLED = Colours.COLOUR_MIRATIA_GENERAL_GRAY30;
        public static readonly Color COLOUR_FIELD_TEXT = Color.Black;
        public static readonly Color COLOUR_DISABLED = Colours.COLOUR_MIRATIA_GENERAL_GRAY20;
        public static readonly Color COLOUR_DISABLED_TEXT = Colours.COLOUR_MIRATIA_GENERAL_GRAY40;
        public static readonly Color COLOUR_DIRTY = Colours.COLOUR_MIRATIA_YELLOW;
        public static readonly Color COLOUR_DIRTY_TEXT = Color.Black;
        public static readonly Color COLOUR_ERROR_BACKGROUND = Colours.COLOUR_ERROR_BACKGROUND;
        public static readonly Color COLOUR_ERROR_TEXT = Color.Black;
    }
}
