// Stand-in for the engine (Unity), not the engine itself; see README.
namespace UnityEngine
{
    // Axis-aligned: the box is not turned with its transform.
    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }

        public Vector3 size { get; set; } = new Vector3(1f, 1f, 1f);

        public override Bounds bounds => new Bounds(transform.position + center, size);
    }
}
