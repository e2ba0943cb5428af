using System;
using System.Collections.Generic;
using System.Linq;
using Miratia.WISCE.Extensions;
using Miratia.WISCE.MVVM;
using Core = Miratia.WISCE.Common.ICore;
using System.ComponentModel;
using Ext = Miratia.WISCE.Extensions;
using Common = Miratia.WISCE.Common;
using System.Drawing;
using Miratia.WISCE.DTOs.Panels;
using DTOs = Miratia.WISCE.DTOs;
using Miratia.WISCE.DTOs.Diagramming;
using Location = Miratia.WISCE.DTOs.Panels.Location;
#if !MONO
using System.Windows.Forms;
#endif
using Miratia.WISCE.Entities.Attributes;


namespace Miratia.WISCE.Entities
{
	[LicenseProvider(typeof(Miratia.WISCE.Entities.LicenseProvider))]
	public class WidgetEntity : Entity
	{
		#region Member variables

		private const int WIDGET_MIN_HEIGHT = 150;
		private const int WIDGET_MIN_WIDTH = 30;

		private Location _location = null;
		private Dimensions _dimensions;
		private bool _isbridged = false;

		#endregion

		#region Properties

		#region Definition

		public DTOs.Panels.ControlsControl Definition { get; set; }

		#endregion

		public string Title { get; set; }

		#region Field

		public FieldEntity Field { get; set; }

		#endregion

		#region Value

		[Persistable(Order = 1)]
		public ulong Value { get; set; }

		#endregion

		#region Location

		public Location Location
		{
			get
			{
				return this._location;
			}
			set
			{
				this.RaiseAndSetIfChanged(() => value, v => this._location = v);
			}
		}

		#endregion

		#region Dimensions

		public Dimensions Dimensions
		{
			get
			{
				return this._dimensions;
			}
			set
			{
				this.RaiseAndSetIfChanged(() => value, v => this._dimensions = v);
			}
		}

		#endregion
        
        #region Offset
        
        public System.Drawing.Point Offset { get; set; }
        #endregion

		#region IsTargetTextFile

		public bool IsTargetTextFile
		{
			get
			{
				return !this._isbridged;
			}
		}

		#endregion

		#endregion

		#region Initialize

		public void Initialize(Regionitem region)
		{
			if (region.DisplaysValue)
			{
				this.Value = region.Value;
			}

			this.Location = new Location(region.Bounds.X, region.Bounds.Y);
			this.Dimensions = new Dimensions((uint)Math.Max(region.Bounds.Width, WidgetEntity.WIDGET_MIN_WIDTH), (uint)Math.Max(region.Bounds.Height, WidgetEntity.WIDGET_MIN_HEIGHT));

			this._isbridged = region.Bridged;
		}
		#endregion
        #region ToString

		/// <summary>
		/// Overrides the default implementation of the ToString method
		/// </summary>
		/// <returns>A string that is a 1:1 representation of the object</returns>
        public override string ToString()
        {
			return base.ToString();
        }

		#endregion

        #region Dispose

        /// <summary>
        /// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
        /// </summary>
        /// <remarks>
        /// This clears the region of the field using the unique ID of this row
        /// </remarks>
        public void Dispose()
        {
            // Clear the datamodel

            if (this.Field != null)
            {
                if (this.Field.Registeritems != null)
                {
                    foreach (Persistentitem persistentitem in this.Field.Registeritems.ToList())
                    {
                        foreach (Regionitem regionitem in persistentitem.Regions)
                        {
                            if (regionitem.UniqueID == this.Definition.uniqueid)
                            {
                                this.Field.Registeritems.Remove(persistentitem);

                                break;
                            }
                        }
                    }
                }

                if (this.Field.Regions != null)
                {
                    foreach (Persistentitem persistentitem in this.Field.Regions.ToList())
                    {
                        foreach (Regionitem regionitem in persistentitem.Regions)
                        {
                            if (regionitem.UniqueID == this.Definition.uniqueid)
                            {
                                this.Field.Regions.Remove(persistentitem);

                                break;
                            }
                        }
                    }

                }
            }

        }
        #endregion

		#region Licensing

		static WidgetEntity()
		{
			LicenseManager.Validate(typeof(WidgetEntity));
		}

		#endregion
                
	}
}
