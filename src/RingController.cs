using UnityEngine;

// Ring course: a ring at each of the battle plane's key points, each scored as the plane crosses its plane.
public class RingController : MonoBehaviour
{
	public static int ringCount;
	public static float[] rate;
	public static float hit_rate;
	private bool[] passed;

	void Update()
	{
		BattlePlane plane = BattlePlane.instance;
		if (PlayingMethod.method != PlayingMethod.Method.BattlePassRing || plane == null || plane.keyPoint == null) return;
		Vector3[] k = plane.keyPoint;
		if (passed == null)
		{
			ringCount = k.Length;
			rate = new float[ringCount];
			passed = new bool[ringCount];
			hit_rate = 0;
			for (int i = 0; transform.childCount < ringCount; i++)
			{
				GameObject ring = new GameObject("ring" + i);
				ring.AddComponent<Renderer>();
				ring.transform.position = k[i];
				ring.transform.parent = transform;
			}
		}
		// Until it is crossed, a ring's rate follows the plane's distance from its centre within the ring's plane.
		for (int i = 0; i < ringCount; i++)
		{
			if (passed[i]) continue;
			Vector3 n = (i > 0 ? k[i] - k[i - 1] : k[1] - k[0]).normalized;
			Vector3 d = plane.transform.position - k[i];
			float along = Vector3.Dot(d, n);
			rate[i] = 1 - Mathf.Min(1, (d - along * n).magnitude / 30);
			passed[i] = along >= 0;
		}
	}

	public void Reset()
	{
		passed = null;
	}
}
