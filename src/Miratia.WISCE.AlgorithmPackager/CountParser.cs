// CountParser.cs        - deals with defines in count field of interface
//
//

namespace Miratia.WISCE.AlgorithmPackager
{
    using System;
    using System.Xml.Schema;
    using System.Diagnostics.CodeAnalysis;

    using Miratia.WISCE.ClangParseInfo;
    using Miratia.WISCE.AlgorithmPackager.HeaderParserTypes;

	/// <summary>
	/// CountParser : Parse Count expression.
	/// </summary>
	public partial class CountParser
	{
        #region Private Members

        private String filename = String.Empty;
        private IMessageReporter messageReporter = null;

        #endregion


        /// <summary>
		/// Constructor
		/// </summary>
		/// <param name="filename">Filename to be parsed</param>
        /// <param name="messageReporter">IMessageReporter object for passing message back</param>
		public CountParser(String filename, IMessageReporter messageReporter)
		{
			this.filename = filename;			
			this.messageReporter = messageReporter;			
		}

        /// <summary>
        /// Property definition for the filename
        /// </summary>
        private String Filename
        {
            get { return filename; }
            set { filename = value; }
        }

        /// <summary>
        /// Property definition for IMessageReporter interface
        /// </summary>
        private IMessageReporter MessageReporter
        {
            get { return messageReporter; }
            set { messageReporter = value; }
        }

        /// <summary>
        /// char array definition the characters used to parse the text.
        /// </summary>
        public char[] WhiteSpace
        {
            // A new array is built on every read, so callers may change it without affecting later
            // reads.
            get { return new char[5] { ',', '+', '-', '*', '/' }; }
        }

        /// <summary>
        /// Parse the contents of the count field and return a total count value
        /// </summary>
        /// <param name="count">The count field to be parsed</param>
        /// <param name="definedValues">External defines dictionary </param>
        /// <returns> total count value</returns>
		public int ParseCount(string count, DefineDictionary definedValues)
		{
			// The same string goes to every handler, and their results are summed; a handler
			// contributes only when its own operator splits the text, the add handler also takes a
			// single term, and the config and global handlers take a whole-string key.
			string localCount = count; 
			
			// Example: "4*N" with N defined as 8 gives 32 from the multiply handler and 0 from the
			// others, as each of them fails to resolve "4*N" as one term.
			int totalCount = ManageCommonMult(localCount, definedValues);
			totalCount += ManageCommonDiv(localCount, definedValues);
			totalCount += ManageCommonAdd(localCount, definedValues);
			totalCount += ManageCommonSub(localCount, definedValues);
			totalCount += ManageCommonComma(localCount, definedValues);
			// Config and global tables are matched against the untrimmed whole string, so
			// surrounding whitespace stops a match.
			totalCount += ManageCountConfig(localCount, definedValues);
			totalCount += ManageCountGlobal(localCount, definedValues);

			return totalCount;
		}

        /// <summary>
        /// If local count parameter contains a asterisk add up all of the count and return the total.
        /// </summary>
        /// <param name="localCount">local count parameter</param>
        /// <param name="definedValues">External defines dictionary </param>
        /// <returns>Total count and zero in the case of an error</returns>
		private int ManageCommonMult(string localCount, DefineDictionary definedValues)
		{
			int totalCount = 0;
			// Operator characters are trimmed too, so terms left over from other operators lose
			// their leading or trailing signs.
			char[] trim = {' ',(char)10,(char)13,(char)9,',', '-', '+', '*', '/'};
			// Text with no asterisk gives one element; the result is then zero even if that
			// element resolves.
			string[] multiplys = localCount.Split('*');

			int count = 1;
			foreach(string m in multiplys)
			{
				string mt = m.TrimStart(trim);
				mt = mt.TrimEnd(trim);
				int intMult = 0;

				// A literal must parse above zero to be taken here; a zero or negative literal
				// falls through to the define lookups.
				if((intMult = this.CountCommonTestParse(mt)) > 0)
				{
					count *= intMult;
					continue;
				}

				// Ordinary defines are looked up before the rogue table, so a name in both takes
				// the ordinary value.
				if(definedValues.HashedValues.ContainsKey(mt))
				{
					count *= (int)definedValues.HashedValues[mt];
						continue;
				}
				else if(definedValues.hash_rogue_Values.ContainsKey(mt))
				{
					count *= (int)definedValues.hash_rogue_Values[mt];
                        continue;
                }

                // Any term that is neither a positive literal nor a known define discards the
                // whole product.
                return 0;
			}

			// Example: "2*3*N" with N as 4 gives 24; a single term gives 0.
			if(multiplys.Length > 1)
				totalCount = count;

			return totalCount;
		}

