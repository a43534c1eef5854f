/*
 * Callback contract that receives a user location as an integer.
 */
namespace AnyThinkAds.Api {
    public interface ATGetUserLocationListener {
        void didGetUserLocation(int location);
    }
}
