using UnityEngine;

public class SpotlightController : MonoBehaviour
{
    // Variables
    [SerializeField] float angle = 0.1f;

    void Start()
    {
    }

    void Update()
    {
        //seperti membuat senter, semakin membesar(angle besar) semakin redup(kekuatan sama)
        GetComponent<Light>().spotAngle = angle; 
    }
}