        /// <summary>
        /// If local count parameter contains a forward slash divide the first value by the following ones and return the total.
        /// </summary>
        /// <param name="localCount">local count parameter</param>
        /// <param name="definedValues">External defines dictionary </param>
        /// <returns>Total count and zero in the case of an error</returns>
        private int ManageCommonDiv(string localCount, DefineDictionary definedValues)
		{
			int totalCount = 0;
			char[] trim = {' ',(char)10,(char)13,(char)9,',', '-', '+', '*', '/'};
			string[] divs = localCount.Split('/');

			int count = 1;
			// The first resolved term is the dividend and each later term divides it, using
			// integer division that truncates.
			bool first = true;
			foreach(string d in divs)
			{
				string dt = d.TrimStart(trim);
				dt = dt.TrimEnd(trim);
				int intDiv = 0;

				if((intDiv = this.CountCommonTestParse(dt)) > 0)
				{
					// Example: "64/4/2" gives 8, and "10/4" gives 2.
					count = first ? intDiv : count / intDiv;
					first = false;
					continue;
				}

				if(definedValues.HashedValues.ContainsKey(dt))
				{
					// A define whose value is zero in a divisor position throws
					// DivideByZeroException.
					count = first ? (int)definedValues.HashedValues[dt] : count / (int)definedValues.HashedValues[dt];
					first = false;
					continue;
				}
				else if(definedValues.hash_rogue_Values.ContainsKey(dt))
				{
					count = first ? (int)definedValues.hash_rogue_Values[dt] : count / (int)definedValues.hash_rogue_Values[dt];
					first = false;
					continue;
				}
						
				return(0);
			}

			if(divs.Length > 1)
				totalCount = count;

			return totalCount;
		}

        /// <summary>
        /// If local count parameter contains a plus add up all of the count and return the total.
        /// </summary>
        /// <param name="localCount">local count parameter</param>
        /// <param name="definedValues">External defines dictionary </param>
        /// <returns>Total count and zero in the case of an error</returns>
		private int ManageCommonAdd(string localCount, DefineDictionary definedValues)
		{
			int totalCount = 0;
			char[] trim = {' ',(char)10,(char)13,(char)9,',', '-', '+', '*', '/'};
			string[] adds = localCount.Split('+');

			int count = 0;
			foreach(string a in adds)
			{
				string at = a.TrimStart(trim);
				at = at.TrimEnd(trim);
				int intAdd = 0;

				if((intAdd = this.CountCommonTestParse(at)) > 0)
				{
					count += intAdd;
					continue;
				}

				if(definedValues.HashedValues.ContainsKey(at))
				{
					count += (int)definedValues.HashedValues[at];
					continue;
				}
				else if(definedValues.hash_rogue_Values.ContainsKey(at))
				{
					count += (int)definedValues.hash_rogue_Values[at];
					continue;
				}
						
				return(0);
			}

			// A single term (a literal or one define) is taken here too, unless it is a config or
			// global key, which the config and global handlers give.
			if(adds.Length > 1 || (localCount.IndexOfAny(WhiteSpace) < 0
				&& !definedValues.hash_config.ContainsKey(localCount) && !definedValues.hash_global_config.ContainsKey(localCount)))
				totalCount = count;

			return totalCount;
		}

