/*
 * Display formats for managed values, where None is the zero default.
 */
using System;

namespace dalbelix.components { 
	public enum ManagedFormat {
		None,
		ResourceCounter,
		TimePeriod,
		Date,
		LocationName,
		DateTime,
		DateTimeReport,
		NumberWithSpaces,
		DateTimeLocal
	}
}
