/*
 * Interface for Play Services API results that expose a Status.
 */
using Com.Google.Android.Gms.Common;
namespace Com.Google.Android.Gms.Common.Api {
	public interface Result {
		Status getStatus();
	}
}
