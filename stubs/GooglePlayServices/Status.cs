// Stand-in for Google Play services' Status type, which the game's Result interface names.
namespace Com.Google.Android.Gms.Common
{
	public class Status { }
}
