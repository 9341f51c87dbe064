// Stand-in for the Unity engine (not Unity's code): 2D colliders, point queries, trigger and collision messages, Grid and Tilemaps.
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Tilemaps;

namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        public bool isTrigger;

        /// <summary>World-space boxes this collider covers.</summary>
        internal virtual IEnumerable<Bounds> Boxes() { yield break; }

        public Bounds bounds
        {
            get
            {
                var boxes = Boxes().ToList();
                if (boxes.Count == 0) return new Bounds(transform.position, Vector3.zero);
                float minX = boxes.Min(b => b.min.x), minY = boxes.Min(b => b.min.y), maxX = boxes.Max(b => b.max.x), maxY = boxes.Max(b => b.max.y);
                return new Bounds(new Vector3((minX + maxX) / 2, (minY + maxY) / 2, transform.position.z), new Vector3(maxX - minX, maxY - minY, 0));
            }
        }

        public bool OverlapPoint(Vector2 point) => Boxes().Any(b => b.Contains2D(point));
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        public Vector2 offset;

        internal override IEnumerable<Bounds> Boxes()
        {
            Vector3 s = transform.lossyScale;
            Vector3 c = transform.TransformPoint(offset);
            // The box stays axis-aligned and ignores the transform's rotation, unlike Unity, whose
            // BoxCollider2D turns with its transform.
            yield return new Bounds(c, new Vector3(System.Math.Abs(size.x * s.x), System.Math.Abs(size.y * s.y), 0));
        }
    }

    /// <summary>
    /// Carries no data here, unlike Unity's Collision2D, which gives the other collider, the
    /// contacts and the relative velocity.
    /// </summary>
    public class Collision2D
    {
    }

    public static class Physics2D
    {
        private static HashSet<(Collider2D, Collider2D)> s_Touching = new HashSet<(Collider2D, Collider2D)>();

        internal static List<Collider2D> Active() => Engine.LiveObjects().Where(g => g.activeInHierarchy)
            .SelectMany(g => g.m_Components.OfType<Collider2D>()).Where(c => c.enabled).ToList();

        /// <summary>Colliders whose shape holds the point, sorted by increasing z.</summary>
        public static Collider2D[] OverlapPointAll(Vector2 point) =>
            Active().Where(c => c.OverlapPoint(point)).OrderBy(c => c.transform.position.z).ToArray();

        /// <summary>Sends OnTriggerEnter2D / OnCollisionEnter2D to pairs of colliders that begin to overlap.</summary>
        internal static void Step()
        {
            var all = Active();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < all.Count; i++)
            {
                for (int j = i + 1; j < all.Count; j++)
                {
                    var a = all[i];
                    var b = all[j];
                    // Any two overlapping colliders on different objects make contact here, with
                    // no Rigidbody2D needed, unlike Unity, which reports a contact only when at
                    // least one of them has a Rigidbody2D.
                    if (a.gameObject == b.gameObject || !a.Boxes().Any(x => b.Boxes().Any(y => x.Overlaps2D(y)))) continue;
                    now.Add((a, b));
                    if (s_Touching.Contains((a, b))) continue;
                    // Only enter messages are sent; Unity also sends the matching Stay and Exit
                    // messages.
                    Enter(a, b);
                    Enter(b, a);
                }
            }
            s_Touching = now;
        }

        private static void Enter(Collider2D self, Collider2D other)
        {
            if (Object.IsNull(self) || Object.IsNull(other)) return;
            bool trigger = self.isTrigger || other.isTrigger;
            foreach (var mb in self.gameObject.m_Components.OfType<MonoBehaviour>().ToList())
            {
                // Disabled scripts get no message here, unlike Unity, which also sends trigger and
                // collision messages to disabled MonoBehaviours.
                if (!mb.enabled || Object.IsNull(mb)) continue;
                if (trigger) Engine.Send(mb, "OnTriggerEnter2D", other);
                else Engine.Send(mb, "OnCollisionEnter2D", new Collision2D());
            }
        }

        internal static void Reset() => s_Touching.Clear();
    }

    public class GridLayout : Behaviour
    {
        public Vector3Int WorldToCell(Vector3 p)
        {
            Vector3 l = transform.InverseTransformPoint(p);
            return new Vector3Int(Mathf.FloorToInt(l.x + 1e-4f), Mathf.FloorToInt(l.y + 1e-4f), Mathf.FloorToInt(l.z + 1e-4f));
        }

        public Vector3 CellToWorld(Vector3Int c) => transform.TransformPoint(new Vector3(c.x, c.y, c.z));
    }

    public class Grid : GridLayout
    {
    }
}

namespace UnityEngine.Tilemaps
{
    public class TileBase : ScriptableObject
    {
    }

    public class Tile : TileBase
    {
    }

    public class Tilemap : Component
    {
        internal readonly Dictionary<Vector3Int, TileBase> m_Tiles = new Dictionary<Vector3Int, TileBase>();

        public void SetTile(Vector3Int position, TileBase tile)
        {
            if (tile == null) m_Tiles.Remove(position);
            else m_Tiles[position] = tile;
        }
    }

    /// <summary>One 1×1 box per tile, centred on the tile's whole-number cell.</summary>
    public class TilemapCollider2D : Collider2D
    {
        internal override IEnumerable<Bounds> Boxes()
        {
            var map = GetComponent<Tilemap>();
            if (map == null) yield break;
            foreach (var cell in map.m_Tiles.Keys.ToList())
            {
                yield return new Bounds(transform.TransformPoint(new Vector3(cell.x, cell.y, 0)), new Vector3(1, 1, 0));
            }
        }
    }
}
