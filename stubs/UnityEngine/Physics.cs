// Stand-in for the Unity engine's physics: spheres that touch, and the messages Unity sends for it.
// No forces, no motion: the host moves objects.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool isTrigger;
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
    }

    public class Collision
    {
        public GameObject gameObject { get; internal set; }
        public Collider collider { get; internal set; }
    }

    [Flags]
    public enum RigidbodyConstraints
    {
        None = 0,
        FreezePositionX = 2,
        FreezePositionY = 4,
        FreezePositionZ = 8,
        FreezePosition = 14,
        FreezeRotationX = 16,
        FreezeRotationY = 32,
        FreezeRotationZ = 64,
        FreezeRotation = 112,
        FreezeAll = 126
    }

    public class Rigidbody : Component
    {
        public RigidbodyConstraints constraints;
    }

    public static class Physics
    {
        internal static readonly HashSet<(SphereCollider, SphereCollider)> contacts = new HashSet<(SphereCollider, SphereCollider)>();

        /// <summary>Finds the pairs that touch now and sends enter and exit messages for the changes.</summary>
        internal static void Step()
        {
            var live = Object.FindObjectsOfType<SphereCollider>(false);
            var now = new HashSet<(SphereCollider, SphereCollider)>();
            for (int i = 0; i < live.Length; i++)
                for (int j = i + 1; j < live.Length; j++)
                    if (Vector3.Distance(live[i].transform.position, live[j].transform.position) <= live[i].radius + live[j].radius)
                        now.Add((live[i], live[j]));

            foreach (var (a, b) in contacts.Except(now).ToList())
            {
                contacts.Remove((a, b));
                if ((a.isTrigger || b.isTrigger) && a.gameObject.activeInHierarchy && b.gameObject.activeInHierarchy)
                {
                    Send(a, "OnTriggerExit", b);
                    Send(b, "OnTriggerExit", a);
                }
            }
            // Unlike Unity, a pair touches here with no Rigidbody on either side, and no
            // OnCollisionExit or Stay messages are ever sent.
            foreach (var (a, b) in now.Except(contacts).ToList())
            {
                contacts.Add((a, b));
                if (a.isTrigger || b.isTrigger)
                {
                    Send(a, "OnTriggerEnter", b);
                    Send(b, "OnTriggerEnter", a);
                }
                else
                {
                    Send(a, "OnCollisionEnter", new Collision { gameObject = b.gameObject, collider = b });
                    Send(b, "OnCollisionEnter", new Collision { gameObject = a.gameObject, collider = a });
                }
            }
        }

        static void Send(Collider to, string message, object arg)
        {
            foreach (var script in to.gameObject.components.OfType<MonoBehaviour>().ToArray())
                Engine.Call(script, message, arg);
        }
    }
}
