/*
 * Enumerations for Chartboost click errors, level types and status-bar behaviour.
 */
namespace ChartboostSDK {
	public enum CBClickError {
		UriInvalid,
		UriUnrecognized,
		AgeGateFailure,
		Internal
	}
	
	public enum CBLevelType {
		/// <summary>
		/// This starts at 1, so the members that follow are 2 to 5.
		/// </summary>
		HIGHEST_LEVEL_REACHED = 1,
		CURRENT_AREA,
		CHARACTER_LEVEL,
		OTHER_SEQUENTIAL,
		OTHER_NONSEQUENTIAL
	}

	public enum CBStatusBarBehavior {
		Ignore = 0,
		RespectButtons = 1,
		Respect = 2,
	};
	
}
