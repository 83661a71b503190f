// Stand-in for the Unity engine (UnityEngine): renderers, materials, textures, sprites, lines and
// particle systems. Nothing is drawn. Written from the plug-in's callers; not Unity's code.
namespace UnityEngine
{
    public enum FilterMode { Point, Bilinear, Trilinear }

    public class Mesh : Object { }
    public class Material : Object { }
    public class AudioClip : Object { }

    public class Texture2D : Object
    {
        public int width, height;
        public FilterMode filterMode { get; set; } = FilterMode.Bilinear;
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        public Vector2 pivot { get; private set; }
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
            => new Sprite { texture = texture, rect = rect, pivot = pivot, name = texture.name };
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material[] sharedMaterials = new Material[1];
    }

    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer { }
    public class MeshFilter : Component { public Mesh sharedMesh; }

    public class LineRenderer : Renderer
    {
        public float widthMultiplier = 1f;
        public Vector3[] positions = new Vector3[2];
        /// <summary>
        /// This stub takes the whole array as the new point list, whereas Unity keeps positionCount
        /// and reads only that many points.
        /// </summary>
        public void SetPositions(Vector3[] points) => positions = (Vector3[])points.Clone();
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
    }
}
