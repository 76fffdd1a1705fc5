using UnityEngine;

public class SpotlightFocus : MonoBehaviour
{
    /* Untuk mengatur arah dan posisi (tapi tidak mempengaruhi besar-kecil bayangan) */
    
    [SerializeField] private GameObject target; //satelit


    void Start()
    {
    }

    /// <summary>
    /// LateUpdate runs after Update moved the light, so the aim uses this frame's position.
    /// </summary>
    void LateUpdate()
    {
        Vector3 direction = target.transform.position - transform.position;
        transform.rotation = Quaternion.LookRotation(direction); //agar lampu spot selalu mengarah ke satelit 
    }
}
