/*
 * Names two update timings, Immediate and Control, numbered zero and one.
 */
namespace Miratia.WISCE.MVVM.Bindings {
public enum UpdateMode {
	Immediate = 0,
	Control = 1
}
}
