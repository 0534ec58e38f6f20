/*
 * Two ease-in-out curves map time t out of duration d to a value running from b to b+c; backBoth
 * overshoots both ends.
 */
using UnityEngine;

public class AnimationGui
{
	public static float backBoth(float t, float b, float c, float d)
	{
		float s = 2.5949094f;
		t /= d/2;
		return (t < 1) ? c/2*(t * t * (((s+1) * t) - s)) + b : c/2*((t-=2)*t*(((s+1)*t)+s) + 2) + b;
	}

	public static float easeBoth(float t, float b, float c, float d)
	{
		t /= d/2;
		return (t < 1) ? c/2*t*t + b : -c/2 * ((--t)*(t-2) - 1) + b;
	}

}
