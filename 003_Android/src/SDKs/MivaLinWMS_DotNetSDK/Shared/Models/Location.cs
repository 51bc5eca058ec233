/*
 * Plain position value with longitude, latitude and accuracy; ToString joins them into one
 * readable line.
 */
namespace Shared
{
    public class Location
    {
        public double longitude { get; set; }
        public double latitude { get; set; }
        public float accuracy { get; set; }

        public Location() { }
        public Location(double longitude, double latitude, float accuracy)
        {
            this.longitude = longitude;
            this.latitude = latitude;
            this.accuracy = accuracy;
        }

        public override string ToString()
        {
            return "Location:  Longitude: " + longitude + ", Latitude: " + latitude + ", accuracy: " + accuracy;
        }
    }
}
