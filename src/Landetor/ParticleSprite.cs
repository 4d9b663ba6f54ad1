/*
 * Breaks a sprite into coloured shards that fly apart over a set time. SpriteBlaster.Blast copies
 * a region of a blast map into a new texture. It then turns each distinct non-transparent colour
 * into a shard and queues the shards as one batch that shares a quad mesh and a property block.
 * Update advances every batch's timer, moves each shard along its chosen curves, tints the batch
 * by a gradient and draws it, then removes batches whose time is up. The static instance and
 * shader IDs are set in Awake, so Blast relies on Awake having run first. SpriteBlasterDemo drives
 * it from OnGUI buttons and can hide a blasted sprite for the blast's duration.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Landetor
{
    public class SpriteBlaster : MonoBehaviour
    {
        /// <summary>
        /// Set by the last SpriteBlaster to run Awake; a second one replaces the first.
        /// </summary>
        static SpriteBlaster s_instance;
        /// <summary>
        /// Shader property IDs, filled in Awake and read by Update and Blast.
        /// </summary>
        static int _MainTexID;
        static int _BlastTexID;
        static int _ColorID;
        static int _MaskColorID;
        static int _OffsetID;
        static int _UVScaleID;

        [SerializeField] Texture2D m_blastMap;
        [SerializeField] Material m_blastMaterial;
        /// <summary>
        /// Offset curves over normalized time. Each shard picks one x curve and one y curve at
        /// random, or none if the list is empty at blast time.
        /// </summary>
        [SerializeField] List<AnimationCurve> m_xCurves;
        [SerializeField] List<AnimationCurve> m_yCurves;
        /// <summary>
        /// Sampled at the batch's normalized time to set _Color for the whole batch.
        /// </summary>
        [SerializeField] Gradient m_gradient;
        /// <summary>
        /// Seconds from a blast until its batch is removed. The Range only limits the inspector,
        /// and the demo slider sets values up to 100.
        /// </summary>
        [Range(0.1f, 10)][SerializeField] float m_blastDuration = 1;
        [SerializeField] int m_layer;

        /// <summary>
        /// Live blasts, each with its own timer, mesh, blast texture and shards.
        /// </summary>
        List<ShardBatch> m_batches;

        public static SpriteBlaster instance
        {
            get { return s_instance; }
        }

        public Texture2D blastMap
        {
            get { return m_blastMap; }
            set { m_blastMap = value; }
        }

        public float blastDuration
        {
            get { return m_blastDuration; }
            set { m_blastDuration = value; }
        }

        public int ShardCount
        {
            // Total shards across live batches, recomputed on each read.
            get { return m_batches.Sum(batch => batch.shards.Count); }
        }

        private void Awake()
        {
            s_instance = this;
            m_batches = new List<ShardBatch>();
            _MainTexID = Shader.PropertyToID("_MainTex");
            _BlastTexID = Shader.PropertyToID("_BlastTex");
            _ColorID = Shader.PropertyToID("_Color");
            _MaskColorID = Shader.PropertyToID("_MaskColor");
            _OffsetID = Shader.PropertyToID("_Offset");
            _UVScaleID = Shader.PropertyToID("_UVScale");
            // Keeps the blaster and its live batches across scene loads.
            DontDestroyOnLoad(gameObject);
        }

        private void Update()
        {
            foreach (var batch in m_batches)
            {
                batch.timer += Time.deltaTime;
                // t runs from 0 to 1 over the duration; for example, a duration of 2 and a timer
                // of 0.5 give t = 0.25 for both the gradient and the curves.
                float t = batch.timer / m_blastDuration;
                batch.materialPropertyBlock.SetColor(_ColorID, m_gradient.Evaluate(t));

                foreach (var shard in batch.shards)
                {
                    // An index of -1, set when a curve list was empty at blast time, or an index
                    // out of range after the list shrank, gives no movement on that axis.
                    Vector2 offset = new Vector2(
                        shard.xCurveIndex >= 0 && shard.xCurveIndex < m_xCurves.Count ? m_xCurves[shard.xCurveIndex].Evaluate(t) : 0,
                        shard.yCurveIndex >= 0 && shard.yCurveIndex < m_yCurves.Count ? m_yCurves[shard.yCurveIndex].Evaluate(t) : 0);

                    // The batch's one property block is rewritten before each shard's draw, so
                    // each call carries that shard's offset and mask colour.
                    batch.materialPropertyBlock.SetVector(_OffsetID, offset);
                    batch.materialPropertyBlock.SetColor(_MaskColorID, shard.colorMask);
                    // DrawMesh draws for this frame only, so shards vanish as soon as their batch
                    // stops being drawn here.
                    Graphics.DrawMesh(batch.mesh, shard.matrix, m_blastMaterial, m_layer, null, 0, batch.materialPropertyBlock);
                }
            }

            // A batch is removed only after its timer passes the duration, so it is still drawn
            // once with t above 1. Example: with a duration of 1 and steps of 0.3, it is drawn at
            // 1.2 and then removed, with its mesh and blast texture.
            foreach (var batch in m_batches.Where(batch => batch.timer > m_blastDuration))
            {
                Destroy(batch.mesh);
                Destroy(batch.blastTexture);
            }
            m_batches.RemoveAll(batch => batch.timer > m_blastDuration);
        }

        /// <summary>
        /// Queues a blast of the sprite, drawn with the given matrix. A sprite no larger than the
        /// map gets a random block of its own size: a 64x64 sprite on a 256x256 map starts at x and
        /// y between 0 and 191. If either side is larger, the whole map is used.
        /// </summary>
        public void Blast(Sprite sprite, Matrix4x4 matrix)
        {
            int width = (int)sprite.rect.width;
            int height = (int)sprite.rect.height;

            Color[] colors;
            Texture2D texture;

            if (width > m_blastMap.width || height > m_blastMap.height)
            {
                colors = m_blastMap.GetPixels();
                texture = new Texture2D(m_blastMap.width, m_blastMap.height, TextureFormat.RGBA32, false);
            }
            else
            {
                colors = m_blastMap.GetPixels(UnityEngine.Random.Range(0, m_blastMap.width - width), UnityEngine.Random.Range(0, m_blastMap.height - height), width, height);
                texture = new Texture2D(width, height, TextureFormat.RGBA32, false);
            }

            texture.SetPixels(colors);
            // Apply uploads the copied pixels so the shader can sample them.
            texture.Apply();

            // Each distinct colour with alpha above zero becomes one shard, with exact colour
            // equality deciding duplicates. A region holding opaque red, green and blue plus
            // transparent pixels gives three shards.
            HashSet<Color> colorSet = new HashSet<Color>();
            for (int i = 0; i < colors.Length; i++)
            {
                if (colors[i].a > 0) colorSet.Add(colors[i]);
            }

            var batch = new ShardBatch();
            batch.materialPropertyBlock.SetTexture(_MainTexID, sprite.texture);
            batch.materialPropertyBlock.SetTexture(_BlastTexID, texture);
            batch.blastTexture = texture;
            // Ratio of texture size to sprite rect: a 512-wide texture and a 64-wide sprite give
            // 8.
            batch.materialPropertyBlock.SetVector(_UVScaleID, new Vector4((float)sprite.texture.width / width, (float)sprite.texture.height / height));

            // Set vertices and triangle indices for our mesh
            batch.mesh.vertices = new Vector3[]
            {
                new Vector3(sprite.bounds.min.x, sprite.bounds.min.y, sprite.bounds.center.z), new Vector3(sprite.bounds.min.x, sprite.bounds.max.y, sprite.bounds.center.z),
                new Vector3(sprite.bounds.max.x, sprite.bounds.max.y, sprite.bounds.center.z), new Vector3(sprite.bounds.max.x, sprite.bounds.min.y, sprite.bounds.center.z)
            };
            // Two triangles cover the quad, whose corners run bottom-left, top-left, top-right,
            // bottom-right; the UVs below map those corners to the sprite's rect within its
            // texture.
            batch.mesh.triangles = new int[] { 0, 1, 2, 2, 3, 0 };

            // Set up UV's for our mesh
            batch.mesh.uv = new Vector2[]
            {
                new Vector2(sprite.rect.xMin / sprite.texture.width, sprite.rect.yMin / sprite.texture.height),
                new Vector2(sprite.rect.xMin / sprite.texture.width, sprite.rect.yMax / sprite.texture.height),
                new Vector2(sprite.rect.xMax / sprite.texture.width, sprite.rect.yMax / sprite.texture.height),
                new Vector2(sprite.rect.xMax / sprite.texture.width, sprite.rect.yMin / sprite.texture.height)
            };

            // Every shard starts with the same transform and differs only by its curves and mask
            // colour.
            foreach (var color in colorSet)
            {
                var shard = new Shard();
                shard.xCurveIndex = m_xCurves.Count > 0 ? UnityEngine.Random.Range(0, m_xCurves.Count) : -1;
                shard.yCurveIndex = m_yCurves.Count > 0 ? UnityEngine.Random.Range(0, m_yCurves.Count) : -1;
                shard.colorMask = color;
                shard.matrix = matrix;

                batch.shards.Add(shard);
            }

            m_batches.Add(batch);
        }

        /// <summary>
        /// One piece of a blast: which curves move it, which blast-map colour it is masked by, and
        /// its starting transform.
        /// </summary>
        private class Shard
        {
            public int xCurveIndex;
            public int yCurveIndex;
            public Color colorMask;
            public Matrix4x4 matrix;
        }

        /// <summary>
        /// State for one Blast call; its mesh and blastTexture are destroyed when Update removes
        /// the batch.
        /// </summary>
        private class ShardBatch
        {
            public float timer = 0;
            public Mesh mesh = new Mesh();
            public Texture2D blastTexture;
            public List<Shard> shards = new List<Shard>();
            public MaterialPropertyBlock materialPropertyBlock = new MaterialPropertyBlock();
        }
    }

    /// <summary>
    /// Demo controls. Update indexes m_sprites[0] and m_sprites[2], so at least three sprites are
    /// needed.
    /// </summary>
    public class SpriteBlasterDemo : MonoBehaviour
    {
        [SerializeField] List<SpriteRenderer> m_sprites;
        [SerializeField] List<Texture2D> m_blastMaps;
        [SerializeField] List<Sprite> m_animation;

        float m_timer;
        bool m_multiblast;

        private void Update()
        {
            m_timer += Time.deltaTime;
            // Spins the first sprite at 100 degrees per second.
            m_sprites[0].transform.Rotate(Vector3.down * Time.deltaTime * 100);
            // Plays the animation at 15 frames per second; with 8 frames and a timer of 1.0, 15 %
            // 8 = 7 picks frame 7.
            m_sprites[2].sprite = m_animation[Mathf.FloorToInt((m_timer * 15) % m_animation.Count)];
        }

        private void OnGUI()
        {
            foreach (var renderer in m_sprites)
            {
                // Screen y counts up from the bottom while GUI y counts down, so the button's y is
                // Screen.height - pos.y, shifted a fifth of the screen lower.
                Vector3 pos = Camera.main.WorldToScreenPoint(renderer.transform.position);
                // Greys out the button while ActivateCoroutine has the sprite hidden.
                GUI.enabled = renderer.gameObject.activeSelf;

                if (GUI.Button(new Rect(pos.x - 50, Screen.height - pos.y + Screen.height / 5, 100, 20), new GUIContent("Blast!")))
                {
                    SpriteBlaster.instance.Blast(renderer.sprite, renderer.transform.localToWorldMatrix);

                    if (!m_multiblast)
                        StartCoroutine(ActivateCoroutine(renderer));
                }
            }

            GUI.enabled = true;
            // Slider range is 1 to 100 seconds.
            SpriteBlaster.instance.blastDuration = GUI.HorizontalSlider(new Rect(Screen.width - 215, 110, 200, 30), SpriteBlaster.instance.blastDuration, 1.0f, 100);
            GUI.Label(new Rect(Screen.width - 130, 120, 150, 20), new GUIContent(string.Format("Blast Duration: {0:0.00}", SpriteBlaster.instance.blastDuration)));
            GUI.Label(new Rect(Screen.width - 100, 145, 200, 20), new GUIContent(string.Format("Shard Count: {0}", SpriteBlaster.instance.ShardCount)));
            m_multiblast = GUI.Toggle(new Rect(Screen.width - 90, 170, 200, 20), m_multiblast, new GUIContent("MultiBlast!"));
            for (int i = 0; i < m_blastMaps.Count; i++)
            {
                GUI.backgroundColor = Color.white;
                GUI.DrawTexture(new Rect(Screen.width - 74 * (i + 1), 10, 64, 64), m_blastMaps[i]);
                // Tints the button of the selected map red.
                GUI.backgroundColor = ReferenceEquals(SpriteBlaster.instance.blastMap, m_blastMaps[i]) ? Color.red : Color.white;
                if (GUI.Button(new Rect(Screen.width - 74 * (i + 1), 80, 64, 20), new GUIContent("Select")))
                    SpriteBlaster.instance.blastMap = m_blastMaps[i];
            }
        }

        /// <summary>
        /// Hides the sprite until elapsed time reaches blastDuration. The duration is read anew
        /// each frame, so moving the slider mid-blast changes how long the sprite stays hidden.
        /// </summary>
        IEnumerator ActivateCoroutine(SpriteRenderer sprite)
        {
            sprite.gameObject.SetActive(false);
            float t = 0;
            while (t < SpriteBlaster.instance.blastDuration)
            {
                t += Time.deltaTime;
                yield return null;
            }
            sprite.gameObject.SetActive(true);
        }
    }
}
