/*
 * Puts out fires hit by this object's particles: each collision reads the events against one
 * object, and every hit collider carrying an ExtinguishableFire is told to extinguish.
 */
using System.Collections.Generic;
using UnityEngine;

public class ParticleCollision : MonoBehaviour
{
    ParticleSystem m_ParticleSystem;
    List<ParticleCollisionEvent> m_CollisionEvents = new List<ParticleCollisionEvent>();

    void Start()
    {
        m_ParticleSystem = GetComponent<ParticleSystem>();
    }
    void OnParticleCollision(GameObject other)
    {
        // Fills the reused list; only the returned count of entries is valid.
        int numCollisionEvents = m_ParticleSystem.GetCollisionEvents(other, m_CollisionEvents);

        for (int i = 0; i < numCollisionEvents; i++)
        {
            var component = m_CollisionEvents[i].colliderComponent;
            var fireCollider = component.GetComponent<ExtinguishableFire>();
            if(fireCollider != null)
                fireCollider.Extinguish();

        }
    }
}