        /// <summary>
        /// If local count parameter contains a hypen subtract cumulative total and return the total.
        /// </summary>
        /// <param name="localCount">local count parameter</param>
        /// <param name="definedValues">External defines dictionary </param>
        /// <returns>Total count and zero in the case of an error</returns>
        private int ManageCommonSub(string localCount, DefineDictionary definedValues)
		{
			int totalCount = 0;
			char[] trim = {' ',(char)10,(char)13,(char)9,',', '-', '+', '*', '/'};
			// Without a minus the sum is the Add handler's alone.
			if (!localCount.Contains("-"))
				return 0;

			// Each minus becomes a plus followed by a minus, so negative terms can be added; "8-3"
			// becomes "8+-3".
			localCount = localCount.Replace("-", "+-");
			string[] subs = localCount.Split('+');

			int count = 0;
			foreach(string s in subs)
			{
				// The trim strips the minus that the replace just added, so its sign is kept apart.
				int sign = s.TrimStart(' ', (char)10, (char)13, (char)9).StartsWith("-") ? -1 : 1;
				string st = s.TrimStart(trim);
				st = st.TrimEnd(trim);
				int intSub = 0;

				// Unlike the other handlers, a literal zero is accepted here, so a term such as
				// "0" adds nothing instead of discarding the sum.
				if((intSub = this.CountCommonTestParse(st)) > -1)
				{
					count += sign * intSub;
					continue;
				}

				if(definedValues.HashedValues.ContainsKey(st))
				{
					count += sign * (int)definedValues.HashedValues[st];
					continue;
				}
				else if(definedValues.hash_rogue_Values.ContainsKey(st))
				{
					count += sign * (int)definedValues.hash_rogue_Values[st];
					continue;
				}
						
				return(0);
			}

			if(subs.Length > 1)
				totalCount = count;

			return totalCount;
		}

        /// <summary>
        /// If local count parameter contains a comma then add and return the total.
        /// </summary>
        /// <param name="localCount">local count parameter</param>
        /// <param name="definedValues">External defines dictionary </param>
        /// <returns>Total count and zero in the case of an error</returns>
        private int ManageCommonComma(string localCount, DefineDictionary definedValues)
		{
			int totalCount = 0;
			char[] trim = {' ',(char)10,(char)13,(char)9,',', '-', '+', '*', '/'};
			// Commas are also in the trim set, so each part arrives here with none left over.
			string[] commas = localCount.Split(',');

			int count = 0;
			foreach(string c in commas)
			{
				string ct = c.TrimStart(trim);
				ct = ct.TrimEnd(trim);
				int intComma = 0;

				if((intComma = this.CountCommonTestParse(ct)) > 0)
				{
					count += intComma;
					continue;
				}

				if(definedValues.HashedValues.ContainsKey(ct))
				{
					count += (int)definedValues.HashedValues[ct];
					continue;
				}
				else if(definedValues.hash_rogue_Values.ContainsKey(ct))
				{
					count +=  (int)definedValues.hash_rogue_Values[ct];
					continue;
				}
						
				return(0);
			}

			// Example: "2,3" gives 5, the same as treating the comma as a plus.
			if(commas.Length > 1)
				totalCount = count;

			return totalCount;
		}

        /// <summary>
        /// ParseCount from CONFIG set of hash tables 
        /// </summary>
        /// <param name="localCount">local count parameter</param>
        /// <param name="definedValues">External defines dictionary</param>
        /// <returns>Total count and zero in the case of an error (not parsed in this set of hashes)</returns>
		private int ManageCountConfig(string localCount, DefineDictionary definedValues)
		{
			int totalCount = 0;

			// Only an exact whole-string key matches; no arithmetic is done on config values.
			if(definedValues.hash_config.ContainsKey(localCount))
			{
				totalCount = (int)definedValues.hash_config[localCount];
			}

			return totalCount;
		}

        /// <summary>
        /// ParseCount from Global set of hash tables 
        /// </summary>
        /// <param name="localCount">local count parameter</param>
        /// <param name="definedValues">External defines dictionary</param>
        /// <returns>Total count and zero in the case of an error (not parsed in this set of hashes)</returns>
		private int ManageCountGlobal(string localCount, DefineDictionary definedValues)
		{
			int totalCount = 0;

			if(definedValues.hash_global_config.ContainsKey(localCount))
			{
				totalCount = (int)definedValues.hash_global_config[localCount];
			}

			return totalCount;
		}
	}
}
