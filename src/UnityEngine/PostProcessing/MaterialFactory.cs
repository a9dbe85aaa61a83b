/*
 * Caches one material per shader name. Get builds and stores a material on its first request and
 * throws if the shader is missing. Dispose destroys all cached materials and clears the cache, so
 * later calls to Get rebuild them.
 */
using System;
using System.Collections.Generic;

namespace UnityEngine.PostProcessing
{
    public sealed class MaterialFactory : IDisposable
    {
        Dictionary<string, Material> m_Materials;

        public MaterialFactory()
        {
            m_Materials = new Dictionary<string, Material>();
        }

        public Material Get(string shaderName)
        {
            Material material;

            if (!m_Materials.TryGetValue(shaderName, out material))
            {
                var shader = Shader.Find(shaderName);

                if (shader == null)
                    throw new ArgumentException(string.Format("Shader not found ({0})", shaderName));

                // Keeps the text after the last slash, so "Hidden/FX/Bloom" gives "PostFX -
                // Bloom"; with no slash the index is -1, +1 makes it 0, and the full name stays.
                material = new Material(shader)
                {
                    name = string.Format("PostFX - {0}", shaderName.Substring(shaderName.LastIndexOf("/") + 1)),
                    hideFlags = HideFlags.DontSave
                };

                m_Materials.Add(shaderName, material);
            }

            return material;
        }

        public void Dispose()
        {
            foreach (var material in m_Materials.Values)
                GraphicsUtils.Destroy(material);

            m_Materials.Clear();
        }
    }
}
