/*
 * Declares a collision callback type that takes the script and a hit position, and a
 * collision-handling interface.
 */
using UnityEngine;

namespace DigitalRuby.PyroParticles
{
    public delegate void FireProjectileCollisionDelegate(FireProjectileScript script, Vector3 pos);

    public interface ICollisionHandler
    {
        void HandleCollision(GameObject obj, Collision c);
    }
}
