/*
 * Bursts confetti pieces from a pool, by default whenever the object is enabled. Explode first
 * hands this object's children to Pool.putChildren, then gets the configured number of pieces from
 * Pool.get. Each piece is set up with a random unit direction, a shoot and a drop distance, a size
 * and a duration drawn from their min–max ranges, and a colour sampled at a random point on the
 * gradient.
 */
using UnityEngine;

public class ConfettiExplosion : MonoBehaviour
{
    [Header("References")]
    public ConfettiPiece original;

    public int pieces;
    public float minShootDistance;
    public float maxShootDistance;
    public float minDropDistance;
    public float maxDropDistance;
    public float minSize;
    public float maxSize;
    public float minDuration;
    public float maxDuration;
    public Gradient colorRange;

    [Header("Settings")]
    public bool onEnable = true;

    void OnEnable()
    {
        if (onEnable)
            Explode();
    }

    public void Explode()
    {
        Pool.putChildren(this);

        for (int i = 0; i < pieces; i++)
        {
            ConfettiPiece spark = Pool.get(this, original);
            spark.Setup(UnityEngine.Random.insideUnitCircle.normalized, Randomg.Range(minShootDistance, maxShootDistance), Randomg.Range(minDropDistance, maxDropDistance), Randomg.Range(minSize, maxSize), Randomg.Range(minDuration, maxDuration), colorRange.Evaluate(Randomg.Range01()));
        }
    }
}
