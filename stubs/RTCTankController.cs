// Stand-in for the tank controller asset's RTCTankController: no vehicle physics, only the speed (km/h) it reports, which the host sets.
public class RTCTankController
{
	public static float speed;
}
