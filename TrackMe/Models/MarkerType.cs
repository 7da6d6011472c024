/*
 * Lists map marker kinds; Default is 0, the rest number 1 to 7.
 */
namespace TrackMe.Models
{
    public enum MarkerType
    {
        Default = 0,
        Walk,
        Car,
        Bike,
        Boat,
        Info,
        Camera,
        Fish
    }
}
