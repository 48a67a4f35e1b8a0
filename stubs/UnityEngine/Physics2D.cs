// Stand-in for the Unity engine: 2D physics with no collision response. Bodies move by their
// velocity each physics step, colliders are boxes, and triggers send their enter and exit messages.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1;
    }

    public class Collider2D : Component
    {
        /// <summary>
        /// Unity's Collider2D has no size and cannot be added on its own; here every collider is a
        /// box of this size.
        /// </summary>
        public Vector2 size = new Vector2(1, 1);
        public bool isTrigger;

        // how far the point lies on each axis outside the box around the object's position
        internal Vector2 Outside(Vector2 point, Vector2 margin)
        {
            return new Vector2(Math.Max(Math.Abs(point.x - transform.position.x) - (size.x + margin.x) / 2, 0),
                               Math.Max(Math.Abs(point.y - transform.position.y) - (size.y + margin.y) / 2, 0));
        }
    }

    public static class Physics2D
    {
        // each body's collider with each trigger it overlaps
        internal static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask)
        {
            return Engine.Active<Collider2D>().Find(c =>
            {
                Vector2 outside = c.Outside(point, Vector2.zero);
                return (layerMask & 1 << c.gameObject.layer) != 0 && outside.x * outside.x + outside.y * outside.y <= radius * radius;
            });
        }

        internal static void Step()
        {
            foreach (Rigidbody2D body in Engine.Active<Rigidbody2D>())
            {
                Vector3 position = body.transform.position;
                // Gravity is never applied here, whatever gravityScale holds, whereas Unity also
                // pulls a dynamic body down by gravity times gravityScale.
                body.transform.position = new Vector3(position.x + body.velocity.x * Time.deltaTime, position.y + body.velocity.y * Time.deltaTime, position.z);
            }
            List<Collider2D> colliders = Engine.Active<Collider2D>();
            var now = new HashSet<(Collider2D, Collider2D)>();
            foreach (Collider2D body in colliders.Where(c => c.GetComponent<Rigidbody2D>() != null))
            {
                foreach (Collider2D trigger in colliders.Where(c => c.isTrigger && c.gameObject != body.gameObject))
                {
                    if (trigger.Outside(body.transform.position, body.size).Equals(Vector2.zero))
                    {
                        now.Add((body, trigger));
                    }
                }
            }
            foreach (var pair in now.Except(touching).ToList())
            {
                Notify("OnTriggerEnter2D", pair);
            }
            foreach (var pair in touching.Except(now).ToList())
            {
                Notify("OnTriggerExit2D", pair);
            }
            touching = now;
        }

        /// <summary>
        /// Only enter and exit messages are sent; Unity also sends OnTriggerStay2D each physics
        /// step while a pair keeps overlapping.
        /// </summary>
        private static void Notify(string message, (Collider2D body, Collider2D trigger) pair)
        {
            pair.body.gameObject.components.OfType<MonoBehaviour>().ToList().ForEach(b => Engine.Send(b, message, pair.trigger));
            pair.trigger.gameObject.components.OfType<MonoBehaviour>().ToList().ForEach(b => Engine.Send(b, message, pair.body));
        }
    }

    public static class LayerMask
    {
        // the layer names of ProjectSettings/TagManager.asset, by index
        private static List<string> layers;

        public static int GetMask(params string[] layerNames)
        {
            layers ??= File.ReadLines(Path.Combine(AppContext.BaseDirectory, "ProjectSettings", "TagManager.asset"))
                .SkipWhile(l => l.Trim() != "layers:").Skip(1)
                .TakeWhile(l => l.TrimStart().StartsWith("-"))
                .Select(l => l.Trim().Substring(1).Trim()).ToList();
            return layerNames.Sum(n => 1 << layers.IndexOf(n));
        }
    }
}
