/*
 * On Awake, activates each listed child that is found and adds to its particle start delay: the
 * first six names get FlashStartTime and the last two get StartStartTime.
 */
using UnityEngine;

public class DdsEffKamehamehaFlash : MonoBehaviour {
    public float FlashStartTime = 1.0f;
    public float StartStartTime = 2.0f;

    private string[] flashlist = {
        "flash_glow",
        "flash_light",
        "flash_line1",
        "flash_line2",
        "flash_ring",
        "flash_start",
        "start_dark1",
        "start_dark2"
    };

	// Use this for initialization
	void Awake () {

        for(int i=0;i<flashlist.Length;i++) {
            if(transform.FindChild(flashlist[i])==null)
                continue;

            GameObject obj = transform.FindChild(flashlist[i]).gameObject;

            if(obj != null) {
                obj.SetActiveRecursively(true);
                ParticleSystem ps = obj.GetComponent<ParticleSystem>();

                // The split depends on list order, so inserting a name before index 6 changes
                // which delay the later entries receive.
                if(i < 6) {
                    ps.startDelay += FlashStartTime;
                }else {
                    ps.startDelay += StartStartTime;
                }
            }

        }


	}
}
