/*
 * A fire that can be put out: Extinguish stops its particle system.
 */
using UnityEngine;

public class ExtinguishableFire : MonoBehaviour
{
    public void Extinguish()
    {
        GetComponent<ParticleSystem>().Stop();
    }
}
