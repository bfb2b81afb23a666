using UnityEngine;

namespace Analytics {
	//
	// Return values from an Analytics.CustomEvent() function call.
	//
	public enum EventRecordStatus {
		/// <summary>
		/// Failed is the first member, so it is value 0 and the default.
		/// </summary>
		Failed,
		Recorded,
		UniqueCountExceeded,
		ParamsCountExceeded,
		LogCountExceeded,
		LoggingDelayed,
	}

/// <summary>
/// Members run from least to most logging, so their numeric order follows verbosity.
/// </summary>
public enum LogLevel {
	// No logging is performed.
	None,
	// Only critical and error messages are logged.
	CriticalOnly,
	// All events and log calls are logged.
	Debug,
	// All messages are logged.
	All,
}

//
// Represents the gender of a user.
//
public enum UserGender {
	// No gender was defined.
	None,
	/// <summary>
	/// None is value 0, the default for an unset gender.
	/// </summary>
	Male,
	Female,
};
}
