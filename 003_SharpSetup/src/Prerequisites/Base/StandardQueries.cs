using System;

namespace SharpSetup.Prerequisites.Base
{
	/// <summary>
	/// Specifies several standard GUID's.
	/// </summary>
	public sealed class StandardQueries
	{
		/// <summary>
		/// Private constructor blocks instantiation; the class only serves static identifiers and
		/// is sealed, so it can be neither created nor extended.
		/// </summary>
		private StandardQueries()
		{

		}

		/// <summary>
		/// Gets the <see cref="StandardQueries"/> value: 1A7AEB1E-254D-47EA-A4D7-47CE868D548F
		/// </summary>
		/// <value>{1A7AEB1E-254D-47EA-A4D7-47CE868D548F}</value>
		public static Guid Instantiate
		{
			get
			{
				// Each get parses the literal anew and returns an equal Guid every time, so
				// comparisons by value work; changing any literal breaks matching with code that
				// uses the old one.
				return new Guid("{1A7AEB1E-254D-47EA-A4D7-47CE868D548F}");
			}
		}

		/// <summary>
		/// Gets the <see cref="StandardQueries"/> value: A358BEF6-68D8-4C29-B89E-2F27D09A61DC
		/// </summary>
		/// <value>{A358BEF6-68D8-4C29-B89E-2F27D09A61DC}</value>
		public static Guid Download
		{
			get
			{
				return new Guid("{A358BEF6-68D8-4C29-B89E-2F27D09A61DC}");
			}
		}

		/// <summary>
		/// Gets the <see cref="StandardQueries"/> value: E4282D27-A0A0-4385-BBBE-58C532120EDC
		/// </summary>
		/// <value>{E4282D27-A0A0-4385-BBBE-58C532120EDC}</value>
		public static Guid Install
		{
			get
			{
				return new Guid("{E4282D27-A0A0-4385-BBBE-58C532120EDC}");
			}
		}

		/// <summary>
		/// Gets the <see cref="StandardQueries"/> value: AAC561AC-F75B-442b-BA31-E648D91A00CE
		/// </summary>
		/// <value>{AAC561AC-F75B-442b-BA31-E648D91A00CE}</value>
		public static Guid Status
		{
			get
			{
				// Guid parsing ignores case, so the lowercase "b" here is harmless.
				return new Guid("{AAC561AC-F75B-442b-BA31-E648D91A00CE}");
			}
		}
	}
}
