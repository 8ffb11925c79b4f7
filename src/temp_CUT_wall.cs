/*
 * Plays the named animation on the assigned object when this component starts.
 */
using UnityEngine;

public class temp_CUT_wall : MonoBehaviour {


    public GameObject CUTwall_moving;

    // Use this for initialization
    void Start () {
        CUTwall_moving.GetComponent<Animation>().Play("StearsCrush");
    }
}
