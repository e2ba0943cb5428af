/*
 * Lists the three directions a binding can carry values in.
 */
namespace Miratia.WISCE.MVVM.Bindings {
public enum BindingMode {
	OneWay = 0,
	OneWayToSource = 1,
	TwoWay = 2
}
}
