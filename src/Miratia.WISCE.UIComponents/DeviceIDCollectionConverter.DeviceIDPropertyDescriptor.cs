/*
 * Nests a PropertyDescriptor inside DeviceIDCollectionConverter that names an entry by the string
 * passed in. It reports itself read-only, resettable and serializable. Its converter, component
 * type, property type and value all come back null, and SetValue and ResetValue do nothing.
 */
#region Using directives

using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Miratia.WISCE.Common;

#endregion

namespace Miratia.WISCE.UIComponents
{
	public partial class DeviceIDCollectionConverter : ArrayConverter
	{
		private class DeviceIDPropertyDescriptor : PropertyDescriptor
		{
			/// <summary>
			/// Passing null as the attribute array means the descriptor carries no attributes.
			/// </summary>
			public DeviceIDPropertyDescriptor(string name) : base(name, null) { }

			public override TypeConverter Converter
			{
				[MethodImpl(MethodImplOptions.NoInlining)]
				get
				{
					return null;
				}
			}

			public override Type ComponentType
			{
				[MethodImpl(MethodImplOptions.NoInlining)]
				get
				{
					return null;
				}
			}

			public override bool IsReadOnly
			{
				[MethodImpl(MethodImplOptions.NoInlining)]
				get
				{
					// Property grids take a true result here as a sign not to offer an edit field
					// for the entry.
					return true;
				}
			}

			public override Type PropertyType
			{
				[MethodImpl(MethodImplOptions.NoInlining)]
				get
				{
					return null;
				}
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public override object GetValue(object component)
			{
				// Gives null for any component, so a grid showing this entry has no value to
				// display.
				return null;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public override void SetValue(object component, object value)
			{
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public override bool CanResetValue(object component)
			{
				return true;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public override void ResetValue(object component)
			{
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public override bool ShouldSerializeValue(object component)
			{
				// Returning true for every component marks the entry as worth persisting whatever
				// its value.
				return true;
			}
		}
	}
}
