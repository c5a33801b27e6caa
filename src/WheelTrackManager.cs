/*
 * Recycles a fixed ring of wheel-track transforms: Start builds it from the sample plus count
 * minus one prefab copies, and each later Activate moves the next one in turn.
 */
using UnityEngine;

public class WheelTrackManager : MonoBehaviour {

    public GameObject wheelTrackPrefab;
    public Transform poolTransform;
    public Transform sampleTransform;
    public int count;

    private Transform[] wheeltracks;
    private int index;

	// Use this for initialization
	void Start () {
        wheeltracks = new Transform[count];
        for (var i = 0; i < wheeltracks.Length; i++)
        {
            // Slot 0 reuses the existing sample, so only count minus one copies are made.
            if (i == 0)
            {
                wheeltracks[i] = sampleTransform;
            }
            else
            {
                wheeltracks[i] = Instantiate(wheelTrackPrefab).transform;
                wheeltracks[i].name = sampleTransform.name + i;
                wheeltracks[i].parent = poolTransform;
                wheeltracks[i].localPosition = Vector3.zero;
                wheeltracks[i].localScale = sampleTransform.localScale;
            }
        }
	}

    public void Activate(Vector3 position)
    {
        // Because the index advances before use, with count 3 successive calls use slots 1, 2, 0,
        // 1.
        index++;
        if (index >= wheeltracks.Length)
        {
            index = 0;
        }
        wheeltracks[index].position = new Vector3(position.x , position.y , position.z + 0.5f);
    }
}
