/*
 * Turns the "access" annotation of a parsed header field into three permissions: readable,
 * writable and volatile. The constructor stores the field and the message reporter, then parses at
 * once, so the three properties are settled when construction returns. The annotation value is
 * converted to text, split on commas, trimmed, lowercased and emptied of blank entries. An empty
 * result, a repeated entry or an unknown entry each produce a packager warning at the field's
 * declaration position. When every entry is known the matching flags are set; otherwise the
 * annotation is cleared on the field and all three stay false.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

using Miratia.WISCE.ClangParseInfo;

using System.Diagnostics.Contracts;
using Miratia.WISCE.Core;

namespace Miratia.WISCE.AlgorithmPackager
{
	public class AccessAnnotationParser
	{
		private const string readFlag = "read";
		private const string writeFlag = "write";
		private const string volatileFlag = "volatile";

		public const string AccessAnnotationKey = "access";

		/// <summary>
		/// Lookups against this array are case-sensitive, which works only because preprocessFlags
		/// lowercases every entry first.
		/// </summary>
		static readonly string[] ValidAccessFlags;

		private FieldInfo parsedFieldInfo_DoNotAccessDirectly;
		private HeaderParserTypes.IMessageReporter reporter_DoNotAccessDirectly;
		private bool isReadable;
		private bool isWritable;
		private bool isVolatile;

		static AccessAnnotationParser()
		{
			ValidAccessFlags = new[] { readFlag, writeFlag, volatileFlag };
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public AccessAnnotationParser(FieldInfo parsedFieldInfo, HeaderParserTypes.IMessageReporter reporter)
		{
			// Both properties must be assigned before parseAccessAnnotation runs, because it reads
			// the field and the reporter through them.
			ParsedFieldInfo = parsedFieldInfo;
			Reporter = reporter;

			parseAccessAnnotation();
		}

		private FieldInfo ParsedFieldInfo
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return parsedFieldInfo_DoNotAccessDirectly; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { parsedFieldInfo_DoNotAccessDirectly = value; }
		}

		private HeaderParserTypes.IMessageReporter Reporter
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return reporter_DoNotAccessDirectly; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { reporter_DoNotAccessDirectly = value; }
		}

		public bool IsReadable
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return isReadable; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			private set { isReadable = value; }
		}

		public bool IsWritable
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return isWritable; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			private set { isWritable = value; }
		}

		public bool IsVolatile
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return isVolatile; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			private set { isVolatile = value; }
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void parseAccessAnnotation()
		{
			var annotationValue = ParsedFieldInfo.GetPropertyValue<object>(AccessAnnotationKey);
		    // Convert.ToString turns a null value into an empty string, so a missing annotation
		    // ends in the no-annotation warning below instead of throwing.
		    var annotationString = Convert.ToString(annotationValue);

			var preprocessedFlags = preprocessFlags(annotationString);

			if (preprocessedFlags.Count == 0)
			{
				Reporter.Report(
					HeaderParserTypes.MessageClass.emcPackagerWarning,
					String.Format(AlgorithmPackagerMessages.guNoAccessAnnotation, ParsedFieldInfo.Name),
					ParsedFieldInfo.DeclLine, ParsedFieldInfo.DeclColumn, ParsedFieldInfo.DeclaringFilename);
				return;
			}

			// Each repeated flag is reported once, however often it repeats; for "read, READ,
			// write" only "read" is reported. A duplicate does not stop parsing, so the flags are
			// still set if every entry is valid.
			foreach (var flag in preprocessedFlags.Distinct())
			{
				if (countFlagOccurrences(preprocessedFlags, flag) > 1)
					errorDuplicateFlag(flag);
			}

			// For "read, write" the flags are set and parsing ends here; for "read, exec" the code
			// falls through, warns about "exec", and sets nothing.
			if (checkAreAllFlagsValid(preprocessedFlags))
			{
				setAccessFlags(preprocessedFlags);
				return;
			}

			// Invalid flags found.
			foreach (var invalidFlag in preprocessedFlags.Distinct().Where(f => ValidAccessFlags.Contains(f) == false))
			{
				// Each distinct unknown entry gets its own warning, which also quotes the whole
				// annotation text as it was converted.
				Reporter.Report(
					HeaderParserTypes.MessageClass.emcPackagerWarning,
					String.Format(AlgorithmPackagerMessages.guInvalidAccessAnnotation, ParsedFieldInfo.Name, invalidFlag, annotationString),
					ParsedFieldInfo.DeclLine, ParsedFieldInfo.DeclColumn, ParsedFieldInfo.DeclaringFilename);
			}
			// The annotation is removed from the field. IsReadable, IsWritable and IsVolatile keep
			// their default of false.
			ParsedFieldInfo.SetPropertyValue(AccessAnnotationKey, null);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private ICollection<string> preprocessFlags(string e)
		{
			Contract.Requires(e != null);
			Contract.Ensures(Contract.Result<ICollection<string>>() != null);
			// Split keeps empty pieces, and the where clause drops them afterwards. For "
			// Read,,WRITE " the result is ["read", "write"].
			return (from item in splitStringOnComma(e)
					let f = item ?? ""				// ensure non-null
					let t = f.Trim()				// remove leading and trailing white-space
					let l = t.ToLowerInvariant()	// force lowercase
					where l.Length != 0				// throw away zero-length strings
					select l)						// return everything else
					.ToList();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static IEnumerable<string> splitStringOnComma(string e)
		{
			Contract.Requires(e != null);
			Contract.Ensures(Contract.Result<IEnumerable<string>>() != null);
			return e.Split(new[] { ',' }, StringSplitOptions.None);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private int countFlagOccurrences(ICollection<string> flags, string e)
		{
			Contract.Requires(flags != null && Contract.ForAll(flags, s => s != null));
			Contract.Requires(e != null);
			Contract.Ensures(Contract.Result<int>() >= 0);
			// Matches use exact string equality, which is enough because the entries are already
			// trimmed and lowercased.
			return flags.Count(f => f == e);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool containsFlag(ICollection<string> flags, string e)
		{
			// This check is only called from the postconditions of setAccessFlags.
			Contract.Requires(flags != null && Contract.ForAll(flags, s => s != null));
			Contract.Requires(e != null);
			Contract.Ensures(Contract.Result<bool>() == flags.Contains(e));
			return flags.Contains(e);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void errorDuplicateFlag(string e)
		{
			Contract.Requires(e != null);
			Reporter.Report(
				HeaderParserTypes.MessageClass.emcPackagerWarning,
				String.Format(AlgorithmPackagerMessages.guDuplicateAccessFlag, ParsedFieldInfo.Name, e),
				ParsedFieldInfo.DeclLine, ParsedFieldInfo.DeclColumn, ParsedFieldInfo.DeclaringFilename);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool checkAreAllFlagsValid(IEnumerable<string> flags)
		{
			Contract.Requires(flags != null && Contract.ForAll(flags, s => s != null));
			return flags.All(f => ValidAccessFlags.Contains(f));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void setAccessFlags(ICollection<string> flags)
		{
			Contract.Requires(flags != null && Contract.ForAll(flags, s => s != null));
			// Taken together, these postconditions say a flag can only turn on. A property becomes
			// true when its flag is in the list, and it never goes from true back to false.
			Contract.Ensures(Contract.OldValue(IsReadable) || (!containsFlag(flags, readFlag) || IsReadable));
			Contract.Ensures((!Contract.OldValue(IsReadable) || IsReadable));

			Contract.Ensures(Contract.OldValue(IsWritable) || (!containsFlag(flags, writeFlag) || IsWritable));
			Contract.Ensures((!Contract.OldValue(IsWritable) || IsWritable));

			Contract.Ensures(Contract.OldValue(IsVolatile) || (!containsFlag(flags, volatileFlag) || IsVolatile));
			Contract.Ensures((!Contract.OldValue(IsVolatile) || IsVolatile));

			// The |= keeps any value that is already true. Because this runs once on a new object,
			// each property ends up equal to whether its flag is in the list.
			IsReadable |= flags.Contains(readFlag);
			IsWritable |= flags.Contains(writeFlag);
			IsVolatile |= flags.Contains(volatileFlag);
		}
	}
}
