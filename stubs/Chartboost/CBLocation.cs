// Stand-in for Chartboost's CBLocation (a named place in the game where an ad is shown)
// and CBImpressionError (why an ad could not be loaded).
namespace ChartboostSDK
{
    public class CBLocation
    {
        /// <summary>
        /// Chartboost defines more locations.
        /// </summary>
        public static readonly CBLocation Default = new CBLocation("Default");

        readonly string name;

        CBLocation(string name) { this.name = name; }

        public override string ToString() { return name; }
    }

    public enum CBImpressionError { Internal, InternetUnavailable, NoAdFound }
}
