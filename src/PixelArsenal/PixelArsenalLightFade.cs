/*
 * Dims this object's Light linearly to zero over life seconds, then destroys the object if
 * killAfterLife is set.
 */
using UnityEngine;

namespace PixelArsenal{
public class PixelArsenalLightFade : MonoBehaviour
{
		Light li;
		float initIntensity;
		[Header("Seconds to dim the light")]
		public float life = 0.2f;
		public bool killAfterLife = true;

void Start () {
if (gameObject.GetComponent<Light>()) {
li = gameObject.GetComponent<Light>();
initIntensity = li.intensity;
}else{
print ("No light object found on " + gameObject.name);
}
}

void Update () {
if (gameObject.GetComponent<Light>()) {
// With life 0.2 at 60 fps, each frame removes 1/12 of the starting intensity.
li.intensity -= (initIntensity*(Time.deltaTime/life));
if (killAfterLife && li.intensity <= 0){
Destroy(gameObject);
}
}
}
}
}
