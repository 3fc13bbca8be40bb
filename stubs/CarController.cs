// Stand-in for the car-controller packages: RCC_Camera and RCC_CarControllerV3 of the car controller the
// buses use, and the standard assets' car namespace. No driving model: the camera only holds its car.
using UnityEngine;

namespace UnityStandardAssets.Vehicles.Car { }

public class RCC_Camera : MonoBehaviour
{
	public RCC_CarControllerV3 playerCar;
}

public class RCC_CarControllerV3 : MonoBehaviour
{
}
