/*
 * Adds an outline material to this object's renderer and fades its _Alpha through one sine cycle
 * over two seconds. After that, every frame puts back the material array saved in Start.
 */
using UnityEngine;

[System.Serializable]
public class BlinkOutline : MonoBehaviour
{
	public float animPerCent;
	public float timeStart;
	public float timeDuration;
	
	public Material outlineMat;
	public Material[] oldMats;

	// Start.
	public virtual void Start()
	{
		animPerCent = 0;
		timeStart = Time.time;
		timeDuration = 2f;
	
		outlineMat = Resources.Load("Materials/highlight_none") as Material;
		
		oldMats = renderer.materials;
		
		Material[] newMats = new Material[oldMats.Length + 1];
		for(int i = 0; i < oldMats.Length; i++) newMats[i] = oldMats[i];
		newMats[oldMats.Length] = outlineMat;
		
		renderer.materials = newMats;
	}
	
	// Update.
	public virtual void Update()
	{
		if(Time.time - timeStart >= timeDuration)
		{
			renderer.materials = oldMats;
			return;
		}
	
		animPerCent = (Time.time - timeStart) / timeDuration;
		// At 0% progress alpha is (sin(-1.57)+0.5)/3 ≈ -0.17. At 50% it peaks at (1+0.5)/3 = 0.5,
		// and at 100% it returns to about -0.17.
		outlineMat.SetFloat("_Alpha", (Mathf.Sin(animPerCent * 6.28f - 1.57f) + 0.5f) / 3);
	}
}
