/*
 * Holds a public TrailRenderer field; Start does no work.
 */
using UnityEngine;

public class DdsEffTrailFade : MonoBehaviour {
    public TrailRenderer thisTrail;
    private Material trail;

    void Start () {
    }

}
