/*
 * Spins this object every frame by rotateVector degrees per second, around either its local axes
 * or the world axes, as rotateSpace selects.
 */
using UnityEngine;

namespace PixelArsenal{
public class PixelArsenalRotation : MonoBehaviour
{
			public enum spaceEnum{Local,World};
			public spaceEnum rotateSpace;
			[Header("Rotate axises by degrees per second")]
			public Vector3 rotateVector = Vector3.zero;
			
			void Start () {
	}
	
	void Update () {
		if (rotateSpace==spaceEnum.Local){
			transform.Rotate(rotateVector * Time.deltaTime);}
		if (rotateSpace==spaceEnum.World){
			transform.Rotate(rotateVector * Time.deltaTime, Space.World);}
	}
}
}
