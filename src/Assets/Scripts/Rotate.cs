using UnityEngine;

public class Rotate : MonoBehaviour
{
    // Nanti dimasukkan ke bumi
    [SerializeField] float rotationSpeed = 1f; // rotasi bumi dari 180 - (-180)


    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Turns rotationSpeed degrees per second about local Y, independent of frame rate.
        transform.Rotate(0f, rotationSpeed * Time.deltaTime, 0f); //y-axis
    }
}
