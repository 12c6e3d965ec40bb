/*
 * Spins the object about its local up axis; with speed 1 it makes one full turn per second.
 */
using UnityEngine;

public class SpinObject : MonoBehaviour {

    private float time = 0;
    public float speed = 1;

    void Update() {
        time += Time.deltaTime * speed;

        transform.localRotation = Quaternion.AngleAxis(360 * time, Vector3.up);
    }
}
