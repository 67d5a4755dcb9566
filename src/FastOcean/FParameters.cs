using System;
using UnityEngine;

namespace FastOcean
{
    /// <summary>
    /// Plain serializable settings classes that Unity stores with their owner and shows in the
    /// inspector; none of them holds logic.
    /// </summary>
    [Serializable]
    public class FBaseParameters
    {
        public float oceanHeight;

        /// <summary>
        /// Range only limits the inspector slider, so values assigned from code are not clamped
        /// here.
        /// </summary>
        [Range(0, 360)]
        public float boundRotate;

        [Range(32, 254)]
        public int usedGridSize = 254;

        public bool projectedMesh = true;

        public Vector4 minBias = new Vector4(1, 1, 0.3f, 15);

        /// <summary>
        /// Defaults give a size of 100 on every axis, with the position at the world origin.
        /// </summary>
        public Vector3 boundSize = Vector3.one * 100f;
        public Vector3 boundPos = Vector3.zero;
    }

    [Serializable]
    public class FGWParameters
    {
        public Vector4 interpolators = new Vector4(1.0f, 0.75f, 0.618f, 0.25f);

        [Range(0.01f, 10f)]
        public float gwScale = 0.63f;

        [Range(0f, 1f)]
        public float gwAmplitude = 0.08f;

        [Range(0f, 10f)]
        public float gwChoppiness = 1.6f;

        /// <summary>
        /// Direction is in degrees, from 0 to 360.
        /// </summary>
        [Range(0f, 360f)]
        public float gwDirection = 180.0f;

        [Range(0f, 1f)]
        public float gwFlow = 0.7f;

        [Range(0f, 10f)]
        public float gwSpeed = 1.0f;

        public Vector4 gwLength = new Vector4(0.84f, 0.77f, 0.67f, 0.57f);

        [Range(0f, 1)]
        public float gwDrift = 0.1f;
    }

    [Serializable]
    public class FDWParameters
    {
        public Texture2D normalMap;
        public Texture parallaxMap;
        public eFShaderMode mode = eFShaderMode.High;
        public Vector4 bumpTiling = new Vector4(0.25f, 0.5f, 0.2f, 0.1f);
        [Range(0.01f, 0.3f)]
        public float parallax1 = 0.15f;
        [Range(0.01f, 0.3f)]
        public float parallax2 = 0.1f;

        public eFFTResolution fftResolution = eFFTResolution.Large;
        /// <summary>
        /// Readonly values can be set only by their initializer or a constructor, so code cannot
        /// change them after construction.
        /// </summary>
        public readonly Vector4 worldFFTSizes = new Vector4(5488f, 392f, 28, 2f);
        [Range(1f, 10f)]
        public readonly float windSpeed = 8f;

        [Range(0f, 10f)]
        public readonly float waveAmp = 1f;
        [Range(0.01f, 1f)]
        public readonly float omega = 0.84f;

        [Range(0.1f, 0.5f)]
        public float waveScale = 0.15f;
        [Range(0f, 2f)]
        public float waveSpeed = 1f;

        public bool useMipMaps = true;
    }

    [Serializable]
    public class FReflParameters
    {
        /// <summary>
        /// LayerMask holds a bit per layer, so several layers can be chosen at once.
        /// </summary>
        public LayerMask reflectionMask;
        public bool blurEnabled;

        public eFRWQuality quality = eFRWQuality.Medium;
        public float clipPlaneOffset = 0.07f;

        public bool useSkybox = true;
        public Color clearColor = Color.gray;

        /// <summary>
        /// The slider is limited to 0.1 through 1.
        /// </summary>
        [Range(0.1f, 1f)]
        public float blurSpread = 0.5f;
    }

}
