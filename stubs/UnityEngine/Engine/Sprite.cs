// Stand-in for Unity's UnityEngine.Sprite: a rectangle of a texture. A sprite made with the
// parameterless constructor (a Resources placeholder with no file) shows a blank 1x1 texture
// named after the sprite.
using System;

namespace UnityEngine
{
    public enum SpriteMeshType { FullRect, Tight }

    public sealed class Sprite : Object
    {
        private Texture2D tex;
        private Rect area;
        private Vector2 pivotPixels;

        internal Sprite()
        {
        }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100f, uint extrude = 0, SpriteMeshType meshType = SpriteMeshType.Tight)
        {
            if (rect.xMax > texture.width || rect.yMax > texture.height)
            {
                throw new ArgumentException(string.Format("Could not create sprite ({0}, {1}, {2}, {3}) from a {4}x{5} texture.", rect.x, rect.y, rect.width, rect.height, texture.width, texture.height));
            }
            if (pixelsPerUnit <= 0f)
            {
                throw new ArgumentException("pixelsPerUnit must be set to a positive non-zero value.");
            }
            return new Sprite { tex = texture, area = rect, pivotPixels = new Vector2(pivot.x * rect.width, pivot.y * rect.height), pixelsPerUnit = pixelsPerUnit };
        }

        public Texture2D texture { get { Placeholder(); return tex; } }
        public Rect rect { get { Placeholder(); return area; } }
        public Vector2 pivot { get { Placeholder(); return pivotPixels; } }
        public float pixelsPerUnit { get; private set; } = 100f;

        private void Placeholder()
        {
            if ((object)tex == null)
            {
                tex = new Texture2D(1, 1) { name = name };
                area = new Rect(0f, 0f, 1f, 1f);
                pivotPixels = new Vector2(0.5f, 0.5f);
            }
        }

        /// <summary>
        /// extrude and meshType are not used, so bounds always come from the whole rect, as a
        /// FullRect mesh would give. Unity's Tight mesh can give smaller bounds around the opaque
        /// pixels.
        /// </summary>
        public Bounds bounds
        {
            get
            {
                Vector2 size = rect.size / pixelsPerUnit;
                Vector2 center = (rect.size * 0.5f - pivot) / pixelsPerUnit;
                return new Bounds(center, size);
            }
        }
    }
}
