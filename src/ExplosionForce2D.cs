/*
 * Pushes a 2D body away from a point with an impulse that falls off linearly and reaches zero at
 * the radius.
 */
using UnityEngine;

public class ExplosionForce2D : MonoBehaviour
{
    public static void AddExplosionForce(Rigidbody2D body, float expForce, Vector3 expPosition, float expRadius)
    {
        var dir = (body.transform.position - expPosition);
        // For example, distance 2 with radius 4 gives half of expForce; past the radius the factor
        // is clamped to 0.
        float calc = 1 - (dir.magnitude / expRadius);
        if (calc <= 0)
        {
            calc = 0;
        }

        body.AddForce(dir.normalized * expForce * calc, ForceMode2D.Impulse);
    }
}
