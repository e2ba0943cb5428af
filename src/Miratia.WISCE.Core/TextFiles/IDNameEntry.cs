/*
 * Holds an integer ID together with a name and a matches string; the parameterless constructor
 * leaves all three fields at their defaults.
 */
using System;

namespace Miratia.WISCE.Core.TextFiles
{
	public class IDNameEntry
	{
        public Int32 ID;
        public String name;
        public String matches;

        public IDNameEntry(Int32 ID, String name, String matches) { this.ID = ID; this.name = name; this.matches = matches; }
        public IDNameEntry() { }
	}
}
