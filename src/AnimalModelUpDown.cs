/*
 * Rocks the model about its X axis between minXRotate and maxXRotate once every cycleTime seconds.
 */
using UnityEngine;

public class AnimalModelUpDown : MonoBehaviour
{
    [SerializeField] private float cycleTime = 2f;
    [SerializeField] private float maxXRotate = 10f;
    [SerializeField] private float minXRotate = -10f;

    private float randomDiff;

    private void OnEnable()
    {
        // A random phase per enable keeps animals out of step.
        randomDiff = Random.value * cycleTime;
    }

    private void Update()
    {
        var timeCount = (Time.time + randomDiff) / cycleTime;
        var xRotate = (Mathf.Sin(timeCount * Mathf.PI * 2) + 1f) / 2f * (maxXRotate - minXRotate) + minXRotate;
        transform.localRotation = Quaternion.Euler(xRotate, 0f, 0f);
    }
}
