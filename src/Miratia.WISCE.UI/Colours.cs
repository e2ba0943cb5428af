/*
 * Maps five colouring statuses to fixed foreground and background colour pairs and paints Windows
 * Forms controls or tool-strip items with them. The static constructor fills a shared dictionary
 * once. The ColourControl overloads then read either that dictionary or a pair the caller
 * supplies, and write BackColor and ForeColor. Some palette entries share the same RGB values,
 * such as COLOUR_LIGHT_YELLOW and COLOUR_MIRATIA_YELLOW. Failures while painting go to
 * ErrorHelper.HandleException instead of propagating.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

using System.Windows.Forms;

namespace Miratia.WISCE.UI
{
    public class Colours
    {
        public enum ColouringStatus
        {
            StatusOk,
            StatusError,
            StatusOkReadOnly,
            StatusErrorReadOnly,
            StatusWarning
        }

        public static readonly Color COLOUR_LIGHT_YELLOW = Color.FromArgb(255, 255, 153);
        public static readonly Color COLOUR_ROSE = Color.FromArgb(255, 153, 204);
        public static readonly Color COLOUR_LIGHT_ROSE = Color.FromArgb(255, 215, 225);

        public static readonly Color COLOUR_MIRATIA_GREEN = Color.FromArgb(204, 231, 138);
        public static readonly Color COLOUR_MIRATIA_DARK_GREEN = Color.FromArgb(153, 207, 22);
        public static readonly Color COLOUR_MIRATIA_BLUE = Color.FromArgb(191, 211, 234);
        public static readonly Color COLOUR_MIRATIA_DARK_BLUE = Color.FromArgb(105, 153, 207);
        public static readonly Color COLOUR_MIRATIA_ORANGE = Color.FromArgb(255, 191, 0);
        public static readonly Color COLOUR_MIRATIA_GRAY = Color.FromArgb(210, 204, 203);
        public static readonly Color COLOUR_MIRATIA_DARK_GRAY = Color.FromArgb(165, 153, 151);
        public static readonly Color COLOUR_MIRATIA_YELLOW = Color.FromArgb(255, 255, 153);
        public static readonly Color COLOUR_MIRATIA_RED = Color.FromArgb(255, 0, 0);
        public static readonly Color COLOUR_MIRATIA_YELLOW_TEXT = Color.FromArgb(255, 255, 0);


        public static readonly Color COLOUR_MIRATIA_GENERAL_GRAY10 = Color.FromArgb(228, 224, 223);
        public static readonly Color COLOUR_MIRATIA_GENERAL_GRAY20 = Color.FromArgb(210, 204, 203);
        public static readonly Color COLOUR_MIRATIA_GENERAL_GRAY30 = Color.FromArgb(220, 220, 220);
        public static readonly Color COLOUR_MIRATIA_GENERAL_GRAY40 = Color.FromArgb(120, 120, 120);
        public static readonly Color COLOUR_MIRATIA_GENERAL_GRAY60 = Color.FromArgb(128, 128, 128);


        //attribution colours
        public static readonly Color COLOUR_ERROR_BACKGROUND = Colours.COLOUR_ROSE;
        /// <summary>
        /// Static field initialisers run in text order, so this field and COLOUR_ERROR_BACKGROUND
        /// must stay below the colours they copy; placed above them, they would copy the default,
        /// empty Color.
        /// </summary>
        public static readonly Color COLOUR_WARNING_BACKGROUND = Colours.COLOUR_LIGHT_YELLOW;

        /// <summary>
        /// Immutable pair: both colours are fixed in the constructor and exposed read-only, so one
        /// instance can be shared by every control painted with it.
        /// </summary>
        public class ColourSettings
        {
            public ColourSettings(Color foregroundColour, Color backgroundColour)
            {
                this.foregroundColour = foregroundColour;
                this.backgroundColour = backgroundColour;
            }

            public Color ForegroundColour
            {
                get { return foregroundColour; }
            }
            public Color BackgroundColour
            {
                get { return backgroundColour; }
            }

            private Color foregroundColour;
            private Color backgroundColour;
        }

        private static Dictionary<ColouringStatus, ColourSettings> colourSettings;

        /// <summary>
        /// Uses the dictionary indexer, so a value outside the five defined statuses, for example
        /// (ColouringStatus)9, throws KeyNotFoundException rather than returning null.
        /// </summary>
        public static ColourSettings GetStatusColourSettings(ColouringStatus status)
        {
            return colourSettings[status];
        }

        /// <summary>
        /// Runs after the static field initialisers, so the warning and error background colours
        /// already hold their values here. Add throws on a repeated key, so each status may appear
        /// only once.
        /// </summary>
        static Colours()
        {
            colourSettings = new Dictionary<ColouringStatus, ColourSettings>();

            colourSettings.Add(ColouringStatus.StatusWarning, new ColourSettings(Color.Black, Colours.COLOUR_WARNING_BACKGROUND));
            colourSettings.Add(ColouringStatus.StatusErrorReadOnly, new ColourSettings(Color.Black, Colours.COLOUR_ERROR_BACKGROUND));
            colourSettings.Add(ColouringStatus.StatusError, new ColourSettings(Color.Black, Colours.COLOUR_LIGHT_ROSE));
            colourSettings.Add(ColouringStatus.StatusOkReadOnly, new ColourSettings(Color.Black, SystemColors.ButtonFace));
            colourSettings.Add(ColouringStatus.StatusOk, new ColourSettings(SystemColors.WindowText, SystemColors.Window));
        }


        /// <summary>
        /// Control is tested first; any other object, including null, matches neither branch and is
        /// left unchanged. A lookup failure for an unknown status is caught below rather than
        /// thrown to the caller.
        /// </summary>
        public static void ColourControl(object control, ColouringStatus status)
        {
            try
            {
                if (control is Control)
                {
                    Color back = colourSettings[status].BackgroundColour;
                    Color fore = colourSettings[status].ForegroundColour;

                    ((Control)control).BackColor = back;
                    ((Control)control).ForeColor = fore;
                }
                else if (control is ToolStripItem)
                {
                    Color back = colourSettings[status].BackgroundColour;
                    Color fore = colourSettings[status].ForegroundColour;

                    ((ToolStripItem)control).BackColor = back;
                    ((ToolStripItem)control).ForeColor = fore;
                }
            }
            catch (Exception e)
            {
                ErrorHelper.HandleException(e);
            }

        }

        /// <summary>
        /// The parameter hides the static dictionary of the same name, so this overload uses only
        /// the caller's pair. A null pair fails only when the object is a Control or ToolStripItem,
        /// and that exception goes to the handler below.
        /// </summary>
        public static void ColourControl(object control, ColourSettings colourSettings)
        {
            try
            {
                if (control is Control)
                {
                    ((Control)control).BackColor = colourSettings.BackgroundColour;
                    ((Control)control).ForeColor = colourSettings.ForegroundColour;
                }
                else if (control is ToolStripItem)
                {
                    ((ToolStripItem)control).BackColor = colourSettings.BackgroundColour;
                    ((ToolStripItem)control).ForeColor = colourSettings.ForegroundColour;
                }
            }
            catch (Exception e)
            {
                ErrorHelper.HandleException(e);
            }
        }
    }
}
