/*
 * While shakeTime is under 0.3 s, the object's x swings as a sine around 0, keeping y and z;
 * StartShake restarts that window.
 */
using UnityEngine;

public class ShakeCamera : MonoBehaviour
{
    private const float maxShakeTime = 0.3f;

    /// <summary>
    /// Starting at the maximum means no shake runs until StartShake is called.
    /// </summary>
    private float shakeTime = maxShakeTime;

    public float speed = 40;
    public float amount = 0.04f;

    void Update()
    {
        if(shakeTime < maxShakeTime)
        {
            Vector3 pos = transform.position;
            transform.position = new Vector3(Mathf.Sin(Time.time * speed) * amount, pos.y, pos.z);
            shakeTime += Time.deltaTime;
        }
    }

    public void StartShake()
    {
        shakeTime = 0;
    }
}
