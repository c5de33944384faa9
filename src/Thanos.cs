/*
 * A trigger that hands every object on the "Animal" layer back to AnimalSpawnController as soon as
 * it enters, and again while it stays inside.
 */
using UnityEngine;

public class Thanos : MonoBehaviour
{
    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.layer == LayerMask.NameToLayer("Animal"))
        {
            AnimalSpawnController.instance.Recycle(other.gameObject);
        }
    }

    private void OnTriggerStay(Collider other)
    {
        if (other.gameObject.layer == LayerMask.NameToLayer("Animal"))
        {
            AnimalSpawnController.instance.Recycle(other.gameObject);
        }
    }
}
