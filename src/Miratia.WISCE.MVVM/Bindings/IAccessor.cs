/*
 * Declares how to read, write, type and name one value on a subject that can be replaced.
 */
using System;

namespace Miratia.WISCE.MVVM.Bindings
{
    public interface IAccessor
	{
		object GetValue();
		void SetValue(object value);
		void SetSubject(object subject);
		Type GetValueType();
		string GetName();
	}
}
